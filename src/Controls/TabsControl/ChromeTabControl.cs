// PLACEHOLDER
using System;
using System.Windows.Controls;
using NeatView.ViewModels;

namespace NeatView.Controls.TabsControl
{
    public class ChromeTabControl : TabControl
    {
        public void AddTab(TabItemContentControl content, bool select, DialogViewModel origin) { }

        public ChromeTabItem GetTabByType(Type type) => null;
    }

    public class ChromeTabItem : TabItem
    {
    }
}
