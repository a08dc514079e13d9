/*
 * Message box view model with up to three buttons. Each button command maps the click to a
 * MessageBoxResult according to ButtonsType, stores it in Result and closes the dialog. The icon
 * is chosen from the MessageBoxImage. Once loaded, the Loaded event lets callers relabel buttons
 * through OverrideButtonTitles, which needs the dialog to exist.
 */
namespace NeatView.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;

    using GalaSoft.MvvmLight.Command;

    using NeatView.Controls;
    using NeatView.Views;

    public class TextMessageDialogViewModel : DialogViewModel<TextMessageBoxDialog>
    {
        private readonly MessageBoxImage _image;

        public TextMessageDialogViewModel(string message, MessageBoxButton buttonsType, MessageBoxImage image)
        {
            Message = message;
            ButtonsType = buttonsType;
            _image = image;
        }

        public MessageBoxResult Result { get; private set; }

        public MessageBoxButton ButtonsType { get; }

        public string Message { get; private set; }

        public override object Icon => GetDefaultImage(_image);

        public ICommand FirstButtonCommand => new RelayCommand(OnFirstButtonClicked);

        public ICommand SecondButtonCommand => new RelayCommand(OnSecondButtonClicked);

        public ICommand ThirdButtonCommand => new RelayCommand(OnThirdButtonClicked);

        public override Type DialogControl => typeof(TextMessageBoxDialog);

        private object GetDefaultImage(MessageBoxImage msImage)
        {
            // MessageBoxImage members share values: Exclamation equals Warning, Hand equals Error
            // and Stop, and Asterisk equals Information. So the Error image used by DialogsUtil
            // lands on the Hand case, and None or any other value falls back to the info icon.
            switch (msImage)
            {
                case MessageBoxImage.Exclamation:
                    return FlatIcon.Get("WarningIcon");
                case MessageBoxImage.Hand:
                    return FlatIcon.Get("ExclamationMarkIcon");
                case MessageBoxImage.Question:
                    return FlatIcon.Get("QuestionIcon");
                case MessageBoxImage.Asterisk:
                    return FlatIcon.Get("InfoIcon");
                default:
                    return FlatIcon.Get("InfoIcon");
            }
        }

        public event EventHandler Loaded;

        protected override Task OnLoaded()
        {
            Loaded?.Invoke(this, EventArgs.Empty);
            return base.OnLoaded();
        }

        private void OnFirstButtonClicked()
        {
            // First button: OK for OK and OKCancel, Yes for YesNo and YesNoCancel.
            if (ButtonsType == MessageBoxButton.OK || ButtonsType == MessageBoxButton.OKCancel)
            {
                Result = MessageBoxResult.OK;
            }
            else
            {
                Result = MessageBoxResult.Yes;
            }

            CloseDialog(true);
        }

        private void OnSecondButtonClicked()
        {
            // Second button: Cancel for OKCancel, otherwise No, as in YesNo and YesNoCancel.
            Result = ButtonsType == MessageBoxButton.OKCancel ? MessageBoxResult.Cancel : MessageBoxResult.No;
            CloseDialog(true);
        }

        public void OverrideButtonTitles(string firstButtonTitle = null, string secondButtonTitle = null, string thirdButtonTitle = null)
        {
            // Null or empty titles keep the existing label. Dialog is dereferenced, so call this
            // only once it exists, for example from Loaded.
            if (string.IsNullOrEmpty(firstButtonTitle) == false)
            {
                Dialog.FirstButton.Content = firstButtonTitle;
            }
            if (string.IsNullOrEmpty(secondButtonTitle) == false)
            {
                Dialog.SecondButton.Content = secondButtonTitle;
            }
            if (string.IsNullOrEmpty(thirdButtonTitle) == false)
            {
                Dialog.ThirdButton.Content = thirdButtonTitle;
            }
        }

        protected internal override System.Threading.Tasks.Task OnClosing(System.ComponentModel.CancelEventArgs args)
        {
            // Never cancels the close.
            return System.Threading.Tasks.Task.CompletedTask;
        }

        private void OnThirdButtonClicked()
        {
            // The third button is Cancel whatever ButtonsType is.
            Result = MessageBoxResult.Cancel;
            CloseDialog(true);
        }
    }
}
