/*
 * Drives a settings window whose tab list, Items, is a flattened view of a tree of pages. A
 * ParentSettingsDialogViewModel's children appear in Items right after it, and only while it is
 * expanded. Toggling inserts or removes those children, and opening a sub-page first expands every
 * collapsed ancestor. Margins maps each page type's full name to an indent depth. On closing,
 * every page in the tree is closed, not only the visible ones.
 */
namespace NeatView.ViewModels
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;

    using Microsoft.Extensions.Logging;

    using NeatView.Controls;
    using NeatView.Misc;
    using NeatView.Views;

    public abstract class SettingsPageViewModel : DialogViewModel<SettingsTabView>
    {
        protected SettingsPageViewModel()
        {
            Margins = new System.Collections.Generic.Dictionary<string, int>();
        }

        public ILogger<SettingsPageViewModel> Logger { get; set; }

        public System.Collections.Generic.IDictionary<string, int> Margins { get; }

        public ObservableCollection<DialogViewModel> Items { get; protected set; }

        public ICommand ToggleExpandCollapse => new DelegateCommand<ParentSettingsDialogViewModel>(OnToggleExpandCollapse);

        public override object Icon => FlatIcon.Get("SettingsIcon");

        public override string Title => "Settings";

        /// <summary>
        /// Recurses through the tree, adding 20 per level: called with margin 0, top pages get 0,
        /// their children 20 and grandchildren 40. The key is the type name, so two pages of one
        /// type share one entry and the last one visited wins.
        /// </summary>
        protected void RefreshMarginsMap(ObservableCollection<DialogViewModel> items, int margin)
        {
            foreach (DialogViewModel obj in items)
            {
                this.Margins[obj.GetType().FullName] = margin;

                if (obj is ParentSettingsDialogViewModel dlg)
                {
                    this.RefreshMarginsMap(dlg.Items, margin + 20);
                }
            }
        }

        public ICommand OpenSubPage => new DelegateCommand<DialogViewModel>(OnOpenSubPage);

        private void OnOpenSubPage(DialogViewModel obj)
        {
            // A page with no parent in the tree, such as a top-level page, makes this return
            // without changing the selection.
            ParentSettingsDialogViewModel parent = GetParent(Items, obj);

            if (parent == null)
            {
                return;
            }

            if (parent.IsExpanded == false)
            {
                // A parent nested under a collapsed parent is shown first, so its children go
                // right after it.
                if (!Items.Contains(parent))
                {
                    OnOpenSubPage(parent);
                }

                OnToggleExpandCollapse(parent);
            }

            // IndexOf gives -1 if the page is still not in Items; Math.Max turns that into the
            // first tab.
            Dialog.TabControl.SelectedIndex = System.Math.Max(0, Items.IndexOf(obj));
        }

        private ParentSettingsDialogViewModel GetParent(ObservableCollection<DialogViewModel> items, DialogViewModel child)
        {
            foreach (ParentSettingsDialogViewModel dlg in items.OfType<ParentSettingsDialogViewModel>())
            {
                // Depth-first search that returns the first parent whose direct children contain
                // child.
                ParentSettingsDialogViewModel found = dlg.Items.Contains(child) ? dlg : GetParent(dlg.Items, child);

                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        protected internal override Task OnClosing(CancelEventArgs args)
        {
            // Each page is closed on its own so one failure does not stop the rest; failures are
            // logged. Pages under a collapsed parent are not in Items, so the whole tree is walked.
            foreach (DialogViewModel item in AllPages(Items).Distinct())
            {
                try
                {
                    item.CloseDialog(true);
                }
                catch (System.Exception er)
                {
                    Logger.LogError(er, "Dispose setting page");
                }
            }

            return Task.CompletedTask;
        }

        private static System.Collections.Generic.IEnumerable<DialogViewModel> AllPages(System.Collections.Generic.IEnumerable<DialogViewModel> items)
        {
            // Yields each page followed by all its descendants in tree order, whether or not they
            // are expanded.
            return items.SelectMany(item => new[] { item }.Concat(
                item is ParentSettingsDialogViewModel dlg ? AllPages(dlg.Items) : Enumerable.Empty<DialogViewModel>()));
        }

        private void OnToggleExpandCollapse(ParentSettingsDialogViewModel dlg)
        {
            dlg.IsExpanded = dlg.IsExpanded == false;

            // expand
            if (dlg.IsExpanded)
            {
                int index = Items.IndexOf(dlg) + 1;
                // Children are inserted in reverse at one fixed index so they keep their order:
                // with children A, B, C under a parent at index 2, C, then B, then A go to index
                // 3, leaving A, B, C at 3 to 5.
                foreach (DialogViewModel child in dlg.Items.Reverse())
                {
                    Items.Insert(index, child);
                }
            }
            else
            {
                // collapse
                foreach (DialogViewModel child in dlg.Items)
                {
                    // An expanded child parent is collapsed first, taking its own children out.
                    if (child is ParentSettingsDialogViewModel sub && sub.IsExpanded)
                    {
                        OnToggleExpandCollapse(sub);
                    }

                    Items.Remove(child);
                }
            }
        }
    }
}
