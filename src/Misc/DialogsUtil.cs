/*
 * Builds message and error dialog view models and shows an error message box. Error, ErrorV2 and
 * Information only create view models and leave showing them to the caller. AsTitleDialog wraps
 * any of them in a titled frame.
 */
namespace NeatView.Misc
{
    using System;
    using System.Windows;

    using NeatView.ViewModels;
    using NeatView.Views;

    public static class DialogsUtil
    {
        public static void ShowErrorMessage(string message)
        {
            GuiUtils.Invoke(() =>
                            {
                                Show(message, MessageBoxButton.OK, MessageBoxImage.Error);
                            },
                            true);
        }

        private static MessageBoxResult Show(string message, MessageBoxButton msButton, MessageBoxImage msImage)
        {
            var target = new TextMessageDialogViewModel(message, msButton, msImage);

            // Result is read only after ShowDialog returns; if no button set it, it stays
            // MessageBoxResult.None, the enum's default.
            new Dialog(target).ShowDialog();

            return target.Result;
        }

        public static DialogViewModel Error(string content = null, string module = null)
        {
            // Content and module are passed through as they are, and either may be null.
            return new ErrorMessageDialogViewModel(content, module);
        }

        public static DialogViewModel ErrorV2(Exception exception = null, string module = null)
        {
            return new ErrorMessageDialogViewModel(exception, module);
        }

        public static DialogViewModel Information(string content)
        {
            return new TextMessageDialogViewModel(content, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static TitledDialogViewModel AsTitleDialog(this DialogViewModel dlg, bool showCloseButton = false)
        {
            return new TitledDialogViewModel(dlg, showCloseButton);
        }
    }
}
