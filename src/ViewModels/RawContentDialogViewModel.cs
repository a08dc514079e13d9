/*
 * Hosts an arbitrary UIElement inside RawContentDialog: the element goes into ContentGrid on first
 * load and the grid is emptied when the dialog closes, with StretchContent passed on for the view
 * to bind.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using NeatView.Controls;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace NeatView.ViewModels
{
    public class RawContentDialogViewModel : DialogViewModel<Views.RawContentDialog>
    {
        private readonly UIElement _content;

        public RawContentDialogViewModel(UIElement content, bool stretchContent)
        {
            _content = content;
            StretchContent = stretchContent;
        }

        public bool StretchContent { get; private set; }

        /// <summary>
        /// The base class calls this only on the first Loaded, so the element is added once.
        /// </summary>
        protected override Task OnLoaded()
        {
            Dialog.ContentGrid.Children.Add(_content);
            return base.OnLoaded();
        }

        /// <summary>
        /// Does not set Cancel, so closing always proceeds; clearing the grid detaches the element
        /// so it can be placed elsewhere later.
        /// </summary>
        protected internal override Task OnClosing(CancelEventArgs args)
        {
            (_content as UserControl)?.SetValue(System.Windows.Controls.Control.BackgroundProperty, null);
            Dialog.ContentGrid.Children.Clear();
            return Task.CompletedTask;
        }
    }
}
