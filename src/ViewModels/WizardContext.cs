/*
 * Base for wizard-wide state, holding the WizardViewModel that runs it.
 */
using GalaSoft.MvvmLight;

namespace NeatView.ViewModels
{
    public abstract class WizardContext : ViewModelBase
    {
        public WizardViewModel WizardDialog { get; set; }
    }
}
