using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.ContextBar;
using SiCommonGUI.Controls.HistoryBar;
using SiCommonGUI.Controls.StepMenu.Control;
using SiCommonGUI.Managers;
using FenraNo;
using FenraNo.ContextFx;
using FenraNo.Diagnostics;
using FenraNo.Position;
using FenraNo.StepMenu;
using SiCommonGUI.Commands.WorkflowMessage.Level1;

namespace SiCommonGUI.Controls.StepMenu
{
  [SiCLuaAutoRegister("cadcam.gui.stepmenu")]
  public class SiCStepMenuManager :
      SiCControlManagerBase<SiCMenuKey, SiSMessageGUIMenuData, SiSMessageWFAMenuSelectedData>
  {
    private readonly ObservableCollection<SiCStepMenuModel> _stepMenus;
    private readonly SiCStepMenuContextGroup _contextGroup;
    private SiEMenuItemFunction _selectedStepMenuItem;

    public SiCStepMenuProgressData ProgressData { get; private set; }

    public ICollection<SiCStepMenuModel> StepMenus
    {
      get { return _stepMenus; }
    }

    public SiEMenuItemFunction SelectedStepMenuItem
    {
      get { return _selectedStepMenuItem; }
      private set
      {
        // The change event fires only on a real change, so repeated recomputation with the same
        // result raises nothing.
        if (_selectedStepMenuItem != value)
        {
          _selectedStepMenuItem = value;
          OnSelectedStepMenuItemChanged();
        }
      }
    }

    public event EventHandler SelectedStepMenuItemChanged;

    protected virtual void OnSelectedStepMenuItemChanged()
    {
      var handler = SelectedStepMenuItemChanged;
      if (handler != null)
        handler.Invoke(this, EventArgs.Empty);
    }

    public static ICommand GetDefaultCreateCommand(SiCStepMenuItemProxy<SiEMenuItemFunction> itemProxy,
        SiEMenuItemCommand eMenuItemCommand)
    {
      if (itemProxy.MenuItemFunction == SiEMenuItemFunction.eMIF_XRayPlan_Field_Adjust_Single)
        return new SiCStepMenuConfigCameraCalibrationCommand(itemProxy, eMenuItemCommand);

      return new SiCStepMenuMessageCommand(itemProxy, eMenuItemCommand);
    }

    protected override void OnProcessMessage(SiSMessageGUIMenuData data)
    {
      ProcessMessage(data);
    }

    public SiCStepMenuModel ProcessMessage(SiSMessageGUIMenuData data, SiCStepMenuExtendedData exData = null)
    {
      if (data == null)
        throw new ArgumentNullException("data");

      var key = data.menuKey;

      if (key == null)
       throw new ArgumentNullException("menuKey");

      // erstmal hier fuer Desktop: in SiC3-GUI muss ProgressBar.IsIndeterminate am MainWindow gesetzt werden und nicht am StepMenu!
      if (SiCThemeSettings.CurrentControlStyle == EControlStyle.Desktop)
      {
        // In the desktop style the wait indicator item is taken out of the message and shown on
        // the main window, so it never becomes a step menu item. The data is passed by ref so the
        // shortened item list is what Merge sees.
        MoveWaitIndicatorToMainWindow(ref data);
      }

      var proxy = FindStepMenu(key, data.eMenuKeyFilter);

      if (proxy != null)
      {
        switch (data.eMsgAction)
        {
          case SiEMessageAction.eMA_Set:
            ClearItems(proxy);
            // Set replaces the whole item list: ClearItems unregisters every shortcut and
            // context-bar option first, so the fresh items registered in Merge do not sit beside
            // stale commands of the old ones.
            Merge(proxy, data, exData);
            break;
          case SiEMessageAction.eMA_Remove:
            // Items are cleared before the menu is dropped so their shortcuts and context-bar
            // options are unregistered; removing only the model would leave those commands
            // registered.
            ClearItems(proxy);
            _stepMenus.Remove(proxy);
            break;
          case SiEMessageAction.eMA_Update:
          case SiEMessageAction.eMA_Default:
            Merge(proxy, data, exData);
            break;
          default:
            throw new IndexOutOfRangeException("Index out of range: StepMenu.data.eMsgAction = " + data.eMsgAction);
        }
      }
      else
      {
        // Only Set creates a missing menu; Update, Default or Remove for an unknown key are
        // dropped and at most logged, and the method then returns null.
        if (data.eMsgAction == SiEMessageAction.eMA_Set)
        {
          proxy = new SiCStepMenuModel();
          if (!SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.CanOptionalsCollapse)
          {
            proxy.AreOptionalsExpanded = true;
            proxy.CanOptionalsCollapse = false;
          }

          Merge(proxy, data, exData);
          StepMenus.Add(proxy);
        }
        else if (SiCLogger.IsDevelopmentLoggingEnabled)
        {
          SiCLogger.LogWithObjectMembers(SiELogLevel.Debug,
              $"StepMenu ({key}) does not exist. Action: {data.eMsgAction}.", data);
        }
      }

      if (proxy != null)
      {
        proxy.OptionalsExpanderType = SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.OptionalsExpanderType;
      }
      // The selection is recomputed after every message, including Remove, so SelectedStepMenuItem
      // never points at an item of a menu that is gone.
      UpdateSelectedStepMenuItem();
      // The trace block is wrapped in a bare catch so a failure while counting items for the log
      // can never break message processing.
      if (data.eMsgAction != SiEMessageAction.eMA_Remove)
        try
        {
          SiCStepMenuModel currentStepMenu = GetCurrentStepMenu();
          if (currentStepMenu != null && currentStepMenu.Items != null)
          {
            SiCLogger.LogWithLoggerName(SiELogLevel.Trace,
                $"{SiCConfigurationManager.Instance.Configuration.LoggingConfiguration.ProductNameForProductLogger}.StepMenu",
                $"Items Count: {currentStepMenu.Items.Count} \t \t Visible Items Count: {currentStepMenu.Items.Where(item => item.IsVisible).Count()} \nOptional Items Count: {currentStepMenu.Items.Where(item => item.IsOptional).Count()} \t \t Visible and Optional Items Count: {currentStepMenu.Items.Where(item => item.IsOptional).Where(item => item.IsVisible).Count()} \nCan Optionals Collapse: {currentStepMenu.CanOptionalsCollapse} \nAre Optionals Expandet: {currentStepMenu.AreOptionalsExpanded} \n");
          }
        }
        catch
        {
        }

      return proxy;
    }

    protected override void SendResponseImplement(SiCHandledEventArgs<SiSMessageWFAMenuSelectedData> args)
    {
      SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAStepMenuSelectedLevel2(args.Data));
      args.Handled = true;
    }

