using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using NeatView.Misc;
using NeatView.ViewModels;

namespace NeatView.Controls
{
    /// <summary>
    /// Shows dialog view models as layers: a static base layer, and awaited dialogs stacked above it,
    /// each on a dimmed backdrop that keeps what is under it from being clicked.
    /// </summary>
    public class SubDialogOverlay : Grid
    {
        private static readonly Brush Backdrop = new SolidColorBrush(Color.FromArgb(0x80, 0, 0, 0));

        /// <summary>
        /// Makes the view of a dialog view model. Its Loaded event runs the view model's
        /// LoadedCommand, which adopts the view as Control and calls OnLoaded or OnReLoaded.
        /// </summary>
        public static UserControl CreateView(DialogViewModel dialog)
        {
            var view = Utils.Instantiate<UserControl>(dialog.DialogControl, dialog);
            view.Loaded += (sender, args) => dialog.LoadedCommand.Execute(args);
            return view;
        }

        /// <summary>
        /// Completes when the dialog closes, and then removes it. The wait starts before the view
        /// is shown, so a close during loading is not missed.
        /// </summary>
        public async Task ShowDialog(DialogViewModel dialog, bool stretch = false)
        {
            dialog.Overlay = this;
            Task closed = dialog.WaitUntilClosed();

            var layer = new Border { Background = Backdrop, Child = Place(CreateView(dialog), stretch) };
            Children.Add(layer);

            await closed;
            Children.Remove(layer);
        }

        /// <summary>
        /// Shows the dialog as the bottom layer without waiting for it; a background, when given,
        /// replaces the overlay's own.
        /// </summary>
        public void ShowStaticDialog(DialogViewModel dialog, bool stretch, Brush background = null)
        {
            dialog.Overlay = this;
            if (background != null)
            {
                Background = background;
            }

            Children.Insert(0, Place(CreateView(dialog), stretch));
        }

        private static UserControl Place(UserControl view, bool stretch)
        {
            view.HorizontalAlignment = stretch ? HorizontalAlignment.Stretch : HorizontalAlignment.Center;
            view.VerticalAlignment = stretch ? VerticalAlignment.Stretch : VerticalAlignment.Center;
            return view;
        }
    }
}
