/*
 * Titled dialog view, with its view model assigned before the XAML loads.
 */
using NeatView.ViewModels;

namespace NeatView.Views
{
    public partial class TitledDialog
    {
        public TitledDialog(TitledDialogViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
