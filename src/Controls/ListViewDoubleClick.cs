/*
 * Runs a command when an item in a ListView is double-clicked, passing that item's Content as the
 * command parameter. Setting the attached Command property hooks or unhooks one shared
 * MouseDoubleClick handler. The handler climbs the visual tree from the clicked element to find
 * the enclosing ListViewItem.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;

namespace NeatView.Controls
{
    public static class ListViewDoubleClick
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached(
                "Command",
                typeof(ICommand),
                typeof(ListViewDoubleClick),
                new PropertyMetadata(null, OnCommandChanged));

        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ListView listView)
            {
                if (e.NewValue is ICommand)
                {
                    // Removing before adding keeps a single subscription when one command replaces
                    // another, so one double-click never executes twice.
                    listView.MouseDoubleClick -= OnMouseDoubleClick;
                    listView.MouseDoubleClick += OnMouseDoubleClick;
                }
                else
                {
                    // Null or any non-command value detaches the handler, so double-clicks are
                    // ignored.
                    listView.MouseDoubleClick -= OnMouseDoubleClick;
                }
            }
        }

        private static void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var listView = sender as ListView;
            var dep = e.OriginalSource as DependencyObject;

            // Find ListViewItem from the OriginalSource
            while (dep != null && !(dep is ListViewItem))
            {
                // Reaches null when the click landed outside every item, such as blank space below
                // the rows, and then nothing runs.
                dep = VisualTreeHelper.GetParent(dep);
            }

            if (dep is ListViewItem item)
            {
                // The command is read from the ListView, since only a ListView ever gets the
                // handler attached.
                var command = GetCommand(listView);
                // CanExecute is checked with the same Content later passed to Execute.
                if (command != null && command.CanExecute(item.Content))
                {
                    command.Execute(item.Content);
                }
            }
        }
    }
}
