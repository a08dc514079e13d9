/*
 * Creates the prompt dialog view and sets its view model as DataContext before InitializeComponent
 * loads the XAML.
 */
using NeatView.Misc;
using NeatView.ViewModels;

namespace NeatView.Views
{
    public partial class PromptDialog
    {
        public PromptDialog(PromptDialogViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }

    }
}
