/*
 * Applies incoming menu messages to step menu models and keeps keyboard shortcuts and context bar
 * options matched to each menu item's commands. UpdateItems walks the items of a message and
 * deletes, replaces or merges item proxies. For visible items it then registers shortcuts and
 * context options, and it unregisters them when an item is removed or replaced.
 * SplitCombinedOptions maps a combined function to its positive and negative functions, and both
 * registration and UnregisterConditionalContextOptions use that mapping so the options they add
 * and remove line up. The wait indicator item is taken out of a message and applied to the main
 * window instead of a step menu. Static Lua functions reach the singleton Instance to set logging
 * options, clear all step menus or print the models.
 */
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
using SiCommonGUI.Managers;
using FenraNo;
using FenraNo.ContextFx;
using FenraNo.Diagnostics;
using FenraNo.Position;
using FenraNo.StepMenu;
using SiCommonGUI.Commands.WorkflowMessage.Level1;

namespace SiCommonGUI.Controls.StepMenu
{
  public partial class SiCStepMenuManager :
      SiCControlManagerBase<SiCMenuKey, SiSMessageGUIMenuData, SiSMessageWFAMenuSelectedData>
  {
    /// <summary>
    /// Returns the first model in _stepMenus whose key matches under the filter, so collection
    /// order decides when several match. Returns null when the collection is unset or nothing
    /// matches, and throws only for a null key.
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

    /// <summary>
    /// The data is passed by ref and the wait indicator item is removed from its items list once
    /// applied, so later handling of the message does not treat it as a step menu item. If the main
    /// window is not a SiCCommonMainWindow, the message is left unchanged.
    /// </summary>
    private void MoveWaitIndicatorToMainWindow(ref SiSMessageGUIMenuData data)
    {
      // ContainsItem yields an index, so a negative result means the message has no wait indicator
      // item.
      if (data.ContainsItem(SiEMenuItemFunction.eMIF_WaitIndicator) >= 0)
      {
        SiCCommonMainWindow siwin = Application.Current.MainWindow as SiCCommonMainWindow;
        SiSMenuItem menuItem = data.GetMenuItem(SiEMenuItemFunction.eMIF_WaitIndicator);

        if (siwin != null && menuItem != null)
        {
          switch (menuItem.eMsgAction)
          {
            case SiEMessageAction.Create:
            case SiEMessageAction.Update:
              // A missing isVisible counts as hidden, so Create or Update without a visibility value
              // turns the indicator off.
              siwin.HasWorkIndicator = menuItem.isVisible.HasValue && menuItem.isVisible.Value;
              break;
            // Any action other than Create, Update or Delete leaves the window's indicator as it
            // is, but the item is still removed below.
            case SiEMessageAction.Delete:
              siwin.HasWorkIndicator = false;
              break;
          }

          data.items.Remove(menuItem);
        }
      }
    }


    /// <summary>
    /// Applies each message item to the given step menu model. A CreateCommand in exData replaces
    /// the default factory for the three commands of newly created items. Items with the default
    /// action, or whose function the configuration marks as skipped, are passed over. After the
    /// loop the narrow state and the close item's label are recomputed from the whole item list.
    /// </summary>
    private void UpdateItems(SiCStepMenuModel proxy, SiSMessageGUIMenuData data, SiCStepMenuExtendedData exData)
    {
      var create = exData != null && exData.CreateCommand != null ? exData.CreateCommand : _defaultCreateCommand;
      var eProduct = SiCApplicationInformationManager.Instance.ProductInfo.eProduct;

      foreach (var item in data.items)
      {
        if (item.eMsgAction == SiEMessageAction.eMA_Default ||
            SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.AbortItemProxyUpdate(
                item.eMenuItemFunction))
          continue;

        // Null when the model has no item for this function; the Delete and Update branches then
        // only log, while Create simply adds.
        var itemProxy = proxy.GetItem(item.eMenuItemFunction);

        switch (item.eMsgAction)
        {
          case SiEMessageAction.Delete:
            // The history item is never removed by a message; a Delete for it only logs a warning.
            if (itemProxy != null && itemProxy.MenuItemFunction != SiEMenuItemFunction.eMIF_History)
            {
              // Undoes the registration done further down: the context option under the item's own
              // function, the Ok and Cancel context options, and the shortcut for each command
              // that is not null.
              SiCContextBarManager.Instance.UnregisterOption(itemProxy.MenuItemFunction, itemProxy.SelectedCommand);
              UnregisterConditionalContextOptions(itemProxy);
              if (itemProxy.SelectedCommand != null)
                SiCShortcutManager.Instance.UnregisterShortcut(itemProxy.MenuItemFunction, itemProxy.SelectedCommand);
              if (itemProxy.OkCommand != null)
                SiCShortcutManager.Instance.UnregisterShortcut(SiEMenuItemFunction.eMIF_ConfirmationOk, itemProxy.OkCommand);
              if (itemProxy.CancelCommand != null)
                SiCShortcutManager.Instance.UnregisterShortcut(SiEMenuItemFunction.eMIF_ConfirmationCancel, itemProxy.CancelCommand);
              proxy.Items.Remove(itemProxy);
            }
            else
            {
              if (SiCLogger.IsDevelopmentLoggingEnabled)
                SiCDebugHelper.WarningWithSource(this, "Item {0} in StepMenu '{1}' not found for Delete", item.eMenuItemFunction, proxy.GuiElementKey);
            }
            break;
          case SiEMessageAction.Create:
            // Create replaces an existing item with a new proxy and new commands; the old proxy's
            // context options and shortcuts are unregistered first. The history item is not removed, so a Create
            // for it adds a second proxy beside the old one.
            if (itemProxy != null && itemProxy.MenuItemFunction != SiEMenuItemFunction.eMIF_History)
            {
              SiCContextBarManager.Instance.UnregisterOption(itemProxy.MenuItemFunction, itemProxy.SelectedCommand);
              UnregisterConditionalContextOptions(itemProxy);
              if (itemProxy.SelectedCommand != null)
                SiCShortcutManager.Instance.UnregisterShortcut(itemProxy.MenuItemFunction, itemProxy.SelectedCommand);
              if (itemProxy.OkCommand != null)
                SiCShortcutManager.Instance.UnregisterShortcut(SiEMenuItemFunction.eMIF_ConfirmationOk, itemProxy.OkCommand);
              if (itemProxy.CancelCommand != null)
                SiCShortcutManager.Instance.UnregisterShortcut(SiEMenuItemFunction.eMIF_ConfirmationCancel, itemProxy.CancelCommand);
              proxy.Items.Remove(itemProxy);
            }
            // The new proxy takes its state bar setting from configuration and gets a command of
            // each kind from the factory. The message values are merged in before the proxy is
            // added to the model.
            itemProxy = new SiCStepMenuItemProxy<SiEMenuItemFunction>(item.eMenuItemFunction, item.eMenuItemLabel,
                SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.StatebarOnCreate);
            itemProxy.SelectedCommand = create(itemProxy, SiEMenuItemCommand.Selected);
            itemProxy.OkCommand = create(itemProxy, SiEMenuItemCommand.Ok);
            itemProxy.CancelCommand = create(itemProxy, SiEMenuItemCommand.Cancel);
            MergeItem(itemProxy, item);
            proxy.Items.Add(itemProxy);
            break;
          case SiEMessageAction.Update:
            // Update needs an existing item. After merging, a confirmation part that is no longer
            // visible has its Ok and Cancel context options removed.
            if (itemProxy != null)
            {
              MergeItem(itemProxy, item);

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

        // Registration only happens for visible items touched by Create or Update; hidden or disabled
        // items add no shortcut or context option.
        if (itemProxy != null && itemProxy.IsVisible)
        {
          if (item.eMsgAction == SiEMessageAction.Create || item.eMsgAction == SiEMessageAction.Update)
          {
            // The selected command gets a shortcut only when the item is enabled. Back is offered
            // in the context bar only when IsItemInCurrentStepMenu confirms the item belongs to
            // the current step menu.
            if (itemProxy.SelectedCommand != null && itemProxy.IsEnabled)
            {
              SiCShortcutManager.Instance.RegisterShortcut(item.eMenuItemFunction, itemProxy.SelectedCommand);
              if (SiCContextBarManager.IsContextBarFunction(itemProxy.MenuItemFunction))
              {
                bool tmpRegister = true;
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

            // Combined functions register Ok and Cancel even when the confirmation part is hidden,
            // under their paired functions. For example, eMIF_YesNo puts OkCommand under eMIF_Ok
            // and CancelCommand under eMIF_Cancel. Other items use GetDefaultConfirmationItemType
            // and eMIF_ConfirmationCancel.
            var isCombinedOptions = SplitCombinedOptions(itemProxy.MenuItemFunction, out var positive, out var negative);

            if (itemProxy.IsConfirmVisible | isCombinedOptions)
            {
              if (itemProxy.OkCommand != null && itemProxy.IsConfirmOkEnabled)
              {
                SiCShortcutManager.Instance.RegisterShortcut(SiEMenuItemFunction.eMIF_ConfirmationOk, itemProxy.OkCommand);
                SiCContextBarManager.Instance.RegisterOption(isCombinedOptions ? positive : GetDefaultConfirmationItemType(itemProxy.MenuItemFunction),
                    itemProxy.OkCommand);
              }

              if (itemProxy.CancelCommand != null && itemProxy.IsConfirmCancelEnabled)
              {
                SiCShortcutManager.Instance.RegisterShortcut(SiEMenuItemFunction.eMIF_ConfirmationCancel, itemProxy.CancelCommand);
                SiCContextBarManager.Instance.RegisterOption(
                    isCombinedOptions ? negative : SiEMenuItemFunction.eMIF_ConfirmationCancel, itemProxy.CancelCommand);
              }
            }
          }
        }

        if (itemProxy != null && SiCThemeSettings.CurrentControlStyle == EControlStyle.Desktop)
        {
          if (item.eMsgAction == SiEMessageAction.Create || item.eMsgAction == SiEMessageAction.Update)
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
      // Runs once after all message items are applied, so it sees the final set of visible items.
      UpdateIsNarrowState(proxy);

      // The close item's text is shown only when at most one visible item remains besides those
      // whose function name starts with eMIF_ConfigBack. For example, a visible close item plus
      // two ConfigBack items counts as 1, so the text is shown. A second visible ordinary item
      // makes the count 2 and collapses it.
      if (SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.ShowConfigCloseTextLabelWhenNoOtherStepIsVisible)
      {
        var closeConfigItem = proxy.GetItem(SiEMenuItemFunction.eMIF_ConfigureClose);

        if (closeConfigItem != null)
        {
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

    /// <summary>
    /// When narrow states are allowed and more than 10 items are visible, every item becomes
    /// narrow, visible or not. For example, 11 visible items make all items narrow, while 10 leave
    /// them unchanged. This method never sets IsNarrow back to false.
    /// </summary>
    private void UpdateIsNarrowState(SiCStepMenuModel proxy)
    {
      if (SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.AllowNarrowStates)
      {
        IEnumerable<SiCStepMenuItemProxy<SiEMenuItemFunction>> visibleItems = proxy.Items.Where(item => item.IsVisible);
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
        positive = SiEMenuItemFunction.eMIF_Ok;
        negative = SiEMenuItemFunction.eMIF_Cancel;
        return true;
      }

      // Any other function counts as not combined. Both outputs are eMIF_Invalid, and callers fall
      // back to the default confirmation functions.
      positive = SiEMenuItemFunction.eMIF_Invalid;
      negative = SiEMenuItemFunction.eMIF_Invalid;
      return false;
    }

    /// <summary>
    /// Picks the same functions that UpdateItems used when registering, so the pairs match. It
    /// unregisters with the item's current OkCommand and CancelCommand, so it has to run while the
    /// proxy still holds the commands it registered.
    /// </summary>
    private void UnregisterConditionalContextOptions(SiCStepMenuItemProxy<SiEMenuItemFunction> itemProxy)
    {
      // Get positiv/negativ MIFs from the CombinedFunction to unregister them properly
      var isCombinedOptions = SplitCombinedOptions(itemProxy.MenuItemFunction, out var positive, out var negative);

      // Unregister the positive (OK) and negative (Cancle) SelectOption
      SiCContextBarManager.Instance.UnregisterOption(isCombinedOptions ? positive : GetDefaultConfirmationItemType(itemProxy.MenuItemFunction), itemProxy.OkCommand);
      SiCContextBarManager.Instance.UnregisterOption(isCombinedOptions ? negative : SiEMenuItemFunction.eMIF_ConfirmationCancel, itemProxy.CancelCommand);
    }

    /// <summary>
    /// True only when asked about eMIF_Back while the current step menu has a visible history bar
    /// item. Every other function returns false, as does the case with no current step menu.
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

    #region Singleton

    // dieser Code wird benötigt für  Lua-Unterstützung
    [SiCLuaFunction("SetLoggingOptions",
        "usage: SetLoggingOptions(\"None|Message|Items\", \"FilterKey\") : Setzt Optionen für das Logging der Message-Daten")]
    public static void LuaSetLoggingOptions(object sender, SiCAPILuaEventArgs args)
    {
      // The static Lua entry point forwards to the singleton instance, where the options are
      // parsed.
      Instance.LuaSetLoggingOptionsInternal(sender, args);
    }

    // dieser Code wird benötigt für  Lua-Unterstützung
    [SiCLuaFunction("CloseAll", "usage: CloseAll() : Schliesst/löscht alle StepMenüs")]
    public static void LuaCloseAll(object sender, SiCAPILuaEventArgs args)
    {
      // Clears the singleton's StepMenus collection directly.
      Instance.StepMenus.Clear();
    }

    // dieser Code wird benötigt für  Lua-Unterstützung
    [SiCLuaFunction("PrintModel",
        "usage: PrintModel([Property1 [, Property2, ...]]) : Gibt alle vorhandenen StepMenu-Models (-Proxies) aus")]
    public static void LuaPrintModel(object sender, SiCAPILuaEventArgs args)
    {
      string[] porps;
      // Each parameter must be a string; the first one that is not throws a SiCLuaException naming
      // its zero-based index.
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

      // Each model prints as a "[index] key:" line followed by " - " and its member string, with
      // the index counting from 0 in StepMenus order. The whole text goes back to Lua as a single
      // result string.
      foreach (SiCStepMenuModel proxy in Instance.StepMenus)
      {
        string memberString = proxy.MemberToString(false);
        sb.AppendLine($"[{index++}] {proxy.GuiElementKey}:");
        sb.Append($" - {memberString}");
      }

      args.Results.Add(sb.ToString());
    }

    #endregion
  }
}
