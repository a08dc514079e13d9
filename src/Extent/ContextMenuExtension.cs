/*
 * Gives any DependencyObject an IsSeparator flag that only has an effect on a MenuItem: turning it
 * on swaps in a separator template and blocks focus and clicks, and turning it off removes those
 * local values.
 */
using System.Windows;
using System.Windows.Controls;

namespace NeatView.Extent
{
    public static class ContextMenuExtension
    {
        /// <summary>
        /// Default false, so the callback runs only when the value really changes; setting false on
        /// a fresh item does nothing.
        /// </summary>
        public static readonly DependencyProperty IsSeparatorProperty =
            DependencyProperty.RegisterAttached(
                "IsSeparator",
                typeof(bool),
                typeof(ContextMenuExtension),
                new PropertyMetadata(false, OnIsSeparatorChanged));

        public static bool GetIsSeparator(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsSeparatorProperty);
        }

        public static void SetIsSeparator(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSeparatorProperty, value);
        }

        /// <summary>
        /// A flagged MenuItem is drawn as a separator line and can be neither focused nor clicked.
        /// </summary>
        private static void OnIsSeparatorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is MenuItem item)
            {
                if ((bool)e.NewValue)
                {
                    item.Template = new ControlTemplate(typeof(MenuItem)) { VisualTree = new FrameworkElementFactory(typeof(Separator)) };
                    item.Focusable = false;
                    item.IsHitTestVisible = false;
                }
                else
                {
                    // ClearValue drops the local values, so a style or the default template
                    // applies again instead of a fixed value.
                    item.ClearValue(Control.TemplateProperty);
                    item.ClearValue(UIElement.FocusableProperty);
                    item.ClearValue(UIElement.IsHitTestVisibleProperty);
                }
            }
        }
    }
}
