/*
 * Creates the wizard dialog view with its view model as DataContext; the constructor is internal.
 */
using NeatView.Controls;
using NeatView.ViewModels;
using System.Windows.Controls;

namespace NeatView.Views
{
    public partial class WizardDialog
    {
        internal WizardDialog(WizardDialogViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
