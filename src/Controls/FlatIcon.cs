using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using NeatView.Misc;

// The icon geometries that FlatIcon draws; ResourceLoader.LoadAssemblyResources merges them.
[assembly: ResourcePath("Resources/Icons.xaml")]

namespace NeatView.Controls
{
    public static class FlatIcon
    {
        /// <summary>
        /// A new shape drawing the geometry stored under the key in the application's resources.
        /// The geometry is a resource reference, so a skin that redefines the key redraws it.
        /// </summary>
        public static FrameworkElement Get(string key)
        {
            var icon = new Path { Width = 24, Height = 24, Stretch = Stretch.Uniform };
            icon.SetResourceReference(Path.DataProperty, key);
            icon.SetResourceReference(Shape.FillProperty, SystemColors.HighlightBrushKey);
            return icon;
        }
    }
}