    private void SiCDockbarManager_IsDockbarVisibleChanged(object sender, EventArgs e)
    {
      UpdateStepMenuItemsMargins();
    }

    /// <summary>
    /// Walks all menus in order; when several visible menus have a selected item, the last one
    /// wins. With none, the selection falls back to eMIF_Invalid.
    /// </summary>
    private void UpdateSelectedStepMenuItem()
    {
      var bFoundVisibleStepMenu = false;

      if (_stepMenus != null)
        for (var i = 0; i < _stepMenus.Count; i++)
        {
          var stepMenu = _stepMenus[i];
          if (stepMenu != null && stepMenu.Items != null && stepMenu.IsVisible)
          {
            var selItem = FindSelectedStepMenuItem(stepMenu);
            if (selItem != null)
            {
              SelectedStepMenuItem = selItem.MenuItemFunction;
              bFoundVisibleStepMenu = true;
            }
          }
        }

      if (!bFoundVisibleStepMenu)
      {
        SelectedStepMenuItem = SiEMenuItemFunction.eMIF_Invalid;
      }
    }

    /// <summary>
    /// Only an item that is both selected and visible counts; a selected but hidden item yields
    /// null.
    /// </summary>
    private SiCStepMenuItemProxy<SiEMenuItemFunction> FindSelectedStepMenuItem(SiCStepMenuModel stepMenu)
    {
      foreach (var item in stepMenu.Items)
        if (item.IsSelected && item.IsVisible)
          return item;

      return null;
    }

    /// <summary>
    /// Marks the selected item of the first menu that holds the given item; the loop stops after
    /// the first menu that has a selected item. MergeItem resets the flag on the next update of
    /// that item.
    /// </summary>
    public void SuppressSelectionFromStepMenuWith(SiCStepMenuItemProxy<SiEMenuItemFunction> item)
    {
      foreach (var stepMenu in _stepMenus)
        if (stepMenu.Items.Contains(item))
        {
          var proxy = FindSelectedStepMenuItem(stepMenu);
          if (proxy != null)
          {
            proxy.IsSelectionSuppressed = true;
            break;
          }
        }
    }

    /// <summary>
    /// Sets one named member on the item's ExData, creating the ExpandoObject on first use. Returns
    /// false, without throwing, when the menu (full key match only) or the item does not exist.
    /// </summary>
    public bool UpdateExdata(SiCMenuKey menuKey, SiEMenuItemFunction itemFunction, string exMember, object value)
    {
      if (menuKey == null)
        throw new ArgumentNullException("menuKey");

      if (exMember == null)
        throw new ArgumentNullException("exMember");

      if (exMember.Length == 0)
        throw new ArgumentException("exMember is Empty");

      var proxy = FindStepMenu(menuKey, SiEGuiKeyFilter.FullMatch);

      if (proxy == null)
      {
        if (SiCLogger.IsDevelopmentLoggingEnabled)
          SiCDebugHelper.ErrorWithSource(this,
              "UpdateExdata(), StepMenu ({0}) is not existing: itemFunction = {1}, exMember = {2}, value = '{3}'.",
              menuKey,
              itemFunction,
              exMember,
              value);

        return false;
      }

      var item = proxy.GetItem(itemFunction);

      if (item == null)
      {
        if (SiCLogger.IsDevelopmentLoggingEnabled)
          SiCDebugHelper.ErrorWithSource(this, "UpdateExdata(), StepMenu ({0}): Item {1} not existing: exMember = {2}, value = '{3}'.",
              menuKey,
              itemFunction,
              exMember,
              value);

        return false;
      }

      var ex = item.ExData;
      if (ex == null)
        item.ExData = ex = new ExpandoObject();

      ((IDictionary<string, object>) ex)[exMember] = value;
      return true;
    }

    /// <summary>
    /// Returns the first menu whose key matches under the filter; with a loose filter several menus
    /// may match and only the first in collection order is used.
    /// </summary>
    private SiCStepMenuModel FindStepMenu(SiCMenuKey key, SiEGuiKeyFilter filter)
    {
      if (key == null)
        throw new ArgumentNullException("key");

      if (_stepMenus == null)
        return null;

      foreach (var proxy in _stepMenus)
        if (key.MatchByFilter(SiCStepMenuHelper.GetStepMenuKey(proxy), filter))
          return proxy;

      return null;
    }

