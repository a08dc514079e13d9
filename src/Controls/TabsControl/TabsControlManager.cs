/*
 * Coordinates the tabs of one ChromeTabControl: it exposes bindable commands to add and close
 * tabs, wraps view models in TabItemContentControl to open them, and finds tabs by type.
 * SetControl must run before any member that reads _tabControl. Closing asks the view model first,
 * and the application shuts down once no tabs remain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using NeatView.Misc;
using NeatView.ViewModels;

namespace NeatView.Controls.TabsControl
{
  public class TabsControlManager : ViewModelBase
  {
    private static TabsControlManager _instance;
    private ChromeTabControl _tabControl;
    public static TabsControlManager Instance => _instance ?? (_instance = new TabsControlManager());

    /// <summary>
    /// Each read builds a new command instance.
    /// </summary>
    public ICommand NewTabCommand => new DelegateCommand(AddNewTab);

    public ICommand CloseTabCommand =>
        new DelegateCommand<DialogViewModel>(Close);

    /// <summary>
    /// Raised by AddNewTab only when it has subscribers; subscribers create the tab.
    /// </summary>
    public event EventHandler NewTabClicked;

    public ICommand CloseOtherTabsCommand =>
        new DelegateCommand<DialogViewModel>(OnCloseOtherTabsCommand);

    public ICommand CloseAllTabsCommand =>
        new DelegateCommand(OnCloseAllTabsCommand);

    public void AddNewTab()
    {
      if (NewTabClicked != null)
      {
        NewTabClicked(this, EventArgs.Empty);
      }
    }

    public async void Close(DialogViewModel tab)
    {
      // Matches tabs by their content's DataContext, not by the tab item itself.
      var t = _tabControl.Items.OfType<ChromeTabItem>()
                 .SingleOrDefault(c => Equals(((FrameworkElement)c.Content).DataContext, tab));
      if (t != null)
      {
        var arg = new CancelEventArgs();
        // Awaited so the view model can set Cancel before the removal decision.
        await tab.OnClosing(arg);
        if (!arg.Cancel)
        {
          _tabControl.Items.Remove(t);
        }
      }

      // Shutdown if last tab is closed
      if (_tabControl.Items.Count == 0)
      {
        // Reached even when the tab was not found or closing was cancelled.
        Application.Current.Shutdown();
      }
    }

    /// <summary>
    /// Skips tabs whose content DataContext is not a DialogViewModel.
    /// </summary>
    private IEnumerable<DialogViewModel> GetTabs()
    {
      return
          _tabControl.Items.OfType<ChromeTabItem>()
             .Select(t => (FrameworkElement)t.Content)
             .Select(c => c.DataContext)
             .OfType<DialogViewModel>();
    }

    public void SetControl(ChromeTabControl tabControl)
    {
      _tabControl = tabControl;
    }

    public bool IsOpen(Type tabType)
    {
      return _tabControl.GetTabByType(tabType) != null;
    }

    public void Open(DialogViewModel tab, DialogViewModel origin = null)
    {
      
      GuiUtils.Invoke(() =>
      {
        var t = new TabItemContentControl { DataContext = tab };
        // Assigned before ShowStaticDialog so the view model already holds its overlay.
        tab.OverlayWithPanes = t.DialogOverlay;
        t.DialogOverlay.MainOverlay.ShowStaticDialog(tab, true, null);
        _tabControl.AddTab(t, true, origin);
      }, true);
    }

    public object Select(Type tabType)
    {
      var t = _tabControl.GetTabByType(tabType);
      if (t != null)
      {
        _tabControl.SelectedItem = t;
      }
      // Null when no tab of that type is open.
      return t?.DataContext;
    }

    private void OnCloseAllTabsCommand()
    {
      // ToList snapshots the tabs because Close removes items from the collection.
      var tabs = GetTabs().ToList();
      foreach (var tab in tabs)
      {
        // Close is not awaited, so each call runs only to its first await before the next starts.
        Close(tab);
      }
    }

    private void OnCloseOtherTabsCommand(DialogViewModel tabToKeepOpen)
    {
      var tabs = GetTabs().ToList();
      foreach (var tab in tabs)
      {
        if (!Equals(tab, tabToKeepOpen))
        {
          Close(tab);
        }
      }
    }
  }
}
