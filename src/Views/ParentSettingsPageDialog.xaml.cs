using NeatView.ViewModels;

namespace NeatView.Views
{
    public partial class ParentSettingsPageDialog
    {
        public ParentSettingsPageDialog(ParentSettingsDialogViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
