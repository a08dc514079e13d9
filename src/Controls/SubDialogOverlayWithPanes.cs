using System.Windows.Controls;
using NeatView.Misc;

namespace NeatView.Controls
{
    /// <summary>
    /// A tab's dialog area; CurrentTab finds it as the tab's ITabOverlay.
    /// </summary>
    public class SubDialogOverlayWithPanes : Grid, ITabOverlay
    {
        public SubDialogOverlayWithPanes()
        {
            MainOverlay = new SubDialogOverlay();
            Children.Add(MainOverlay);
        }

        public SubDialogOverlay MainOverlay { get; }
    }
}