    private void MoveWaitIndicatorToMainWindow(ref SiSMessageGUIMenuData data)
    {
      if (data.ContainsItem(SiEMenuItemFunction.eMIF_WaitIndicator) >= 0)
      {
        SiCCommonMainWindow siwin = Application.Current.MainWindow as SiCCommonMainWindow;
        SiSMenuItem menuItem = data.GetMenuItem(SiEMenuItemFunction.eMIF_WaitIndicator);

        if (siwin != null && menuItem != null)
        {
          switch (menuItem.eMsgAction)
          {
            case SiEMessageAction.eMA_Set:
            case SiEMessageAction.eMA_Update:
              // A missing isVisible counts as hidden, so Set or Update without a visibility value
              // turns the indicator off.
              siwin.HasWorkIndicator = menuItem.isVisible.HasValue && menuItem.isVisible.Value;
              break;
            case SiEMessageAction.eMA_Remove:
              siwin.HasWorkIndicator = false;
              break;
          }

          // Removing the item here keeps UpdateItems from creating a step menu entry for the wait
          // indicator.
          data.items.Remove(menuItem);
        }
      }
    }

    /// <summary>
    /// Every registration made in UpdateItems is undone here with the same function and command
    /// pair, including the positive and negative functions of combined options, so both sides must
    /// stay in step.
    /// </summary>
    private void ClearItems(SiCStepMenuModel proxy)
    {
      foreach (var item in proxy.Items)
      {
        if (item.SelectedCommand != null)
        {
          SiCShortcutManager.Instance.UnregisterShortcut(item.MenuItemFunction, item.SelectedCommand);
          SiCContextBarManager.Instance.UnregisterOption(item.MenuItemFunction, item.SelectedCommand);
        }

        var hasCombinedOptions = SplitCombinedOptions(item.MenuItemFunction, out var positive, out var negative);

        if (item.OkCommand != null)
        {
          SiCShortcutManager.Instance.UnregisterShortcut(SiEMenuItemFunction.eMIF_Ok, item.OkCommand);
          SiCContextBarManager.Instance.UnregisterOption(hasCombinedOptions ? positive : SiEMenuItemFunction.eMIF_Ok,
              item.OkCommand);
        }

        if (item.CancelCommand != null)
        {
          SiCShortcutManager.Instance.UnregisterShortcut(SiEMenuItemFunction.eMIF_Cancel, item.CancelCommand);
          SiCContextBarManager.Instance.UnregisterOption(hasCombinedOptions ? negative : SiEMenuItemFunction.eMIF_Cancel,
              item.CancelCommand);
        }

        if (item.IsSelectionRequested)
          item.IsSelectionRequested = false;

        if (item.IsConfirmedOK)
          item.IsConfirmedOK = false;

        if (item.IsConfirmedCancel)
          item.IsConfirmedCancel = false;

        // Any cleared menu hides the shared progress panel, since ProgressData is one object for
        // all menus.
        if (ProgressData.Visibility != Visibility.Collapsed)
          ProgressData.Visibility = Visibility.Collapsed;
      }

      proxy.Items.Clear();
    }

    private SiCStepMenuModel GetCurrentStepMenu()
    {
      if (SiCContextManager.Instance.Groups.TryGetValue("StepMenus", out var grp))
        return (grp?.SelectedNode as SiCStepMenuContextNode)?.CurrentStepMenu;

      return null;
    }

    /// <summary>
    /// Set and Update apply menu-level state; Default only touches items and extended data. Hiding
    /// is applied before the items and showing after them, so a menu never appears with its old
    /// items.
    /// </summary>
    internal void Merge(SiCStepMenuModel proxy, SiSMessageGUIMenuData data, SiCStepMenuExtendedData exData)
    {
      if (data.menuKey != null)
        if (proxy.GuiElementKey == null || data.eMenuKeyFilter != SiEGuiKeyFilter.FullMatch)
        {
          proxy.GuiElementKey = new SiCStepMenuPositionKey(data.menuKey);
          proxy.Priority = data.menuKey.GetTarget() == SiEMenuTarget.eMT_Message_StatusBar
              ? SiEStepMenuPriorities.Highest
              : SiEStepMenuPriorities.Normal;
        }

      var isFirst = data.eMsgAction == SiEMessageAction.eMA_Set;
      var isNew = isFirst || data.eMsgAction == SiEMessageAction.eMA_Update;

      if (isNew)
      {
        if (data.isVisible == false)
          proxy.IsVisible = false;

        if (SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.CanOptionalsCollapse)
        {
          if (data.canOptionalsCollapse.HasValue)
          {
            proxy.CanOptionalsCollapse = data.canOptionalsCollapse.Value;
          }
        }
        // Expand state from the message is ignored when it may be loaded from the registry, so a
        // stored user choice is not overwritten.
        if (SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.CanOptionalsCollapse)
        {
          if (data.areOptionalsExpanded.HasValue)
          {
            if (!SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.AllowLoadingOptionalsExpandStateFromRegistry)
            {
              proxy.AreOptionalsExpanded = data.areOptionalsExpanded.Value;
            }
          }
        }

        if (data.isPinable != null)
          proxy.IsPinable = data.isPinable.Value;

        // The offset chosen here depends on dockbar visibility; UpdateStepMenuItemsMargins repeats
        // the same choice when the dockbar changes, so both places must use the same rules.
        var isAcquireObjectListField = UseAcquireObjectListFieldPositionOffset();

        if (isAcquireObjectListField)
        {
          proxy.PositionOffset = SiCDockbarManager.Instance.IsDockbarVisible
              ? SiCStepMenuModel.AcquireObjectListFieldPositionOffset
              : SiCStepMenuModel.AcquireObjectListFieldPositionOffsetNoDockBar;
        }
        else
        {
          // Field menus are flagged with a bottom offset type, which is what
          // UpdateStepMenuItemsMargins later uses to pick the field offsets again.
          if (data.menuKey.GetTargetKind() == SiEMenuTargetKind.eMTK_Field)
          {
            proxy.PositionOffsetType = SiEPositionOffsetType.Bottom;
            proxy.PositionOffset = SiCDockbarManager.Instance.IsDockbarVisible
                ? SiCStepMenuModel.AcquireFieldPositionOffset
                : SiCStepMenuModel.AcquireFieldPositionOffsetNoDockBar;
          }
          else
          {
            proxy.PositionOffset = SiCDockbarManager.Instance.IsDockbarVisible
                ? SiCStepMenuModel.DefaultPositionOffset
                : SiCStepMenuModel.ReducedPositionOffset;
          }
        }
      }

      if (exData != null)
      {
        if (exData.IsPrimaryVisibility.HasValue)
          proxy.IsPrimaryVisibility = exData.IsPrimaryVisibility.Value;

        if (exData.Priority.HasValue)
          proxy.Priority = exData.Priority.Value;
      }

      if (data.items != null)
      {
        UpdateItems(proxy, data, exData);
      }

      if (isNew)
      {
        if (data.isVisible == true)
          proxy.IsVisible = true;
      }
    }

