namespace NeatView.Misc
{
    /// <summary>
    /// Marks the element that holds a tab's dialogs, so CurrentTab can find it from inside the tab.
    /// </summary>
    public interface ITabOverlay
    {
    }
}
