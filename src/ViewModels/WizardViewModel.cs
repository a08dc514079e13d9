/*
 * Runs a sequence of wizard pages one at a time in this view's sub-dialog overlay, starting from
 * the initial page when loaded. Each page's DialogResult decides what comes next: true moves to
 * its NextPage, and false either returns to the previous page or ends the wizard. Back and Cancel
 * both close the current page with false, and the _navigateBack flag tells them apart. Visited
 * pages are kept on a stack for going back.
 */
namespace NeatView.ViewModels
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using System.Windows.Input;

    using NeatView.Misc;
    using NeatView.Views;

    public class WizardViewModel : DialogViewModel<WizardView>
    {
        private readonly WizardPageDialogViewModel _initialPage;
        private WizardPageDialogViewModel _currentPage;
        /// <summary>
        /// Holds each page completed with true, most recent on top; going back pops it and shows it
        /// again.
        /// </summary>
        private readonly Stack<WizardPageDialogViewModel> _historyPages;
        private bool _navigateBack;
        private bool _disableNavigateBack;
        private bool _disableCancel;
        private bool _hideTitle;

        public WizardViewModel(WizardPageDialogViewModel initialPage)
        {
            _initialPage = initialPage;
            _historyPages = new Stack<WizardPageDialogViewModel>();
        }

        public ICommand NavigateBackCommand => new DelegateCommand(OnNavigateBack, OnCanNavigateBack);

        public ICommand CancelCommand => new DelegateCommand(OnCancel, () => _disableCancel == false);

        public bool HideTitle
        {
            get => _hideTitle;
            set
            {
                if (value == _hideTitle)
                {
                    return;
                }

                _hideTitle = value;
                RaisePropertyChanged(nameof(HideTitle));
            }
        }

        public WizardPageDialogViewModel CurrentPage
        {
            get => _currentPage;
            set
            {
                _currentPage = value;
                RaisePropertyChanged(nameof(CurrentPage));
            }
        }

        protected override Task OnLoaded()
        {
            ShowPage(_initialPage);
            return Task.CompletedTask;
        }

        protected internal override Task OnClosing(CancelEventArgs args)
        {
            if (CurrentPage?.IsDialogOpen == true)
            {
                CurrentPage.CloseDialog(false);
            }

            return Task.CompletedTask;
        }

        private async Task ShowPage(WizardPageDialogViewModel page)
        {
            CurrentPage = page;

            // Example with pages A, B, C: finishing A with true pushes A and shows B. Back on B
            // pops A and shows it again. Finishing C, whose NextPage is null, closes the wizard
            // with true.
            while (CurrentPage != null)
            {
                await Dialog.SubDialogOverlay.ShowDialog(CurrentPage, true);

                if (CurrentPage.DialogResult == false && _navigateBack)
                {
                    CurrentPage = _historyPages.Pop();
                    _navigateBack = false;
                }
                else if (CurrentPage.DialogResult == false)
                {
                    CurrentPage = null;
                    CloseDialog(false);
                }
                else
                {
                    _historyPages.Push(CurrentPage);
                    // NextPage is cast, so it must be a WizardPageDialogViewModel or null.
                    CurrentPage = (WizardPageDialogViewModel)CurrentPage.NextPage;

                    if (CurrentPage == null)
                    {
                        CloseDialog(true);
                    }
                }
            }
        }

        /// <summary>
        /// One-way: nothing here re-enables back navigation or cancel once disabled.
        /// </summary>
        public void DisableNavigateBack()
        {
            _disableNavigateBack = true;
        }

        public void DisableCancel()
        {
            _disableCancel = true;
        }

        private void OnCancel()
        {
            CurrentPage.CloseDialog(false);
        }

        private void OnNavigateBack()
        {
            CurrentPage.CloseDialog(false);
            _navigateBack = true;
        }

        private bool OnCanNavigateBack()
        {
            // Back is enabled only when a page is on the history stack and back navigation has not
            // been disabled.
            return _historyPages.Count > 0 && _disableNavigateBack == false;
        }
    }
}
