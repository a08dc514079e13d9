using NeatView.Controls.TabsControl;
using NeatView.ViewModels;

namespace NeatView.Views
{
    /// <summary>
    /// The main window: tabs managed by TabsControlManager, a title bar with the logo, main menu
    /// and title, and a tray icon. The view model saves and restores its bounds.
    /// </summary>
    public partial class TabbedWindow
    {
        public TabbedWindow(TabbedWindowViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
            vm.OnMainWindowInit(this);
            TabsControlManager.Instance.SetControl(TabControl);

            Loaded += (sender, args) => vm.LoadedCommand.Execute(args);
            Closed += (sender, args) => vm.ClosedCommand.Execute(null);
            // Selection events of lists inside a tab bubble up here too; reading the tab
            // control's own selection keeps them harmless.
            TabControl.SelectionChanged += (sender, args) =>
                vm.TabSelectedCommand.Execute((TabControl.SelectedItem as ChromeTabItem)?.DataContext);
        }
    }
}
