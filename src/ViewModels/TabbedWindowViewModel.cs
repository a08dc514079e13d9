/*
 * Base view model for a tabbed main window with a tray icon. OnMainWindowInit must run first: it
 * stores the window, applies the saved size, position and maximized state, and hooks Closing. On
 * close, the geometry is read back into the same properties and the tray icon is released. Closing
 * may instead hide the window to the tray, and a tray double-click toggles between hiding and
 * showing. Subclasses supply the icons, menu and app name and may override the load, closing and
 * closed hooks.
 */
namespace NeatView.ViewModels
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    using NeatView.Controls.TabsControl;
    using System.Windows.Input;

    using NeatView.Misc;
    using NeatView.Views;

    public abstract class TabbedWindowViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        /// <summary>
        /// Set only by Close, so an explicit close goes through even when CloseToTray would
        /// otherwise hide the window.
        /// </summary>
        private bool _closeNow;
        private DialogViewModel _currentTab;
        private TabbedWindow _window;

        public ICommand LoadedCommand => new DelegateCommand<RoutedEventArgs>(OnMainWindowLoadedInternal);

        public ICommand TabSelectedCommand => new DelegateCommand<DialogViewModel>(OnTabSelected);

        public ICommand ClosedCommand => new DelegateCommand(OnMainWindowClosedInternal);

        public ICommand TrayItemDoubleClickCommand => new DelegateCommand(OnTrayIconDoubleClick);

        public abstract BitmapFrame Icon { get; }

        public abstract ImageSource TrayIcon { get; }

        public abstract ContextMenu TrayContextMenu { get; }

        public abstract BitmapImage Logo { get; }
        public ChromeTabControl TabControl => _window?.TabControl;

        public abstract IEnumerable MainMenuItems { get; set; }
        public abstract string AppName { get; }

        public virtual double Width { get; set; }
        public virtual bool IsMaximized { get; set; }
        public virtual bool CloseToTray { get; set; }
        public virtual double Height { get; set; }
        public virtual double Left { get; set; }
        public virtual double Top { get; set; }
        /// <summary>
        /// For a tab titled "Options" and app name "Viewer" this gives "Options - Viewer"; with no
        /// tab, or an untitled one, it is just the app name.
        /// </summary>
        public string Title => _currentTab?.Title != null ? $"{_currentTab.Title} - {AppName}" : AppName;
        public TabbedWindow Window => _window;

        private void OnMainWindowLoadedInternal(RoutedEventArgs obj)
        {
            OnMainWindowLoaded(obj);
        }

        private void OnMainWindowClosedInternal()
        {
            // Size and position are saved only from the normal state, so closing while maximized
            // or minimized keeps the previously saved bounds.
            if (_window.WindowState == WindowState.Normal)
            {
                Width = _window.Width;
                Height = _window.Height;
                Top = _window.Top;
                Left = _window.Left;
            }

            IsMaximized = _window.WindowState == WindowState.Maximized;

            if (_window.TrayIcon != null)
            {
                _window.TrayIcon.Icon = null;
                _window.TrayIcon.Visibility = Visibility.Collapsed;
                _window.TrayIcon.Dispose();
            }

            OnMainWindowClosed();
        }

        public void Close()
        {
            _closeNow = true;
            Window.Close();
        }

        protected virtual void OnMainWindowClosing(CancelEventArgs obj)
        {

        }

        protected virtual void OnMainWindowLoaded(RoutedEventArgs obj)
        {

        }

        protected virtual void OnMainWindowClosed()
        {

        }

        private void OnTrayIconDoubleClick()
        {
            if (Application.Current.MainWindow.Visibility == Visibility.Visible)
            {
                HideWindow();
            }
            else
            {
                ShowWindow();
            }
        }

        internal void OnMainWindowInit(TabbedWindow mainWindow)
        {
            _window = mainWindow;

            // A maximized start ignores the saved bounds; they are applied only when starting in
            // the normal state.
            if (IsMaximized)
            {
                _window.WindowState = WindowState.Maximized;
            }
            else
            {
                _window.WindowState = WindowState.Normal;

                _window.Width = Width;
                _window.Height = Height;
                _window.Left = Left;
                _window.Top = Top;
            }

            _window.Closing += WindowOnClosing;

            // Registered for every FrameworkElement in the application, not just this window, and
            // registered again on each call of this method.
            EventManager.RegisterClassHandler(typeof(FrameworkElement),
                UIElement.GotFocusEvent,
                new RoutedEventHandler(RemoveFocusVisual));
        }

        private void WindowOnClosing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the window alive; OnMainWindowClosing runs only when the
            // window really closes.
            if (CloseToTray && _closeNow == false)
            {
                e.Cancel = true;
                HideWindow();
            }
            else
            {
                OnMainWindowClosing(e);
            }
        }

        private void RemoveFocusVisual(object sender, RoutedEventArgs e)
        {
            // Clearing the style on first focus removes that element's focus rectangle from then
            // on.
            if (sender is FrameworkElement elem && elem.FocusVisualStyle != null)
            {
                elem.FocusVisualStyle = null;
            }
        }

        public void HideWindow()
        {
            Window wnd = Application.Current.MainWindow;

            if (wnd == null)
            {
                return;
            }

            // Works on Application.Current.MainWindow rather than the stored window; if there is
            // none, there is nothing to do.
            wnd.ShowInTaskbar = false;
            wnd.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// async void: callers cannot await the restore from minimized, which finishes about 200 ms
        /// after this returns.
        /// </summary>
        public async void ShowWindow()
        {
            Window wnd = Application.Current.MainWindow;

            if (wnd == null)
            {
                return;
            }

            wnd.ShowInTaskbar = true;
            wnd.Visibility = Visibility.Visible;
            wnd.Focus();
            wnd.Activate();
            wnd.BringIntoView();
            if (wnd.WindowState == WindowState.Minimized)
            {
                // Fixed showing minimize window
                await System.Threading.Tasks.Task.Delay(200);
                wnd.WindowState = WindowState.Normal;
            }
        }

        private void OnTabSelected(DialogViewModel tab)
        {
            // Storing the tab and raising Title lets the window caption follow the selected tab.
            _currentTab = tab;
            RaisePropertyChanged(() => Title);
        }
    }
}
