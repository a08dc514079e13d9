// PLACEHOLDER
using System.Windows.Controls;

namespace NeatView.Controls
{
    public class TabItemContentControl : ContentControl
    {
        public SubDialogOverlayWithPanes DialogOverlay { get; } = new SubDialogOverlayWithPanes();
    }

    public class PopupOverlay : Grid
    {
    }

    public class CustomChromeWindow : System.Windows.Window
    {
        public CustomChromeWindow()
        {
            MsgWnd = new CustomWndProc(this);
        }

        public CustomWndProc MsgWnd { get; }
    }
}
