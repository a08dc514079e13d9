/*
 * Base view model for dialogs hosted in an overlay: it records the UserControl that raises Loaded,
 * routes Enter and Escape to optional commands, and lets callers wait for the dialog to close.
 * Closing runs through PreventClose, then the overridable OnClosing hook, and only then sets
 * DialogResult, releases the waiting caller and raises Closed. It also keeps per-property
 * validation messages for INotifyDataErrorInfo, raising ErrorsChanged and a HasErrors change on
 * every edit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using MenuItem = NeatView.Misc.MenuItem;
using NeatView;
using NeatView.Misc;
using NeatView.Views;
using NeatView.Controls;


namespace NeatView.ViewModels
{
    public abstract class DialogViewModel : ViewModelBase, INotifyDataErrorInfo
    {
        /// <summary>
        /// Created by WaitUntilClosed with count 0 and maximum 1; until then it is null and
        /// CloseDialog skips the release.
        /// </summary>
        private SemaphoreSlim _handle;

        public event EventHandler<EventArgs> Closed;

        public SubDialogOverlay Overlay { get; set; }
        public SubDialogOverlayWithPanes OverlayWithPanes { get; set; }

        public bool IsDialogOpen { get; private set; } = false;

        public UserControl Control { get; private set; }

        protected bool IsLoaded { get; private set; }
        public bool IsClosed { get; private set; } = false;

        protected virtual ICommand EscCommand { get; }

        protected virtual ICommand EnterCommand { get; }

        public bool DialogResult { get; private set; }

        public bool PreventClose { get; set; }

        public Popup RelatedPopup { get; set; }

        public virtual string Title { get { return string.Empty; } }

        public virtual object Icon { get { return null; } }

        public abstract Type DialogControl { get; }

        /// <summary>
        /// A new RelayCommand is built on each get; the view binds it to Loaded so that
        /// OnLoadedInternal receives the RoutedEventArgs.
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand<RoutedEventArgs>(OnLoadedInternal);
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                return new RelayCommand(() => { CloseDialog(); });
            }
        }

        /// <summary>
        /// Control is taken from the event source only when none is set yet or the source has the
        /// same type as the current one, so a Loaded from an element of another type leaves it
        /// unchanged. Key handling is wired only when an Enter or Escape command exists. The first
        /// Loaded calls OnLoaded and every later one calls OnReLoaded; neither returned task is
        /// awaited.
        /// </summary>
        private void OnLoadedInternal(RoutedEventArgs args)
        {
            if (Control == null || Control.GetType() == args.OriginalSource.GetType())
            {
                Control = args.OriginalSource as UserControl;
                if (EnterCommand != null || EscCommand != null)
                {
                    if (Control != null)
                    {
                        // A control loaded again keeps one handler, not one per Loaded.
                        Control.PreviewKeyDown -= ControlOnPreviewKeyDown;
                        Control.PreviewKeyDown += ControlOnPreviewKeyDown;
                        Control.Focusable = true;
                        Control.Focus();
                    }
                }
            }

            if (IsLoaded)
            {
                OnReLoaded();
            }
            else
            {
                IsLoaded = true;
                OnLoaded();
            }
        }

        /// <summary>
        /// A key acts only when IsFocused holds and the command can execute; setting Handled keeps
        /// the key from reaching other handlers.
        /// </summary>
        private void ControlOnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && EnterCommand != null && IsFocused() && EnterCommand.CanExecute(null))
            {
                e.Handled = true;
                EnterCommand.Execute(null);
            }
            else if (e.Key == Key.Escape && EscCommand != null && IsFocused() && EscCommand.CanExecute(null))
            {
                e.Handled = true;
                EscCommand.Execute(null);
            }
        }

        /// <summary>
        /// By default only focus on the control itself counts; a focused child element makes this
        /// false unless a subclass overrides it.
        /// </summary>
        protected virtual bool IsFocused()
        {
            return Control.IsFocused;
        }

        private bool _isBusy;
        /// <summary>
        /// The setter notifies even when the value is unchanged, and asks CommandManager to requery
        /// CanExecute so commands that depend on IsBusy update.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }

            set
            {
                _isBusy = value;
                RaisePropertyChanged();
                GuiUtils.Invoke(CommandManager.InvalidateRequerySuggested);
            }
        }

        /// <summary>
        /// PreventClose stops the close before OnClosing runs; a Cancel set by OnClosing stops it
        /// afterwards, leaving DialogResult, the semaphore and Closed untouched.
        /// </summary>
        public async Task CloseDialog(bool result = true)
        {
            if (PreventClose)
            {
                return;
            }

            var args = new CancelEventArgs();
            await OnClosing(args);
            if (args.Cancel)
            {
                return;
            }

            DialogResult = result;
            _handle?.Release();
            OnClosed();
        }

        /// <summary>
        /// Same steps as the other overload, but the caller supplies the args and can read Cancel
        /// after the call.
        /// </summary>
        public async Task CloseDialog(CancelEventArgs args, bool result = true)
        {
            if (PreventClose)
            {
                return;
            }

            await OnClosing(args);

            if (args.Cancel)
            {
                return;
            }

            DialogResult = result;
            _handle?.Release();
            OnClosed();
        }

        protected internal virtual Task OnClosing(CancelEventArgs args)
        {
            return Task.CompletedTask;
        }

        protected virtual Task OnReLoaded()
        {
            return Task.CompletedTask;
        }

        protected virtual Task OnLoaded()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The semaphore starts at zero, so WaitAsync only completes when CloseDialog releases it;
        /// IsDialogOpen is true only in between.
        /// </summary>
        public async Task WaitUntilClosed()
        {
            _handle = new SemaphoreSlim(0, 1);
            IsDialogOpen = true;
            await _handle.WaitAsync();
            IsDialogOpen = false;
        }

        /// <summary>
        /// Polls every 50 ms until the first Loaded; it never completes if the control never loads.
        /// </summary>
        public async Task WaitUntilLoaded()
        {
            while (!IsLoaded)
            {
                await Task.Delay(50);
            }
        }

        private void OnClosed()
        {
            IsClosed = true;
            Closed?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            _handle?.Dispose();
        }

        public virtual bool RefreshErrors()
        {
            return true;
        }

        /// <summary>
        /// A null or empty name returns an empty sequence, so errors for the whole object are never
        /// reported here.
        /// </summary>
        public virtual IEnumerable GetErrors(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName) || !_errors.ContainsKey(propertyName))
            {
                return Enumerable.Empty<string>();
            }

            return _errors[propertyName];
        }

        /// <summary>
        /// True when any property has at least one message; empty lists left in the dictionary do
        /// not count.
        /// </summary>
        public virtual bool HasErrors => _errors.Any(kv =>
        {
            var list = kv.Value;
            return list != null && list.Count > 0;
        });

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        private readonly Dictionary<string, List<string>> _errors
            = new Dictionary<string, List<string>>();

        /// <summary>
        /// A message already listed for the property is ignored and raises no event.
        /// </summary>
        protected void AddError(string propertyName, string error)
        {
            if (!_errors.ContainsKey(propertyName))
            {
                _errors[propertyName] = new List<string>();
            }

            if (!_errors[propertyName].Contains(error))
            {
                _errors[propertyName].Add(error);
                RaiseErrorsChanged(propertyName);
            }
        }

        /// <summary>
        /// The key is dropped once its list is empty, so GetErrors and HasErrors agree.
        /// </summary>
        protected void RemoveError(string propertyName, string error)
        {
            if (_errors.ContainsKey(propertyName) &&
                _errors[propertyName].Contains(error))
            {
                _errors[propertyName].Remove(error);
                if (_errors[propertyName].Count == 0)
                {
                    _errors.Remove(propertyName);
                }

                RaiseErrorsChanged(propertyName);
            }
        }

        protected void ClearErrors(string propertyName)
        {
            if (_errors.ContainsKey(propertyName))
            {
                _errors.Remove(propertyName);
                RaiseErrorsChanged(propertyName);
            }
        }

        /// <summary>
        /// Keys are copied before Clear so each property that had errors is notified after the
        /// dictionary is empty.
        /// </summary>
        protected void ClearAllErrors()
        {
            var allProperties = _errors.Keys.ToList();
            _errors.Clear();
            foreach (var str in allProperties)
            {
                RaiseErrorsChanged(str);
            }
        }

        /// <summary>
        /// HasErrors is a computed property, so its change is raised here with every error change.
        /// </summary>
        private void RaiseErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            RaisePropertyChanged(nameof(HasErrors));
        }
    }
}
