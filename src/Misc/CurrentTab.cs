/*
 * Finds the tab overlay an element belongs to: the element itself if it is one, otherwise its
 * nearest matching ancestor.
 */
namespace NeatView.Misc
{
    using System.Windows;

    public static class CurrentTab
    {
        public static ITabOverlay GetCurrentTabOverlay(DependencyObject obj)
        {
            if (obj is ITabOverlay overlay)
            {
                return overlay;
            }

            return GuiUtils.FindParent<ITabOverlay>(obj);
        }
    }
}
