using System;
using System.Linq;
using System.Windows.Controls;
using NeatView.ViewModels;

namespace NeatView.Controls.TabsControl
{
    /// <summary>
    /// The main window's tabs; each item is a ChromeTabItem whose DataContext is its view model.
    /// </summary>
    public class ChromeTabControl : TabControl
    {
        /// <summary>
        /// Adds the content in a new tab right after the tab showing origin, or at the end when
        /// origin is null or not shown.
        /// </summary>
        public void AddTab(TabItemContentControl content, bool select, DialogViewModel origin)
        {
            var tab = new ChromeTabItem(content);
            var originTab = origin == null
                ? null
                : Items.OfType<ChromeTabItem>().FirstOrDefault(t => Equals(t.DataContext, origin));
            Items.Insert(originTab == null ? Items.Count : Items.IndexOf(originTab) + 1, tab);
            if (select)
            {
                SelectedItem = tab;
            }
        }

        /// <summary>
        /// The first tab whose view model is a given type (or derives from it), else null.
        /// </summary>
        public ChromeTabItem GetTabByType(Type type)
        {
            return Items.OfType<ChromeTabItem>().FirstOrDefault(t => type.IsInstanceOfType(t.DataContext));
        }
    }
}
