using System.Collections.Generic;
using NeatView.Misc;

namespace NeatView.ViewModels
{
    /// <summary>
    /// A wizard page: the page shown after it (null ends the wizard) and its buttons.
    /// </summary>
    public interface IWizardPage
    {
        IWizardPage NextPage { get; set; }

        List<MenuItem> Buttons { get; }
    }
}