    private bool IsItemInCurrentStepMenu(SiCStepMenuItemProxy<SiEMenuItemFunction> itemProxy)
    {
      return GetCurrentStepMenu()?.Items.Contains(itemProxy) ?? false;
    }


    private void UpdateItems(SiCStepMenuModel proxy, SiSMessageGUIMenuData data, SiCStepMenuExtendedData exData)
    {
      // An extended data command factory overrides the default one for all items of this message.
      var create = exData != null && exData.CreateCommand != null ? exData.CreateCommand : _defaultCreateCommand;
      var eProduct = SiCApplicationInformationManager.Instance.ProductInfo.eProduct;

      foreach (var item in data.items)
      {
        // Default items and items the configuration excludes are skipped, so they never reach the
        // registration steps below.
        if (item.eMsgAction == SiEMessageAction.eMA_Default ||
            SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.AbortItemProxyUpdate(
                item.eMenuItemFunction))
          continue;

        var itemProxy = proxy.GetItem(item.eMenuItemFunction);

        switch (item.eMsgAction)
        {
          case SiEMessageAction.eMA_Remove:
            // The history item is never removed by a message; a Remove for it only logs a warning.
            if (itemProxy != null && itemProxy.MenuItemFunction != SiEMenuItemFunction.eMIF_History)
            {
              SiCContextBarManager.Instance.UnregisterOption(itemProxy.MenuItemFunction, itemProxy.SelectedCommand);
              UnregisterConditionalContextOptions(itemProxy);
              proxy.Items.Remove(itemProxy);
            }
            else
            {
              if (SiCLogger.IsDevelopmentLoggingEnabled)
                SiCDebugHelper.WarningWithSource(this, "Item {0} in StepMenu '{1}' not found for Remove", item.eMenuItemFunction, proxy.GuiElementKey);
            }
            break;
          case SiEMessageAction.eMA_Set:
            // Set replaces an existing item with a new proxy and new commands; the old proxy's
            // context options are unregistered first. The history item is not removed, so a Set
            // for it adds a second proxy beside the old one.
            if (itemProxy != null && itemProxy.MenuItemFunction != SiEMenuItemFunction.eMIF_History)
            {
              SiCContextBarManager.Instance.UnregisterOption(itemProxy.MenuItemFunction, itemProxy.SelectedCommand);
              UnregisterConditionalContextOptions(itemProxy);
              proxy.Items.Remove(itemProxy);
            }
            itemProxy = new SiCStepMenuItemProxy<SiEMenuItemFunction>(item.eMenuItemFunction, item.eMenuItemLabel,
                SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.StatebarOnCreate);
            itemProxy.SelectedCommand = create(itemProxy, SiEMenuItemCommand.Selected);
            itemProxy.OkCommand = create(itemProxy, SiEMenuItemCommand.Ok);
            itemProxy.CancelCommand = create(itemProxy, SiEMenuItemCommand.Cancel);
            MergeItem(itemProxy, item);
            proxy.Items.Add(itemProxy);
            break;
          case SiEMessageAction.eMA_Update:
            if (itemProxy != null)
            {
              MergeItem(itemProxy, item);

              // When the confirm buttons are hidden by an update, their Ok and Cancel options are
              // withdrawn from the context bar; shortcuts stay as they were.
              if (!itemProxy.IsConfirmVisible)
                UnregisterConditionalContextOptions(itemProxy);
            }
            else
            {
              if (SiCLogger.IsDevelopmentLoggingEnabled)
                SiCDebugHelper.ErrorWithSource(this, "Item {0} in StepMenu '{1}' not found for Update", item.eMenuItemFunction, proxy.GuiElementKey);
            }
            break;
        }

        // Registration only happens for visible items touched by Set or Update; hidden or disabled
        // items add no shortcut or context option.
        if (itemProxy != null && itemProxy.IsVisible)
        {
          if (item.eMsgAction == SiEMessageAction.eMA_Set || item.eMsgAction == SiEMessageAction.eMA_Update)
          {
            if (itemProxy.SelectedCommand != null && itemProxy.IsEnabled)
            {
              SiCShortcutManager.Instance.RegisterShortcut(item.eMenuItemFunction, itemProxy.SelectedCommand);
              if (SiCContextBarManager.IsContextBarFunction(itemProxy.MenuItemFunction))
              {
                bool tmpRegister = true;
                // Back is put on the context bar only when it belongs to the menu currently shown,
                // so a background menu cannot take over that option.
                if (itemProxy.MenuItemFunction == SiEMenuItemFunction.eMIF_Back)
                {
                  tmpRegister = IsItemInCurrentStepMenu(itemProxy);
                }
                if (tmpRegister)
                {
                  SiCContextBarManager.Instance.RegisterOption(itemProxy.MenuItemFunction, itemProxy.SelectedCommand);
                }
              }
            }

            var isCombinedOptions = SplitCombinedOptions(itemProxy.MenuItemFunction, out var positive, out var negative);

            // Combined functions always register their confirm commands, even when the confirm
            // area is not visible, and map Ok and Cancel to their own positive and negative
            // functions.
            if (itemProxy.IsConfirmVisible | isCombinedOptions)
            {
              if (itemProxy.OkCommand != null && itemProxy.IsConfirmOkEnabled)
              {
                SiCShortcutManager.Instance.RegisterShortcut(SiEMenuItemFunction.eMIF_Ok, itemProxy.OkCommand);
                SiCContextBarManager.Instance.RegisterOption(isCombinedOptions ? positive : SiEMenuItemFunction.eMIF_Ok,
                    itemProxy.OkCommand);
              }

              if (itemProxy.CancelCommand != null && itemProxy.IsConfirmCancelEnabled)
              {
                SiCShortcutManager.Instance.RegisterShortcut(SiEMenuItemFunction.eMIF_Cancel, itemProxy.CancelCommand);
                SiCContextBarManager.Instance.RegisterOption(
                    isCombinedOptions ? negative : SiEMenuItemFunction.eMIF_Cancel, itemProxy.CancelCommand);
              }
            }
          }
        }

        if (itemProxy != null && SiCThemeSettings.CurrentControlStyle == EControlStyle.Desktop)
        {
          if (item.eMsgAction == SiEMessageAction.eMA_Set || item.eMsgAction == SiEMessageAction.eMA_Update)
          {
            // hack for desktop: do not show _SET_ACQ_AREA_CALC_PROGRESS_ in the field step menu, but the flyout, because it is also used for wrong calculation in chairside
            if (SiCAcqAreaCalculationFlyoutManager.Instance.ShowFlyout)
            {
              if (itemProxy.MenuItemFunction == SiEMenuItemFunction.eMIF_OrderAcqAreaCalculation)
              {
                // update flyout
                if (item.sExtraData !=  null && !SiSStringTemplates.IsIgnore(itemProxy.ExtraData))
                {
                  SiCAcqAreaCalculationFlyoutManager.Instance.FlyoutText = itemProxy.ExtraData;
                }
                if (!double.IsNaN(itemProxy.NumData))
                {
                  SiCAcqAreaCalculationFlyoutManager.Instance.FlyoutProgress = itemProxy.NumData;
                } 
              }
              // hide busy indicator everytime
              itemProxy.IsVisible = false;
            } 
          }
        }
      }
      // Narrow state is only ever switched on here; menus that drop to ten or fewer visible items
      // keep their narrow items.
      UpdateIsNarrowState(proxy);

      if (SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.ShowConfigCloseTextLabelWhenNoOtherStepIsVisible)
      {
        var closeConfigItem = proxy.GetItem(SiEMenuItemFunction.eMIF_ConfigureClose);

        if (closeConfigItem != null)
        {
          // ConfigBack items are left out of the count, so with only the close item visible its
          // text shows; with two or more others it collapses. The early return is the last step
          // anyway.
          IEnumerable<SiCStepMenuItemProxy<SiEMenuItemFunction>> items = proxy.Items.Where(item => item.IsVisible && !(item.MenuItemFunction.ToString().StartsWith("eMIF_ConfigBack")));
          if (items.Count() <= 1)
          {
            closeConfigItem.IsTextCollapsed = false;
            return;
          }

          closeConfigItem.IsTextCollapsed = true;
        }
      }
    }

