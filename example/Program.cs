/*
 * Starts a single-instance tabbed application on the library. Main returns early when the
 * "Activate" message reaches an instance already running. Otherwise it loads the library's
 * resources and then this assembly's, sets the skin, and builds the view model and window. It then
 * routes later "Activate" messages to vm.ShowWindow, opens the settings tab and runs the
 * dispatcher loop. MainViewModel supplies the window size and menus, SettingsPage nests one
 * HelloPage under a "General" group, and HelloPage is the text page each new tab shows.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NeatView.Controls.TabsControl;
using NeatView.Misc;
using NeatView.ViewModels;
using NeatView.Views;

[assembly: SkinResourcePath("Light", "Skins/Light.xaml")]

namespace NeatView.Example
{
    /// <summary>
    /// Starts the library the way an application does: single instance, resources, skin, main
    /// window, first tab.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            // Created first, because AppSkin.Skin and Dialog read Application.Current, which stays
            // null until an Application exists.
            var app = new Application();

            // A second start only wakes the running instance and exits.
            if (WindowProcUtil.SendWndMessageToFirstProcess("Activate", Process.GetCurrentProcess().ProcessName))
            {
                return;
            }

            ResourceLoader.LoadAssemblyResources(typeof(TabbedWindow).Assembly);
            ResourceLoader.LoadAssemblyResources(typeof(Program).Assembly);
            // Set after both loads, because the setter only refreshes SkinResourceDictionary
            // instances already merged into the application's resources.
            AppSkin.Current.Skin = "Light";

            var vm = new MainViewModel();
            // The window's constructor hands its tab control to TabsControlManager, so tabs can
            // only be opened after this line.
            var window = new TabbedWindow(vm);

            // RegisterCustomMessages reaches the window through Application.Current.MainWindow.
            app.MainWindow = window;
            WindowProcUtil.RegisterCustomMessages("Activate");
            window.MsgWnd.CustomMessageReceived += (s, e) =>
            {
                if (e.MessageId == "Activate")
                {
                    vm.ShowWindow();
                }
            };

            // Each click opens a fresh HelloPage; the settings tab is opened on the next line,
            // before any click, so it is the first tab opened.
            TabsControlManager.Instance.NewTabClicked += (s, e) => TabsControlManager.Instance.Open(new HelloPage());
            TabsControlManager.Instance.Open(new SettingsPage());

            window.Show();
            app.Run();
        }
    }

    /// <summary>
    /// Main window settings with a tray menu and one main-menu item; no icons.
    /// </summary>
    public class MainViewModel : TabbedWindowViewModel
    {
        public MainViewModel()
        {
            Width = 900;
            Height = 600;
            TrayContextMenu = new ContextMenu
            {
                Items =
                {
                    MenuItemFactory.Create("Show", new DelegateCommand(ShowWindow)),
                    MenuItemFactory.CreateSeparator(),
                    MenuItemFactory.Create("Exit", new DelegateCommand(Close)),
                },
            };
            MainMenuItems = new[] { MenuItemFactory.Create("New tab", TabsControlManager.Instance.NewTabCommand) };
        }

        public override string AppName => "NeatView Example";

        public override BitmapFrame Icon => null;

        public override ImageSource TrayIcon => null;

        public override BitmapImage Logo => null;

        public override ContextMenu TrayContextMenu { get; }

        public override IEnumerable MainMenuItems { get; set; }
    }

    /// <summary>
    /// Settings tab with one group holding one page.
    /// </summary>
    public class SettingsPage : SettingsPageViewModel
    {
        public SettingsPage()
        {
            var child = new HelloPage();
            Items = new ObservableCollection<DialogViewModel>
            {
                new ParentSettingsDialogViewModel("General", new ObservableCollection<DialogViewModel> { child }),
            };
            // Called after Items is assigned; it builds from those items the map that
            // SettingsMarginConverter uses to give each item its left margin by type name.
            RefreshMarginsMap(Items, 0);
        }
    }

    /// <summary>
    /// The page a new tab shows.
    /// </summary>
    public class HelloPage : RawContentDialogViewModel
    {
        public HelloPage()
            : base(new TextBlock { Text = "Hello" }, true)
        {
        }

        /// <summary>
        /// ChromeTabItem binds its header text to Title, so every Hello tab reads "Hello".
        /// </summary>
        public override string Title => "Hello";
    }
}
