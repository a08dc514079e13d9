using NeatView.ViewModels;

namespace NeatView.Views
{
    /// <summary>
    /// A parent settings page: its title and a link to each child page.
    /// </summary>
    public partial class ParentSettingsPageDialog
    {
        public ParentSettingsPageDialog(ParentSettingsDialogViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
