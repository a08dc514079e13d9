/*
 * Extends the Notifications.Wpf notification content with an Icon property that can hold any
 * object alongside the base message data.
 */
using Notifications.Wpf;

namespace NeatView.Misc
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1010:Collections should implement generic interface", Justification = "Stop warnings.")]
    public class NotificationContentEx : NotificationContent
    {
        public object Icon { get; set; }
    }
}
