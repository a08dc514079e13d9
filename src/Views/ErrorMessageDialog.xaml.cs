/*
 * Error dialog view; its view model becomes DataContext before the XAML loads.
 */
using NeatView.ViewModels;

namespace NeatView.Views
{
    public partial class ErrorMessageDialog
    {
        public ErrorMessageDialog(ErrorMessageDialogViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
