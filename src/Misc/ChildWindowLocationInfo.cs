/*
 * Holds a named window's size and screen position as plain settable values.
 */
namespace NeatView.Misc
{
    public class ChildWindowLocationInfo
    {
        public string Name { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public double Top { get; set; }

        public double Left { get; set; }
    }
}
