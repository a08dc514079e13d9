using System.Windows.Controls;

namespace NeatView.Controls
{
    /// <summary>
    /// A tab's content: shows its dialog overlay, which exists from construction on.
    /// </summary>
    public class TabItemContentControl : ContentControl
    {
        public TabItemContentControl()
        {
            Content = DialogOverlay;
        }

        public SubDialogOverlayWithPanes DialogOverlay { get; } = new SubDialogOverlayWithPanes();
    }
}
