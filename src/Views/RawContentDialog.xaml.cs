/*
 * Shows a RawContentDialogViewModel, which is bound as DataContext before InitializeComponent
 * runs.
 */
using NeatView.ViewModels;

namespace NeatView.Views
{
    public partial class RawContentDialog
    {
        public RawContentDialog(RawContentDialogViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