    private void UpdateIsNarrowState(SiCStepMenuModel proxy)
    {
      if (SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.AllowNarrowStates)
      {
        IEnumerable<SiCStepMenuItemProxy<SiEMenuItemFunction>> visibleItems = proxy.Items.Where(item => item.IsVisible);
        // More than ten visible items makes every item narrow, hidden ones included. The null
        // check comes after proxy was already used.
        if (proxy != null && visibleItems.Count() > 10)
        {
          foreach (var item in proxy.Items)
          {
            item.IsNarrow = true;
          }
        }
      }
    }

    /// <summary>
    /// Get positiv/negativ MIFs from the CombinedFunction and return true if it is a combiend function at all.
    /// </summary>
    /// <param name="menuFunction">menu function</param>
    /// <param name="positive">positive function</param>
    /// <param name="negative">negative function</param>
    private bool SplitCombinedOptions(SiEMenuItemFunction menuFunction, out SiEMenuItemFunction positive, out SiEMenuItemFunction negative)
    {
      if (menuFunction == SiEMenuItemFunction.eMIF_YesNo)
      {
        positive = SiEMenuItemFunction.eMIF_Ok;
        negative = SiEMenuItemFunction.eMIF_Cancel;
        return true;
      }

      if (menuFunction == SiEMenuItemFunction.eMIF_OkCancel)
      {
        positive = SiEMenuItemFunction.eMIF_Next;
        negative = SiEMenuItemFunction.eMIF_Exit;
        return true;
      }

      if (menuFunction == SiEMenuItemFunction.eMIF_DentalRag_BuildUse)
      {
        positive = SiEMenuItemFunction.eMIF_DentalRag_BuildUse_WithExocad;
        negative = SiEMenuItemFunction.eMIF_Back;
        return true;
      }

      if (menuFunction == SiEMenuItemFunction.eMIF_DentalRag_NotUsable)
      {
        positive = SiEMenuItemFunction.eMIF_DentalRag_NotUsable_WithExocad;
        negative = SiEMenuItemFunction.eMIF_Back;
        return true;
      }

      if (menuFunction == SiEMenuItemFunction.eMIF_DentalRag_BuildUse_Failed)
      {
        positive = SiEMenuItemFunction.eMIF_DentalRag_BuildUse_Failed_WithExocad;
        negative = SiEMenuItemFunction.eMIF_Back;
        return true;
      }

      if (menuFunction == SiEMenuItemFunction.eMIF_ConfigureCadCamGui)
      {
        positive = SiEMenuItemFunction.eMIF_DentalRag_BuildUse_WithExocad;
        negative = SiEMenuItemFunction.eMIF_Cancel;
        return true;
      }

      positive = SiEMenuItemFunction.eMIF_Invalid;
      negative = SiEMenuItemFunction.eMIF_Invalid;
      return false;
    }

