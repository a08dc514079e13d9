using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using NeatView.ViewModels;

namespace NeatView.Controls.TabsControl
{
    /// <summary>
    /// A tab showing a TabItemContentControl, with the content's view model as DataContext. The
    /// header shows the view model's Title and a close button; the context menu closes the other
    /// tabs or all tabs. The commands come from TabsControlManager.
    /// </summary>
    public class ChromeTabItem : TabItem
    {
        public ChromeTabItem(TabItemContentControl content)
        {
            var vm = content.DataContext;
            var manager = TabsControlManager.Instance;
            DataContext = vm;
            Content = content;

            var title = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
            title.SetBinding(TextBlock.TextProperty, nameof(DialogViewModel.Title));
            var close = new Button
            {
                Content = "\u2715",
                Margin = new Thickness(6, 0, 0, 0),
                Padding = new Thickness(3, 0, 3, 0),
                Background = Brushes.Transparent,
                BorderThickness = new Thickness(0),
                Command = manager.CloseTabCommand,
                CommandParameter = vm
            };
            Header = new StackPanel { Orientation = Orientation.Horizontal, Children = { title, close } };

            ContextMenu = new ContextMenu
            {
                Items =
                {
                    new MenuItem { Header = "Close other tabs", Command = manager.CloseOtherTabsCommand, CommandParameter = vm },
                    new MenuItem { Header = "Close all tabs", Command = manager.CloseAllTabsCommand }
                }
            };
        }
    }
}
