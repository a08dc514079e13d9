// Stand-in for the Notifications.Wpf package, which NuGet does not serve here: only the class that
// NeatView.Misc.NotificationContentEx derives from.
namespace Notifications.Wpf
{
    public class NotificationContent
    {
    }
}
