/*
 * Wraps another dialog view model in a titled frame, taking its title and icon and showing it in
 * its own sub-dialog on load. Closing stays in step both ways. When the inner dialog closes, this
 * one closes with its result. Closing this one first closes the inner one, unless it asks to
 * prevent closing.
 */
namespace NeatView.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.Threading.Tasks;

    using NeatView.Views;

    public class TitledDialogViewModel : DialogViewModel<TitledDialog>
    {
        private readonly DialogViewModel _dialogViewModel;

        public TitledDialogViewModel(DialogViewModel dialogToShow, bool showCloseButton = false)
        {
            _dialogViewModel = dialogToShow;
            _dialogViewModel.Closed += DialogViewModelOnClosed;
            ShowCloseButton = showCloseButton;
        }

        public override string Title => _dialogViewModel.Title;

        public override object Icon => _dialogViewModel.Icon;

        public bool ShowCloseButton { get; }

        private void DialogViewModelOnClosed(object sender, EventArgs e)
        {
            CloseDialog(_dialogViewModel.DialogResult);
        }

        protected internal override Task OnClosing(CancelEventArgs args)
        {
            if (_dialogViewModel.PreventClose)
            {
                args.Cancel = true;
            }
            else if (_dialogViewModel.IsClosed == false)
            {
                return _dialogViewModel.CloseDialog(args);
            }

            return Task.CompletedTask;
        }

        protected override Task OnLoaded()
        {
            Dialog.SubDialog.ShowStaticDialog(_dialogViewModel, true);

            if (Icon == null)
            {
                // With no inner icon, the icon area is collapsed rather than left empty.
                Dialog.Icon.Visibility = System.Windows.Visibility.Collapsed;
            }

            return base.OnLoaded();
        }
    }
}
