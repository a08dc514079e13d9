/*
 * View model for an error dialog that shows a message and can send the latest log through a static
 * IErrorMessageService. The message comes from the given text or, for an exception, from the
 * service's friendly text, falling back to a fixed sentence when either is null.
 */
using GalaSoft.MvvmLight;
using NeatView.Misc;
using System;
using System.Windows.Input;

namespace NeatView.ViewModels
{
    public class ErrorMessageDialogViewModel : DialogViewModel<Views.ErrorMessageDialog>
    {
        private readonly string _source;
        private bool _isError;

        public string Message { get; }

        /// <summary>
        /// Shared by all instances; when null, HasServiceHandler is false and the exception
        /// constructor uses the fallback text.
        /// </summary>
        public static IErrorMessageService ErrorMessageService { get; set; }

        public ErrorMessageDialogViewModel(string message, string source = "Generic")
        {
            _source = source;
            Message = message ?? "Something went wrong";
        }

        public ErrorMessageDialogViewModel(Exception ex, string source = "Generic")
        {
            _source = source;
            Message = ErrorMessageService?.GetFriendlyText(ex) ?? "Something went wrong";
        }

        public bool IsError {
            get
            {
                return _isError;
            }

            private set
            {
                if (value == _isError)
                {
                    return;
                }

                _isError = value;
                RaisePropertyChanged();
            }
        }

        public bool HasServiceHandler => ErrorMessageService != null;

        public ICommand SendLatestLogCommand => new DelegateCommand(OnSendLatestLogCommand);

        /// <summary>
        /// IsBusy brackets the whole attempt and IsError is cleared first; a failure in sending or
        /// in showing the confirmation sets IsError and leaves the dialog open, while success shows
        /// the confirmation in the overlay and then closes.
        /// </summary>
        private async void OnSendLatestLogCommand()
        {
            try
            {
                IsBusy = true;
                IsError = false;
                await ErrorMessageService.SendLatestLog(_source);
                await Dialog.SubDialogOverlay.ShowDialog(DialogsUtil.Information("Error report was sent! Thank you"));
                CloseDialog();
            }
            catch (Exception)
            {
                IsError = true;
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
