/*
 * Checks DialogViewModel's close and validation behaviour through a minimal subclass without a
 * view. The close tests start WaitUntilClosed before calling CloseDialog, then use Completes to
 * see whether that task finished. The error test follows ErrorsChanged, GetErrors and HasErrors
 * through adding, removing and clearing errors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using NeatView.ViewModels;
using Xunit;

namespace NeatView.Tests
{
    public class DialogViewModelTests
    {
        /// <summary>
        /// Derives DialogViewModel directly with a non-WPF DialogControl, so no WPF assembly loads.
        /// </summary>
        private sealed class TestDialog : DialogViewModel
        {
            public bool Veto { get; set; }

            public override Type DialogControl => typeof(object);

            protected override Task OnClosing(CancelEventArgs args)
            {
                args.Cancel = Veto;
                return Task.CompletedTask;
            }

            /// <summary>
            /// Exposes the protected error methods so the tests can call them.
            /// </summary>
            public void Add(string property, string error) => AddError(property, error);

            public void Remove(string property, string error) => RemoveError(property, error);

            public void ClearAll() => ClearAllErrors();
        }

        /// <summary>
        /// True when the task finishes within 200 ms, so each check that a close was refused waits
        /// the full 200 ms before returning false.
        /// </summary>
        private static async Task<bool> Completes(Task task)
        {
            return await Task.WhenAny(task, Task.Delay(200)) == task;
        }

        [Fact]
        public async Task CloseDialogReleasesWaiterWithResultAndRaisesClosed()
        {
            var dlg = new TestDialog();
            int closed = 0;
            dlg.Closed += (s, e) => closed++;

            Task wait = dlg.WaitUntilClosed();
            Assert.True(dlg.IsDialogOpen);
            await dlg.CloseDialog(true);

            Assert.True(await Completes(wait));
            Assert.True(dlg.DialogResult);
            Assert.True(dlg.IsClosed);
            Assert.False(dlg.IsDialogOpen);
            Assert.Equal(1, closed);
        }

        /// <summary>
        /// One case vetoes in OnClosing and the other sets PreventClose; both must block the same
        /// two CloseDialog overloads.
        /// </summary>
        [Theory]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public async Task VetoOrPreventCloseKeepsDialogOpenUntilLifted(bool veto, bool preventClose)
        {
            var dlg = new TestDialog { Veto = veto, PreventClose = preventClose };
            int closed = 0;
            dlg.Closed += (s, e) => closed++;

            Task wait = dlg.WaitUntilClosed();
            await dlg.CloseDialog(true);
            await dlg.CloseDialog(new CancelEventArgs(), true);

            Assert.False(await Completes(wait));
            Assert.Equal(0, closed);
            Assert.False(dlg.IsClosed);
            // Though true was passed, a refused close leaves DialogResult false.
            Assert.False(dlg.DialogResult);

            dlg.Veto = false;
            dlg.PreventClose = false;
            // With both blocks lifted, the waiter started before the refused attempts still
            // completes, and Closed fires once in all.
            await dlg.CloseDialog(true);

            Assert.True(await Completes(wait));
            Assert.Equal(1, closed);
        }

        [Fact]
        public void ErrorsDriveGetErrorsHasErrorsAndErrorsChanged()
        {
            var dlg = new TestDialog();
            var changed = new List<string>();
            dlg.ErrorsChanged += (s, e) => changed.Add(e.PropertyName);

            Assert.Empty(dlg.GetErrors(null).Cast<string>());
            Assert.False(dlg.HasErrors);

            dlg.Add("Name", "required");
            // The duplicate add raises no second event, so changed lists Name once and GetErrors
            // returns one copy.
            dlg.Add("Name", "required");
            dlg.Add("Age", "negative");
            Assert.Equal(new[] { "Name", "Age" }, changed);
            Assert.Equal(new[] { "required" }, dlg.GetErrors("Name").Cast<string>());
            Assert.True(dlg.HasErrors);

            changed.Clear();
            dlg.Remove("Age", "negative");
            // Repeating a removal, or removing an error never added, raises nothing; only the
            // first Age removal is recorded.
            dlg.Remove("Age", "negative");
            dlg.Remove("Name", "unknown");
            Assert.Equal(new[] { "Age" }, changed);
            Assert.Empty(dlg.GetErrors("Age").Cast<string>());
            // Name still has "required", so HasErrors stays true until that last error goes.
            Assert.True(dlg.HasErrors);

            dlg.Remove("Name", "required");
            Assert.False(dlg.HasErrors);

            dlg.Add("Name", "required");
            dlg.Add("Age", "negative");
            changed.Clear();
            dlg.ClearAll();
            // ClearAll raises one event for each property that had errors, here Name then Age.
            Assert.Equal(new[] { "Name", "Age" }, changed);
            Assert.False(dlg.HasErrors);
            Assert.Empty(dlg.GetErrors("Name").Cast<string>());
        }
    }
}
