using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shell;

namespace NeatView.Controls
{
    /// <summary>
    /// A window that draws its own title bar: TitleBarContent on the left, then minimise,
    /// maximise or restore, and close buttons. The template is in CustomChromeWindow.xaml.
    /// </summary>
    public class CustomChromeWindow : Window
    {
        public static readonly DependencyProperty TitleBarContentProperty =
            DependencyProperty.Register(nameof(TitleBarContent), typeof(object), typeof(CustomChromeWindow));

        public CustomChromeWindow()
        {
            MsgWnd = new CustomWndProc(this);

            WindowChrome.SetWindowChrome(this, new WindowChrome
            {
                CaptionHeight = 32,
                GlassFrameThickness = new Thickness(0),
                UseAeroCaptionButtons = false,
                ResizeBorderThickness = SystemParameters.WindowResizeBorderThickness
            });

            CommandBindings.Add(new CommandBinding(SystemCommands.MinimizeWindowCommand, (s, e) => SystemCommands.MinimizeWindow(this)));
            CommandBindings.Add(new CommandBinding(SystemCommands.MaximizeWindowCommand, (s, e) => SystemCommands.MaximizeWindow(this)));
            CommandBindings.Add(new CommandBinding(SystemCommands.RestoreWindowCommand, (s, e) => SystemCommands.RestoreWindow(this)));
            CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, (s, e) => SystemCommands.CloseWindow(this)));

            var resources = (ResourceDictionary)Application.LoadComponent(
                new Uri("/NeatView;component/Controls/CustomChromeWindow.xaml", UriKind.Relative));
            Template = (ControlTemplate)resources["CustomChromeWindowTemplate"];
        }

        public CustomWndProc MsgWnd { get; }

        /// <summary>
        /// What the title bar shows left of the window buttons. Elements that take clicks in it
        /// need WindowChrome.IsHitTestVisibleInChrome, else the caption takes the click.
        /// </summary>
        public object TitleBarContent
        {
            get => GetValue(TitleBarContentProperty);
            set => SetValue(TitleBarContentProperty, value);
        }
    }
}
