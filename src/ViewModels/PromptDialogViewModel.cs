/*
 * Base view model for a single-line text prompt: subclasses supply the work in OnAction and may
 * tighten validation in GetErrorDescription. On load it binds the dialog's text box to Text and
 * hooks key, typing, paste and text-change events. Each text change revalidates into
 * ValidationErrorMessage, which together with Text and IsBusy decides whether OK is enabled. OK
 * runs OnAction on a background task, then closes the dialog on success or shows the exception in
 * a sub-dialog on failure. Restricted characters are blocked when typed and rolled back when
 * pasted.
 */
namespace NeatView.ViewModels
{
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    using GalaSoft.MvvmLight.Command;

    using NeatView.Misc;
    using NeatView.Views;

    public abstract class PromptDialogViewModel : DialogViewModel<PromptDialog>
    {
        /// <summary>
        /// Set by OnPaste when pasted text holds a restricted symbol; the next text change consumes
        /// it and restores _previousText.
        /// </summary>
        private bool _restrictedCharsPasted;

        private string _statusMessage;
        private string _text;
        private string _validationErrorMessage;
        private TextBox _textBox;

        protected abstract void OnAction();

        public string ValidationErrorMessage
        {
            get => _validationErrorMessage;
            set
            {
                _validationErrorMessage = value;
                RaisePropertyChanged(() => ValidationErrorMessage);
            }
        }

        public string StatusMessage
        {
            get => _statusMessage;
            set
            {
                _statusMessage = value;
                RaisePropertyChanged(() => StatusMessage);
            }
        }

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                RaisePropertyChanged(() => Text);
            }
        }

        public override System.Type DialogControl => typeof(PromptDialog);

        public virtual string Header => "Please enter a value";

        public virtual string Watermark => "Type here";

        private bool IsError => string.IsNullOrEmpty(ValidationErrorMessage) == false;

        public ICommand CancelCommand => new RelayCommand(OnCancelCommand);

        /// <summary>
        /// Enabled only when Text has non-whitespace content, there is no validation error and no
        /// OnAction run is in progress.
        /// </summary>
        public ICommand OkCommand => new DelegateCommand(OnOkCommand, () => string.IsNullOrWhiteSpace(Text) == false && IsError == false && IsBusy == false);

        /// <summary>
        /// Checked per character on typing and on paste; subclasses can change or replace this
        /// array.
        /// </summary>
        protected char[] RestrictedSymbols = new char[] { '[', ']', '/', '\\', '&', '~', '?',
                                                          '*', '|', '<', '>', '"', ';', ':', ',', '+' };

        /// <summary>
        /// Returns null when the text is valid; any non-empty string becomes the shown error and
        /// disables OK. A value made only of spaces is rejected here.
        /// </summary>
        protected virtual string GetErrorDescription()
        {
            if (string.IsNullOrEmpty(Text?.Trim()))
            {
                return "Please enter a value";
            }

            return null;
        }

        protected override Task OnReLoaded()
        {
            _textBox?.Focus();

            return Task.CompletedTask;
        }

        protected override async Task OnLoaded()
        {
            Dialog.Focusable = true;
            Dialog.Focus();

            _textBox = Dialog.NameTextBox;
            // UpdateSourceTrigger.PropertyChanged pushes each keystroke into Text at once, so
            // validation and OK's enabled state follow typing instead of waiting for focus loss.
            _textBox.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = this, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            _textBox.PreviewTextInput += NameTextBoxOnPreviewTextInput;
            _textBox.PreviewKeyDown += NameTextBoxOnPreviewKeyDown;
            _textBox.TextChanged += NameTextBoxOnTextChanged;

            DataObject.AddPastingHandler(_textBox, OnPaste);

            _textBox.SelectAll();
            _textBox.Focus();

            await Task.CompletedTask;
        }

        private void NameTextBoxOnPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter runs OK and is marked handled only when OK can execute, so a disabled OK
            // leaves the key to the text box.
            if (e.Key == Key.Return)
            {
                if (OkCommand.CanExecute(null))
                {
                    OkCommand.Execute(null);
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Escape && CancelCommand.CanExecute(null))
            {
                CancelCommand.Execute(null);
                e.Handled = true;
            }
        }

        private void NameTextBoxOnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed input containing any restricted symbol is dropped whole by marking the event
            // handled before it reaches the text box.
            if (e.Text.Any(c => RestrictedSymbols.Contains(c)))
            {
                e.Handled = true;
            }
        }

        private string _previousText = "";

        private void NameTextBoxOnTextChanged(object sender, TextChangedEventArgs e)
        {
            // A paste is not filtered character by character: the pasted text is let in, then this
            // handler puts back the text saved before the paste, reverting the whole paste.
            if (_restrictedCharsPasted)
            {
                Text = _previousText;
                _restrictedCharsPasted = false;
            }

            ValidationErrorMessage = GetErrorDescription();
        }

        private void OnCancelCommand()
        {
            CloseDialog(false);
        }

        private void OnOkCommand()
        {
            IsBusy = true;

            // OnAction runs off the UI thread; the continuation runs whether it succeeds or throws
            // and clears the status and busy state in both cases.
            Task.Factory.StartNew(OnAction).ContinueWith(a =>
            {
                StatusMessage = null;
                IsBusy = false;

                if (a.IsFaulted == false)
                {
                    CloseDialog(true);
                }
                else
                {
                    // The error is shown only if the dialog is still open, inside its own
                    // sub-dialog overlay rather than a separate window.
                    if (IsDialogOpen)
                    {
                        GuiUtils.Invoke(() =>
                        {
                            // a.Exception is the AggregateException that wraps what OnAction
                            // threw.
                            Dialog.SubDialogOverlay.ShowDialog(DialogsUtil.ErrorV2(exception: a.Exception), true);
                        }, true);
                    }
                }

                return Task.CompletedTask;
            });
        }

        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            if (e.SourceDataObject.GetDataPresent(DataFormats.Text, true) == false)
            {
                return;
            }

            if (e.SourceDataObject.GetData(DataFormats.Text) is string pastedText && pastedText.Any(c => RestrictedSymbols.Contains(c)))
            {
                _previousText = Text;
                _restrictedCharsPasted = true;
            }
        }
    }
}