    /// <summary>
    /// Unregisters with the same function choice as registration in UpdateItems, so combined items
    /// free their positive and negative options instead of Ok and Cancel.
    /// </summary>
    private void UnregisterConditionalContextOptions(SiCStepMenuItemProxy<SiEMenuItemFunction> itemProxy)
    {
      // Get positiv/negativ MIFs from the CombinedFunction to unregister them properly
      var isCombinedOptions = SplitCombinedOptions(itemProxy.MenuItemFunction, out var positive, out var negative);

      // Unregister the positive (OK) and negative (Cancle) SelectOption
      SiCContextBarManager.Instance.UnregisterOption(isCombinedOptions ? positive : SiEMenuItemFunction.eMIF_Ok, itemProxy.OkCommand);
      SiCContextBarManager.Instance.UnregisterOption(isCombinedOptions ? negative : SiEMenuItemFunction.eMIF_Cancel, itemProxy.CancelCommand);
    }

    /// <summary>
    /// True only in acquisition on the two listed products while live mode with the object list is
    /// shown.
    /// </summary>
    private bool UseAcquireObjectListFieldPositionOffset()
    {
      var isAcquireObjectListField =
          SiCWFLevel1States.Instance.ActiveSubsystem == ESubsystemMap.eSSM_Acquisition &&
          (SiCApplicationInformationManager.Instance.Product == EProduct.PROD_SIDEXIS_XG ||
              SiCApplicationInformationManager.Instance.Product == EProduct.PROD_SIDEXIS_4) &&
          SiCScanLiveViewManager.Instance.ShowLiveModeAndObjectList;

      return isAcquireObjectListField;
    }

    public void UpdateStepMenuItemsMargins()
    {
      foreach (SiCStepMenuModel item in StepMenus)
      {
        var isAcquireObjectListField = UseAcquireObjectListFieldPositionOffset();

        if (isAcquireObjectListField)
        {
          item.PositionOffset = SiCDockbarManager.Instance.IsDockbarVisible
              ? SiCStepMenuModel.AcquireObjectListFieldPositionOffset
              : SiCStepMenuModel.AcquireObjectListFieldPositionOffsetNoDockBar;
        }
        else
        {
          if (item.PositionOffsetType == SiEPositionOffsetType.Bottom)
          {
            item.PositionOffset = SiCDockbarManager.Instance.IsDockbarVisible
                ? SiCStepMenuModel.AcquireFieldPositionOffset
                : SiCStepMenuModel.AcquireFieldPositionOffsetNoDockBar;
          }
          else
          {
            item.PositionOffset = SiCDockbarManager.Instance.IsDockbarVisible
                ? SiCStepMenuModel.DefaultPositionOffset
                : SiCStepMenuModel.ReducedPositionOffset;
          }
        }
      }
    }

