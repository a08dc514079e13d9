using System.Windows.Controls;

namespace NeatView.Controls
{
    /// <summary>
    /// The layer over the window's content where popups are placed. It has no background, so
    /// clicks pass through it wherever it has no child.
    /// </summary>
    public class PopupOverlay : Grid
    {
    }
}
