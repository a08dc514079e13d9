using NeatView.Controls;
using NeatView.Views;
using System.Windows;

namespace NeatView.Misc
{
    /// <summary>
    /// 全局 Popup 服务
    /// </summary>
    public static class PopupService
    {
        /// <summary>
        /// 获取当前显示的 PopupOverlay（如果没有则返回 null）
        /// </summary>
        public static PopupOverlay GetOverlay()
        {
            // Null when there is no main window or when the main window is not a TabbedWindow.
            return (Application.Current.MainWindow as TabbedWindow)?.PopupOverlay;
        }
    }
}
