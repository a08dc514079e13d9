/*
 * View for BusyDialogViewModel; DataContext is set before InitializeComponent so bindings resolve
 * against it.
 */
using NeatView.ViewModels;

namespace NeatView.Views
{
    public partial class BusyDialog
    {
        public BusyDialog(BusyDialogViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
