using NeatView.Misc;
using NeatView.Views;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace NeatView.ViewModels
{
    public class BusyDialogViewModel : DialogViewModel<BusyDialog>
    {
        private bool _allowToCancel;
        /// <summary>
        /// This starts true, so every close attempt is vetoed in OnClosing until Close clears it.
        /// </summary>
        private bool _preventClosing = true;

        public BusyDialogViewModel(string title = null)
        {
            Title = title;
        }

        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand(() => Close(false));
            }
        }

        public Task TaskToWait { get; set; }

        /// <summary>
        /// When a task is given, the dialog closes itself once the task finishes: with result true
        /// when it succeeds, false when it faults or is cancelled.
        /// </summary>
        protected override async Task OnLoaded()
        {
            if (TaskToWait != null)
            {
                try
                {
                    await TaskToWait;
                }
                catch
                {
                    // The fault stays on TaskToWait for whoever holds it; the dialog only closes.
                }

                await Close(TaskToWait.IsCompletedSuccessfully);
            }
        }

        public bool AllowToCancel
        {
            get
            {
                return _allowToCancel;
            }

            set
            {
                if (value == _allowToCancel)
                {
                    return;
                }

                _allowToCancel = value;
                RaisePropertyChanged();
            }
        }

        public override string Title { get; }

        /// <summary>
        /// The veto still lets the base handler run, and the result is always a completed task.
        /// </summary>
        protected internal override Task OnClosing(CancelEventArgs args)
        {
            if (_preventClosing)
            {
                args.Cancel = true;
            }

            base.OnClosing(args);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The veto is cleared first so OnClosing lets this close through. CancelCommand calls this
        /// with result false.
        /// </summary>
        public async Task Close(bool result = true)
        {
            _preventClosing = false;
            await CloseDialog(result);
            await Task.Delay(50);
        }
    }
}
