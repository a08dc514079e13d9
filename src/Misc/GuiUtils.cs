namespace NeatView.Misc
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    public static class GuiUtils
    {
        /// <summary>
        /// Walks the visual tree up from the element's parent; null when no ancestor is a T.
        /// </summary>
        public static T FindParent<T>(DependencyObject child) where T : class
        {
            DependencyObject parent = VisualTreeHelper.GetParent(child);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            return parent as T;
        }

        /// <summary>
        /// Runs the action on the application's dispatcher: at once when already on it, else
        /// blocking when wait is true and queued otherwise.
        /// </summary>
        public static void Invoke(Action action, bool wait = false)
        {
            var dispatcher = Application.Current.Dispatcher;
            if (dispatcher.CheckAccess())
            {
                action();
            }
            else if (wait)
            {
                dispatcher.Invoke(action);
            }
            else
            {
                dispatcher.BeginInvoke(action);
            }
        }
    }
}
