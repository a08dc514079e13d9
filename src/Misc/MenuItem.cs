namespace NeatView.Misc
{
    /// <summary>
    /// The library's menu item, made by MenuItemFactory and listed in wizard pages' Buttons.
    /// </summary>
    public class MenuItem : System.Windows.Controls.MenuItem
    {
    }
}