    /// <summary>
    /// True only for Back while the current menu shows a visible history bar item; every other
    /// function yields false.
    /// </summary>
    public bool StepMenuItemNeeded(SiEMenuItemFunction item)
    {
      SiCStepMenuModel proxy = GetCurrentStepMenu();
      if (proxy != null)
      {
        if (proxy.Items.FirstOrDefault(itemProxy => itemProxy.IsVisible && itemProxy.MenuItemFunction == SiEMenuItemFunction.eMIF_HistoryBar) != null)
        {
          if (item == SiEMenuItemFunction.eMIF_Back)
            return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Nullable message fields overwrite the proxy only when set, so an Update carries just the
    /// changed values. The transient flags below are reset on every merge.
    /// </summary>
    internal void MergeItem(SiCStepMenuItemProxy<SiEMenuItemFunction> proxy, SiSMenuItem item)
    {
      if (!string.IsNullOrEmpty(item.m_sGroupID) && !SiSStringTemplates.IsIgnore(item.m_sGroupID))
        proxy.Group = item.m_sGroupID;

      if (item.isEnabled.HasValue)
        proxy.IsEnabled = item.isEnabled.Value;

      if (item.isVisible.HasValue)
        proxy.IsVisible = item.isVisible.Value;

      if (item.isOptional.HasValue)
        proxy.IsOptional = item.isOptional.Value;

      if (item.isConfirmVisible.HasValue)
        proxy.IsConfirmVisible = item.isConfirmVisible.Value;

      // Confirm type is recomputed whenever confirm is visible, so the listed camera setting
      // functions always show a value list and all others a confirm option.
      if (proxy.IsConfirmVisible)
      {
        if (item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigureCadCamGui_CameraSettings_xRay_OnXCam3D_RawColor_Alpha
          || item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigureCadCamGui_CameraSettings_xRay_OnXCam3D_RawColor_Beta
          || item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigureCadCamGui_CameraSettings_xRay_OnXCam3D_RawColor_Gamma
          || item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigureCadCamGui_CameraSettings_xRay_OnXCam3D_RawColor_Brightness
          || item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigureCadCamGui_CameraSettings_xRay_OnXCam3D_RawColor_Contrast
          || item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigureCadCamGui_CameraSettings_xRay_OnXCam3D_FluoColor_Tr1
          || item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigureCadCamGui_CameraSettings_xRay_OnXCam3D_FluoColor_Tr2
          || item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigureCadCamGui_CameraSettings_xRay_OnXCam3D_FluoColor_Tr3
          || item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigureCadCamGui_CameraSettings_xRay_OnXCam3D_FluoColor_Tr4
          || item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigureCadCamGui_CameraSettings_xRay_OnXCam3D_FluoColor_Tr5
          || item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigureCadCamGui_CameraSettings_xRay_OnXCam3D_FluoColor_Enhance
          || item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigureCadCamGui_CameraSettings_xRay_OnXCam3D_FluoColor_Contrast
          || item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigureCadCamGui_CameraSettings_xRay_OnXCam3D_Offset_NIR
          || item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigureCadCamGui_CameraSettings_xRay_OnXCam3D_Offset_VFL
          || item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigureCadCamGui_CameraSettings_xRay_OnIntraOral_AutoExposureThreshold
          || item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigureCadCamGui_CameraSettings_xRay_OnIntraOral_MinAEIntegralTime_VFL_Raw
          || item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigureCadCamGui_CameraSettings_xRay_OnIntraOral_MaxAEIntegralTime_Raw
          || item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigureCadCamGui_CameraSettings_xRay_OnIntraOral_AutoIntegralTimeThreshold_Raw)
        {
          proxy.ConfirmType = SiEConfirmType.ValueList;
        }
        else
        {
          proxy.ConfirmType = SiEConfirmType.ConfirmOption;
        }
      }

      if (item.isConfirmOkEnabled.HasValue)
        proxy.IsConfirmOkEnabled = item.isConfirmOkEnabled.Value;

      if (item.isConfirmCancelEnabled.HasValue)
        proxy.IsConfirmCancelEnabled = item.isConfirmCancelEnabled.Value;

      var eProduct = SiCApplicationInformationManager.Instance.ProductInfo.eProduct;
      if (item.eMenuItemFunction != SiEMenuItemFunction.eMIF_ConfigureClose)
      {
        // With this setting text shows only on the selected item of collapsible menus; the
        // message's own isTextCollapsed is then ignored. The close item keeps its text state
        // either way.
        if (SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.ShowTextOnlyOnActiveStepWhenOptionalsAreExpanded)
        {
          if (item.canOptionalsCollapse == true)
          {
            if (item.isSelected == true)
            {
              proxy.IsTextCollapsed = false;
            }
            else
            {
              proxy.IsTextCollapsed = true;
            }
          }
          else
          {
            proxy.IsTextCollapsed = false;
          }
        }
        else
        {
          if (item.isTextCollapsed.HasValue)
            proxy.IsTextCollapsed = item.isTextCollapsed.Value;
        }
      }
      if (item.isSelected.HasValue)
        proxy.IsSelected = item.isSelected.Value;

      if (proxy.IsSelectionRequested)
        proxy.IsSelectionRequested = false;

      if (proxy.IsConfirmedOK)
        proxy.IsConfirmedOK = false;

      if (proxy.IsConfirmedCancel)
        proxy.IsConfirmedCancel = false;

      if (proxy.IsSelectionSuppressed)
        proxy.IsSelectionSuppressed = false;

      if (item.isDone.HasValue)
        proxy.IsDone = item.isDone.Value;

      // A negative dData leaves the state bar untouched; 42.6 is stored as 43.
      if (item.dData >= 0)
        proxy.StatebarComplete = (int)Math.Round(item.dData);

      if (item.sData != null && !SiSStringTemplates.IsIgnore(item.sData))
        proxy.Data = item.sData;

      if (item.sExtraData != null && !SiSStringTemplates.IsIgnore(item.sExtraData))
        proxy.ExtraData = item.sExtraData;

      // dData also feeds NumData unless it is NaN, so a negative value still reaches NumData
      // though not the state bar.
      if (!double.IsNaN(item.dData))
        proxy.NumData = item.dData;

      if (item.m_tsIsControlledFeatureHintEnabled.HasValue)
        proxy.IsControlledFeatureHintEnabled = item.m_tsIsControlledFeatureHintEnabled.Value;

      if (item.m_tsHasExternalInfos.HasValue)
      {
        proxy.HasExternalInfos = item.m_tsHasExternalInfos.Value;

        // Items with external infos drive the shared progress panel: key, description, progress
        // and icon come from this item, the last merged one wins.
        if (proxy.HasExternalInfos)
        {
          var positionKey = (proxy.Parent as SiCStepMenuModel)?.ItemKey as SiCStepMenuPositionKey;
          var tmpMenuKey = positionKey?.Key;
          if (tmpMenuKey is SiCMenuKey)
            ProgressData.MenuKey = (SiCMenuKey)tmpMenuKey;

          if (proxy.Data != null && proxy.Data.ToString() != ProgressData.Description)
            ProgressData.Description = proxy.Data.ToString();

          if (Math.Abs(proxy.NumData - ProgressData.Progress) > double.Epsilon)
            ProgressData.Progress = proxy.NumData;

          if (proxy.ExData != null)
          {
            // With no Icon entry the default pair has a null value, which fails the type test, so
            // the icon stays unchanged.
            var icon = proxy.ExData.FirstOrDefault(i => i.Key == "Icon");

            object o = icon.Value;
            if (o is SiEDeviceType)
              ProgressData.IconKey = o.ToString();
          }

          if (item.eMsgAction == SiEMessageAction.eMA_Set || item.eMsgAction == SiEMessageAction.eMA_Update)
            ProgressData.Visibility = Visibility.Visible;
          else if (item.eMsgAction == SiEMessageAction.eMA_Remove)
            ProgressData.Visibility = Visibility.Collapsed;
        }
        else if (ProgressData.Visibility == Visibility.Visible)
        {
          ProgressData.Visibility = Visibility.Collapsed;
        }
      }

      // Any other state bar visibility leaves the current value as it is.
      switch (item.eStatebarVisibility)
      {
        case SiEMenuItemStatebarVisibility.eMSV_Visible:
          proxy.IsStatebarVisible = !SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.ForceStatebarNotVisibile;
          break;
        case SiEMenuItemStatebarVisibility.eMSV_Invisible:
          proxy.IsStatebarVisible = false;
          break;
      }

      proxy.ShowDisabledToolTips = SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.ShowDisabledToolTips;
    }

    private static readonly Func<SiCStepMenuItemProxy<SiEMenuItemFunction>, SiEMenuItemCommand, ICommand>
        _defaultCreateCommand = GetDefaultCreateCommand;

    #region Singleton

    /// <summary>
    /// Created eagerly, so InitInstance only acts when the field has been set to null.
    /// </summary>
    static SiCStepMenuManager _instance = new SiCStepMenuManager();

    public static SiCStepMenuManager Instance
    {
      get { return _instance; }
    }
    
    public static void InitInstance()
    {
      if (_instance == null)
        _instance = new SiCStepMenuManager();
    }

    // dieser Code wird benötigt für  Lua-Unterstützung
    [SiCLuaFunction("SetLoggingOptions",
        "usage: SetLoggingOptions(\"None|Message|Items\", \"FilterKey\") : Setzt Optionen für das Logging der Message-Daten")]
    public static void LuaSetLoggingOptions(object sender, SiCAPILuaEventArgs args)
    {
      Instance.LuaSetLoggingOptionsInternal(sender, args);
    }

    // dieser Code wird benötigt für  Lua-Unterstützung
    [SiCLuaFunction("CloseAll", "usage: CloseAll() : Schliesst/löscht alle StepMenüs")]
    public static void LuaCloseAll(object sender, SiCAPILuaEventArgs args)
    {
      // Clears the menus without ClearItems, so their shortcuts and context-bar options stay
      // registered.
      Instance.StepMenus.Clear();
    }

    // dieser Code wird benötigt für  Lua-Unterstützung
    [SiCLuaFunction("VisibleAll", "usage: VisibleAll({true|false}) : Schalte alle StepMenüs sichtbar / unsichtbar")]
    public static void LuaCollapsedAll(object sender, SiCAPILuaEventArgs args)
    {
      if (args.Parameters.Count != 1)
        throw new SiCLuaException("Wrong Count of Parameters");

      object param = args.Parameters[0];
      bool visible;

      // Only a boolean is accepted; Lua numbers or strings raise a script error.
      if (param is Boolean)
        visible = (bool) param;
      else
        throw new SiCLuaException("Wrong Type of Parameter");

      foreach (SiCStepMenuModel proxy in Instance.StepMenus)
        proxy.IsVisible = visible;
    }

    // dieser Code wird benötigt für  Lua-Unterstützung
    [SiCLuaFunction("PrintModel",
        "usage: PrintModel([Property1 [, Property2, ...]]) : Gibt alle vorhandenen StepMenu-Models (-Proxies) aus")]
    public static void LuaPrintModel(object sender, SiCAPILuaEventArgs args)
    {
      // The property names are checked and collected but not passed on; the output always lists
      // every member.
      string[] porps = null;
      int cparam = args.Parameters.Count;

      if (args.Parameters.Count > 0)
      {
        porps = new string[cparam];
        for (int i = 0; i < cparam; i++)
          if (args.Parameters[i] is string)
            porps[i] = (string) args.Parameters[i];
          else
            throw new SiCLuaException(String.Format("Parameter {0} is not a string", i));
      }

      int index = 0;
      StringBuilder sb = new StringBuilder();

      foreach (SiCStepMenuModel proxy in Instance.StepMenus)
      {
        string memberString = proxy.MemberToString(false);
        sb.AppendLine($"[{index++}] {proxy.GuiElementKey}:");
        sb.Append($" - {memberString}");
      }

      args.Results.Add(sb.ToString());
    }

    #endregion

    protected override SiCMenuKey ParseKey(string keyStr)
    {
      return (SiCMenuKey) SiCGuiElementKeyConverter.FromString(keyStr, typeof (SiCMenuKey), null);
    }

    protected override bool MatchKey(SiCMenuKey logFilterKey, SiCMenuKey key)
    {
      return logFilterKey.Match(key);
    }

    protected override SiCMenuKey GetKeyOf(SiSMessageGUIMenuData data)
    {
      return data.menuKey;
    }
  }
}
