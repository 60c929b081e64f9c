/*
 * Keeps the GUI's list of step menus in step with incoming menu messages. ProcessMessage looks a
 * menu up by key and filter and then creates, rebuilds, clears, removes or merges it, and
 * re-registers shortcuts and context bar options for its visible items. Merge applies menu-level
 * flags and position offsets and hands the item list on, while MergeItem copies each field an item
 * message sets onto its proxy, including sub-steps and the shared ProgressData. After every
 * message the selected item function and the item visibility of GUI-created restoration adapter
 * menus are recomputed. A single instance registers the menu collection as the "StepMenus" context
 * group and listens for dock bar changes and level-2 step menu messages.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controller;
using SiCommonGUI.Managers;
using FenraNo;
using FenraNo.ContextFx;
using FenraNo.Diagnostics;
using FenraNo.Manager;
using FenraNo.StepMenu;


namespace SiCommonGUI.Controls.StepMenu
{
    /// <summary>
    /// Manage steps/menus.
    /// </summary>
    [SiCLuaAutoRegister("cadcam.gui.stepmenu")]
    public partial class SiCStepMenuManager : SiCControlManagerBase<SiCMenuKey, SiSMessageGUIMenuData, SiSMessageWFAMenuSelectedData>
    {
        /// <summary>
        /// Backing list of StepMenus. ProcessMessage adds menus to it on Create and removes them on
        /// Delete, and the constructor hands this same instance to the context group, so the group
        /// and the manager see one list.
        /// </summary>
        private readonly ObservableCollection<SiCStepMenuModel> _stepMenus = new ObservableCollection<SiCStepMenuModel>();
        /// <summary>
        /// Context group built over _stepMenus and registered under "StepMenus"; GetCurrentStepMenu
        /// reads the selected node back from the context manager by that name.
        /// </summary>
        private readonly SiCStepMenuContextGroup _contextGroup;

        /// <summary>
        /// ProgressData of the heating stepmenu
        /// </summary>
        public SiCStepMenuProgressData ProgressData { get; private set; }

        /// <summary>
        /// Cached delegate to GetDefaultCreateCommand; MergeItem uses it to build the Selected
        /// command of every sub-step it creates.
        /// </summary>
        private static readonly Func<SiCStepMenuItemProxy<SiEMenuItemFunction>, SiEMenuItemCommand, ICommand> _defaultCreateCommand = GetDefaultCreateCommand;

        /// <summary>
        /// Gets all menus.
        /// </summary>
        public ICollection<SiCStepMenuModel> StepMenus
        {
            // Hands out the live collection itself, so a caller that adds or removes menus changes
            // the managed list directly.
            get { return _stepMenus; }
        }

        /// <summary>
        /// Backing field of SelectedStepMenuItem; it is written through the private setter so that
        /// a change raises SelectedStepMenuItemChanged.
        /// </summary>
        private SiEMenuItemFunction _selectedStepMenuItem;

        /// <summary>
        /// Gets the selected step menu item function.
        /// </summary>
        public SiEMenuItemFunction SelectedStepMenuItem
        {
            get { return _selectedStepMenuItem; }
            private set
            {
                // Assigning the value already held raises nothing, so recomputing the selection
                // after every message notifies listeners only when the function really changes.
                if (_selectedStepMenuItem != value)
                {
                    _selectedStepMenuItem = value;
                    OnSelectedStepMenuItemChanged();
                }
            }
        }

        /// <summary>
        /// Fired on changes of <see cref="SelectedStepMenuItem"/>.
        /// </summary>
        public event EventHandler SelectedStepMenuItemChanged;

        protected virtual void OnSelectedStepMenuItemChanged()
        {
            // The delegate is copied to a local first, so a handler that unsubscribes between the
            // null check and the call cannot turn the invocation into a null call.
            EventHandler ev = SelectedStepMenuItemChanged;
            if (ev != null)
            {
                ev(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The camera calibration config item gets its own command type; every other function gets
        /// a message command. Both receive the item proxy and the command kind.
        /// </summary>
        public static ICommand GetDefaultCreateCommand(SiCStepMenuItemProxy<SiEMenuItemFunction> itemProxy, SiEMenuItemCommand eMenuItemCommand)
        {
            if (itemProxy.MenuItemFunction == SiEMenuItemFunction.eMIF_ConfigCameraCalibration)
            {
                return new SiCStepMenuConfigCameraCalibrationCommand(itemProxy, eMenuItemCommand);
            }

            return new SiCStepMenuMessageCommand(itemProxy, eMenuItemCommand);
        }

        /// <summary>
        /// Base-class hook for incoming messages. It calls ProcessMessage without extended data and
        /// with isCreatedFromGUI false, so menus made here count as workflow menus; the returned
        /// model is dropped.
        /// </summary>
        protected override void OnProcessMessage(SiSMessageGUIMenuData data)
        {
            ProcessMessage(data);
        }

        /// <summary>
        /// Processes a <see cref="SiSMessageGUIMenuData"/>.
        /// </summary>
        public SiCStepMenuModel ProcessMessage(SiSMessageGUIMenuData data, SiCStepMenuExtendedData exData = null, bool isCreatedFromGUI = false)
        {
            // Both the message and its key are required, because without a key the menu can
            // neither be found nor created.
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            SiCMenuKey key = data.menuKey;
            if (key == null)
            {
                throw new ArgumentNullException("menuKey");
            }

            // In touch style the wait indicator is moved before anything else is done; data is
            // passed by ref, so the call can change which message the rest of this method works
            // on.
            if (SiCThemeSettings.CurrentControlStyle == EControlStyle.EOTouch)
            {
                MoveWaitIndicatorToMainWindow(ref data);
            }

            // Looks up an existing menu for the key under the message's key filter; null leads to
            // the creation branch below.
            SiCStepMenuModel proxy = FindStepMenu(key, data.eMenuKeyFilter);
            if (proxy != null)
            {
                switch (data.eMsgAction)
                {
                    // Create on an existing menu first unregisters and drops all its items, so the
                    // result is a full rebuild. IsCreatedFromGUI is overwritten.
                    case SiEMessageAction.Create:
                        ClearItems(proxy);
                        proxy.IsCreatedFromGUI = isCreatedFromGUI;
                        // Merge must run before UpdateContextBarOptions, because registration
                        // reads the item proxies that Merge has just created or updated.
                        Merge(proxy, data, exData);
                        UpdateContextBarOptions(proxy, data);
                        break;

                    case SiEMessageAction.Delete:
                        // Items are unregistered and dropped even when the menu itself stays in
                        // the list.
                        ClearItems(proxy);
                        // A menu created from the GUI is removed only by a request that also comes
                        // from the GUI. A workflow Delete still clears its items and leaves the
                        // empty menu in the list.
                        if (isCreatedFromGUI || !proxy.IsCreatedFromGUI)
                            _stepMenus.Remove(proxy);
                        break;

                    // Clear drops the items and keeps the menu.
                    case SiEMessageAction.Clear:
                        ClearItems(proxy);
                        break;

                    // NotSpecified is handled like Update here, but Merge changes visibility,
                    // collapse flags and offsets only for Create and Update, so a NotSpecified
                    // message merges just extended data and items.
                    case SiEMessageAction.eMA_NotSpecified:
                    case SiEMessageAction.Update:
                        Merge(proxy, data, exData);
                        UpdateContextBarOptions(proxy, data);
                        break;

                    // Any other action throws before the selection and the adapters are
                    // recomputed.
                    default:
                        throw new IndexOutOfRangeException("Index out of range: StepMenu.data.eMsgAction = " + data.eMsgAction.ToString());
                }
            }
            else
            {
                // Only Create creates a menu. Other actions for an unknown key are dropped, and are
                // logged only with development logging enabled.
                if (data.eMsgAction == SiEMessageAction.Create)
                {
                    proxy = new SiCStepMenuModel();
                    proxy.IsCreatedFromGUI = isCreatedFromGUI;

                    // When configuration forbids collapsing, the new menu starts expanded and
                    // locked that way; Merge also skips the collapse fields of the message in this
                    // case, so these values hold.
                    if (!SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.CanOptionalsCollapse)
                    {
                        proxy.AreOptionalsExpanded = true;
                        proxy.CanOptionalsCollapse = false;
                    }

                    // The menu is fully merged before it is added, so the collection never holds a
                    // half-built menu, and registration follows because it reads the merged items.
                    Merge(proxy, data, exData);
                    StepMenus.Add(proxy);
                    UpdateContextBarOptions(proxy, data);
                }
                else if (SiCLogger.IsDevelopmentLoggingEnabled)
                {
                    SiCLogger.LogWithObjectMembers(SiELogLevel.Warning, string.Format("StepMenu ({0}) does not exist. Action: {1}.", key, data.eMsgAction), data);
                }
            }

            // proxy is null only when a non-Create message named an unknown menu. The expander
            // type is taken from configuration again after every message on a known or new menu.
            if (proxy != null)
            {
                proxy.OptionalsExpanderType = SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.OptionalsExpanderType;
            }
            
            // Runs for every message, including dropped ones, and recomputes the selection across
            // all menus, not just the one handled.
            UpdateSelectedStepMenuItem();

            // GUI-created menus depend on which menu is current, and this message may have changed
            // that, so their item visibility is recomputed here.
            UpdateRestorationStepMenuAdapters();

            // Diagnostics only. Any exception is swallowed so that logging cannot break message
            // processing, and nothing is logged on Delete.
            if (data.eMsgAction != SiEMessageAction.Delete)
            {
                try
                {
                    // The current menu is the one selected in the context group, which is not
                    // necessarily the menu this message changed.
                    var currStepMenu = GetCurrentStepMenu();
                    if (currStepMenu != null)
                    {
                        if (currStepMenu.Items != null)
                        {
                            SiCLogger.LogWithLoggerName(
                                SiELogLevel.Info,
                                $"{SiCConfigurationManager.Instance.Configuration.LoggingConfiguration.ProductNameForProductLogger}.StepMenu",
                                $"Items Count: {currStepMenu.Items.Count} \t \t Visible Items Count: {currStepMenu.Items.Where(item => item.IsVisible).Count()} \n" +
                                $"Optional Items Count: {currStepMenu.Items.Where(item => item.IsOptional).Count()} \t \t Visible and Optional Items Count: {currStepMenu.Items.Where(item => item.IsOptional).Where(item => item.IsVisible).Count()} \n" +
                                $"Can Optionals Collapse: {currStepMenu.CanOptionalsCollapse} \n" +
                                $"Are Optionals Expandet: {currStepMenu.AreOptionalsExpanded} \n",
                                nameof(ProcessMessage));
                        }
                    }
                }
                catch
                {
                }
            }

            // Returns the created or merged menu; after Delete it returns the cleared menu even if
            // it was removed from the list, and it returns null when an unknown key came with a
            // non-Create action.
            return proxy;
        }

        protected override void SendResponseImplement(SiCHandledEventArgs<SiSMessageWFAMenuSelectedData> args)
        {
            // Wraps the selection response in a level-2 API message, posts it and marks the event
            // handled.
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAStepMenuSelectedLevel2(args.Data));
            args.Handled = true;
        }

        void SiCDockbarManager_IsDockbarVisibleChanged(object sender, EventArgs e)
        {
            // Showing or hiding the dock bar changes which offset pair applies, so every menu is
            // re-laid out.
            UpdateStepMenuItemsMargins();
        }

        private void UpdateSelectedStepMenuItem()
        {
            // Walks all visible menus. Each match overwrites the property, so when several menus
            // hold a selected visible item the last one in list order wins; with menus A and B
            // both selected, B's function remains.
            bool hasSelectedItem = false;

            if (_stepMenus != null)
            {
                for (int i = 0; i < _stepMenus.Count; i++)
                {
                    var sm = _stepMenus[i];
                    if (sm != null && sm.Items != null && sm.IsVisible)
                    {
                        SiCStepMenuItemProxy<SiEMenuItemFunction> selected = FindSelectedStepMenuItem(sm);
                        if (selected != null)
                        {
                            SelectedStepMenuItem = selected.MenuItemFunction;
                            hasSelectedItem = true;
                        }
                    }
                }
            }

            if (!hasSelectedItem)
            {
                // With no selected visible item anywhere, the property falls back to eMIF_AllZero,
                // raising the change event if something was selected before.
                SelectedStepMenuItem = SiEMenuItemFunction.eMIF_AllZero;
            }
        }

        /// <summary>
        /// Returns the item of the Options StepMenu (topmost) that is marked as 'IsSelected'.
        /// </summary>
        /// <returns>A reference to the item that is marked as 'IsSelected' or 'null' if no item is marked.</returns>
        private SiCStepMenuItemProxy<SiEMenuItemFunction> FindSelectedStepMenuItem(SiCStepMenuModel stepMenu)
        {
            // Returns the first item in list order that is both selected and visible; a selected
            // but hidden item is passed over.
            foreach (SiCStepMenuItemProxy<SiEMenuItemFunction> item in stepMenu.Items)
            {
                if (item.IsSelected && item.IsVisible)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Suppresses the selection from the step menu.
        /// </summary>
        /// <param name="item">The item.</param>
        public void SuppressSelectionFromStepMenuWith(SiCStepMenuItemProxy<SiEMenuItemFunction> item)
        {
            // Finds a menu that contains item and flags that menu's selected visible item, which
            // need not be item itself, as selection-suppressed. A containing menu without a
            // selected item is skipped and the search goes on; the loop stops after the first
            // flag. MergeItem clears the flag on the item's next merge.
            foreach (var stepMenu in _stepMenus)
            {
                if (stepMenu.Items.Contains(item))
                {
                    var selectedItem = FindSelectedStepMenuItem(stepMenu);
                    if (selectedItem != null)
                    {
                        selectedItem.IsSelectionSuppressed = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Updates some parts of the exData into a given item
        /// </summary>
        public bool UpdateExdata(SiCMenuKey menuKey, SiEMenuItemFunction itemFunction, string exMember, object value)
        {
            // A null or empty member name is rejected with an exception, while a missing menu or
            // item below only returns false.
            if (menuKey == null)
            {
                throw new ArgumentNullException("menuKey");
            }
            if (exMember == null)
            {
                throw new ArgumentNullException("exMember");
            }
            if (exMember.Length == 0)
            {
                throw new ArgumentException("exMember is Empty");
            }

            // The menu is looked up with the eGuiKeyFilter_Up filter, whatever filter the menu was
            // created with.
            SiCStepMenuModel stepMenu = FindStepMenu(menuKey, SiEGuiKeyFilter.eGuiKeyFilter_Up);
            if (stepMenu == null)
            {
                if (SiCLogger.IsDevelopmentLoggingEnabled)
                {
                    SiCDebugHelper.ErrorWithSource(SiCCallSiteInfo.Create(), this, "UpdateExdata(), StepMenu ({0}) is not existing: itemFunction = {1}, exMember = {2}, value = '{3}'.", menuKey, itemFunction, exMember, value);
                }
                // A missing menu returns false rather than throwing; the details are logged only
                // with development logging enabled, and the same holds for a missing item below.
                return false;
            }

            SiCStepMenuItemProxy<SiEMenuItemFunction> itemProxy = stepMenu.GetItem(itemFunction);
            if (itemProxy == null)
            {
                if (SiCLogger.IsDevelopmentLoggingEnabled)
                {
                    SiCDebugHelper.ErrorWithSource(SiCCallSiteInfo.Create(), this, "UpdateExdata(), StepMenu ({0}): Item {1} not existing: exMember = {2}, value = '{3}'.", menuKey, itemFunction, exMember, value);
                }
                return false;
            }
            // ExData is created on first use. Storing through IDictionary adds the member or
            // overwrites one of the same name, so two calls for "Icon" leave the second value,
            // which MergeItem later reads when the item has external infos.
            ExpandoObject exData = itemProxy.ExData;
            if (exData == null)
            {
                itemProxy.ExData = exData = new ExpandoObject();
            }
            ((IDictionary<string, object>)exData)[exMember] = value;

            return true;
        }

        private void ClearItems(SiCStepMenuModel proxy)
        {
            // Undoes every registration UpdateContextBarOptions makes, using the same function and
            // command pairs, so a rebuilt menu leaves no stale shortcuts or context bar options;
            // selection and confirmation flags are reset as well.
            foreach (SiCStepMenuItemProxy<SiEMenuItemFunction> item in proxy.Items)
            {
                if (item.SelectedCommand != null)
                {
                    SiCShortcutManager.Instance.UnregisterShortcut(item.MenuItemFunction, item.SelectedCommand);
                    SiCContextBarManager.Instance.UnregisterOption(item.MenuItemFunction, item.SelectedCommand);
                }

                // Splits a combined confirmation function into its positive and negative parts;
                // the result picks under which function the OK and Cancel options were registered,
                // mirroring UpdateContextBarOptions.
                var isCombinedConfirmationItem = SplitCombinedOptions(item.MenuItemFunction, out var positive, out var negative);

                if (item.OkCommand != null)
                {
                    SiCShortcutManager.Instance.UnregisterShortcut(SiEMenuItemFunction.eMIF_ConfirmationOk, item.OkCommand);
                    // The option must be removed under the key it was registered with: the
                    // positive part for a combined item, eMIF_SampleOk for the calibration sample
                    // OK item, otherwise eMIF_ConfirmationOk.
                    SiCContextBarManager.Instance.UnregisterOption(isCombinedConfirmationItem ? positive : this.GetDefaultConfirmationItemType(item.MenuItemFunction), item.OkCommand);
                }
                if (item.CancelCommand != null)
                {
                    SiCShortcutManager.Instance.UnregisterShortcut(SiEMenuItemFunction.eMIF_ConfirmationCancel, item.CancelCommand);
                    SiCContextBarManager.Instance.UnregisterOption(isCombinedConfirmationItem ? negative : SiEMenuItemFunction.eMIF_ConfirmationCancel, item.CancelCommand);
                }

                if (item.IsSelectionRequested)
                {
                    item.IsSelectionRequested = false;
                }
                if (item.IsConfirmedOK)
                {
                    item.IsConfirmedOK = false;
                }
                if (item.IsConfirmedCancel)
                {
                    item.IsConfirmedCancel = false;
                }
                // The shared progress popup is collapsed when the cleared menu has at least one
                // item; clearing an empty menu leaves the popup as it was.
                if (ProgressData.Visibility != Visibility.Collapsed)
                {
                    ProgressData.Visibility = Visibility.Collapsed;
                }
            }
            // Items are removed only after the loop, since the loop enumerates this same
            // collection.
            proxy.Items.Clear();
        }

        private SiCStepMenuModel GetCurrentStepMenu()
        {
            SiCContextGroupBase group;
            // Returns null when the "StepMenus" group is missing, nothing is selected in it, or
            // the selected node is not a step menu node.
            if (SiCContextManager.Instance.Groups.TryGetValue("StepMenus", out group))
            {
                var node = group?.SelectedNode as SiCStepMenuContextNode;
                return node?.CurrentStepMenu;
            }

            return null;
        }

        private void Merge(SiCStepMenuModel proxy, SiSMessageGUIMenuData data, SiCStepMenuExtendedData exData)
        {
            // The position key and priority are taken from the message on each merge, except that
            // an Up-filtered message sets them only on a menu that has no key yet. A home
            // acquisition target raises the priority, any other target gets Normal.
            if (data.menuKey != null && (proxy.GuiElementKey == null || data.eMenuKeyFilter != SiEGuiKeyFilter.eGuiKeyFilter_Up))
            {
                proxy.GuiElementKey = new SiCStepMenuPositionKey(data.menuKey);
                proxy.Priority = data.menuKey.GetTarget() == SiEMenuTarget.eMenuTarget_HomeAcquisition
                    ? SiEStepMenuPriorities.IncreaseBecauseItIsHomeAcquisitionStepMenu
                    : SiEStepMenuPriorities.Normal;
            }

            bool fullUpdate = (data.eMsgAction == SiEMessageAction.Create);
            // fullUpdate is true only for Create; only Create and Update change the flags and
            // offsets in this block and in the one after the items.
            if (fullUpdate || data.eMsgAction == SiEMessageAction.Update)
            {
                // Hiding is applied before the items are merged and showing only after them, so
                // the menu is not shown while its items are still being updated.
                if (data.isVisible == false)
                {
                    proxy.IsVisible = false;
                }
                // Collapse fields from the message count only when configuration allows
                // collapsing, and the expanded state is also skipped when
                // AllowLoadingOptionalsExpandStateFromRegistry is set.
                if(SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.CanOptionalsCollapse &&
                data.canOptionalsCollapse.HasValue)
                {
                    proxy.CanOptionalsCollapse = data.canOptionalsCollapse.Value;
                }
                if (SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.CanOptionalsCollapse &&
                    data.areOptionalsExpanded.HasValue && !SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.AllowLoadingOptionalsExpandStateFromRegistry)
                {
                    proxy.AreOptionalsExpanded = data.areOptionalsExpanded.Value;
                }
                if (data.isPinable.HasValue)
                {
                    proxy.IsPinable = data.isPinable.Value;
                }
                // Offset choice: the object list offsets apply in acquire live mode with the
                // object list; otherwise an item target is marked Sample so
                // UpdateStepMenuItemsMargins later picks the same pair; otherwise the default
                // pair. Each pair has a dock bar and a no-dock-bar value.
                bool getListMargin = this.UseAcquireObjectListFieldPositionOffset();
                if (getListMargin)
                {
                    proxy.PositionOffset = SiCDockbarManager.Instance.IsDockbarVisible == true ? SiCStepMenuProxy<SiEMenuItemFunction>.AcquireObjectListFieldPositionOffset : SiCStepMenuProxy<SiEMenuItemFunction>.AcquireObjectListFieldPositionOffsetNoDockBar;
                }
                else if (data.menuKey.GetTargetKind() == SiEMenuTargetKind.Item)
                {
                    // Merge does not reset PositionOffsetType in the other branches, so a menu
                    // once marked Sample keeps that type for later margin updates.
                    proxy.PositionOffsetType = SiEPositionOffsetType.Sample;
                    proxy.PositionOffset = SiCDockbarManager.Instance.IsDockbarVisible == true ? SiCStepMenuProxy<SiEMenuItemFunction>.AcquireFieldPositionOffset : SiCStepMenuProxy<SiEMenuItemFunction>.AcquireFieldPositionOffsetNoDockBar;
                }
                else
                {
                    proxy.PositionOffset = SiCDockbarManager.Instance.IsDockbarVisible == true ? SiCStepMenuProxy<SiEMenuItemFunction>.DefaultPositionOffset : SiCStepMenuProxy<SiEMenuItemFunction>.ReducedPositionOffset;
                }
            }

            // Extended data is applied after the key-derived values, so exData.Priority replaces
            // the priority chosen from the menu target.
            if (exData != null)
            {
                if (exData.IsPrimaryVisibility.HasValue)
                {
                    proxy.IsPrimaryVisibility = exData.IsPrimaryVisibility.Value;
                }
                if (exData.Priority.HasValue)
                {
                    proxy.Priority = exData.Priority.Value;
                }
            }

            // Without an item list the existing items are left untouched.
            if (data.items != null)
            {
                UpdateItems(proxy, data, exData);
            }


            if (fullUpdate || data.eMsgAction == SiEMessageAction.Update)
            {
                if (data.isVisible == true)
                {
                    proxy.IsVisible = true;
                }
            }
        }

        private bool IsItemInCurrentStepMenu(SiCStepMenuItemProxy<SiEMenuItemFunction> itemProxy)
        {
            // False when there is no current step menu.
            return GetCurrentStepMenu()?.Items.Contains(itemProxy) ?? false;
        }

        private static bool ShouldAbortItemProxyUpdate(SiSMenuItem item)
        {
            // Items with a NotSpecified action, or with a function the configuration marks for
            // abort, get no registration.
            return item.eMsgAction == SiEMessageAction.eMA_NotSpecified
                || SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.AbortItemProxyUpdate(item.eMenuItemFunction);
        }

        private void UpdateContextBarOptions(SiCStepMenuModel proxy, SiSMessageGUIMenuData data)
        {
            // A message without an item list changes only the menu's flags and registers nothing.
            if (data.items == null)
                return;

            foreach (SiSMenuItem item in data.items)
            {
                if (ShouldAbortItemProxyUpdate(item))
                {
                    continue;
                }

                SiCStepMenuItemProxy<SiEMenuItemFunction> itemProxy = proxy.GetItem(item.eMenuItemFunction);
                // Only existing visible item proxies whose message action is Create or Update are
                // registered; hidden items and Delete or Clear entries are skipped.
                if ((itemProxy != null) && itemProxy.IsVisible)
                {
                    if (item.eMsgAction == SiEMessageAction.Create ||
                        item.eMsgAction == SiEMessageAction.Update)
                    {
                        // A disabled item registers neither a shortcut nor a context bar option
                        // for its Selected command.
                        if (itemProxy.SelectedCommand != null && itemProxy.IsEnabled)
                        {
                            SiCShortcutManager.Instance.RegisterShortcut(item.eMenuItemFunction, itemProxy.SelectedCommand);

                            if (SiCContextBarManager.IsContextBarFunction(itemProxy.MenuItemFunction))
                            {
                                bool registerItem = true;
                                // SET only needs to be updated when it is part of the StepMenu
                                if (itemProxy.MenuItemFunction == SiEMenuItemFunction.eMIF_ConfigSet)
                                {
                                    // eMIF_ConfigSet is registered only while it sits in the
                                    // current step menu; other context bar functions register from
                                    // any menu.
                                    registerItem = IsItemInCurrentStepMenu(itemProxy);
                                }
                                if (registerItem)
                                {
                                    SiCContextBarManager.Instance.RegisterOption(itemProxy.MenuItemFunction, itemProxy.SelectedCommand);
                                }
                            }
                        }

                        var isCombinedConfirmationItem = SplitCombinedOptions(itemProxy.MenuItemFunction, out var positive, out var negative);

                        // Confirmation commands register when the confirm buttons are visible or
                        // the function is combined, and OK and Cancel each also need their own
                        // enabled flag; the OK option carries the item function and whether the
                        // message asks for a hint.
                        if (itemProxy.IsConfirmVisible || isCombinedConfirmationItem)
                        {
                            if (itemProxy.OkCommand != null && itemProxy.IsConfirmOkEnabled)
                            {
                                SiCShortcutManager.Instance.RegisterShortcut(SiEMenuItemFunction.eMIF_ConfirmationOk, itemProxy.OkCommand);
                                SiCContextBarManager.Instance.RegisterOption(isCombinedConfirmationItem ? positive : GetDefaultConfirmationItemType(itemProxy.MenuItemFunction), itemProxy.OkCommand, itemProxy.MenuItemFunction,
                                    item.m_tsIsConfirmationButtonWithHint == true);
                            }

                            if (itemProxy.CancelCommand != null && itemProxy.IsConfirmCancelEnabled)
                            {
                                SiCShortcutManager.Instance.RegisterShortcut(SiEMenuItemFunction.eMIF_ConfirmationCancel, itemProxy.CancelCommand);
                                SiCContextBarManager.Instance.RegisterOption(isCombinedConfirmationItem ? negative : SiEMenuItemFunction.eMIF_ConfirmationCancel, itemProxy.CancelCommand);
                            }
                        }
                    }
                }
            }
        }

        private SiEMenuItemFunction GetDefaultConfirmationItemType(SiEMenuItemFunction menuItem)
        {
            // Only eMIF_CalibrationSampleOk maps to eMIF_SampleOk, every other function to
            // eMIF_ConfirmationOk; registration and ClearItems both call this so their keys match.
            return menuItem == SiEMenuItemFunction.eMIF_CalibrationSampleOk ? SiEMenuItemFunction.eMIF_SampleOk : SiEMenuItemFunction.eMIF_ConfirmationOk;
        }

        private bool UseAcquireObjectListFieldPositionOffset()
        {
            // True only when the Acquire subsystem is active, the product is one of the three
            // acquire products, and live mode with the object list is shown.
            var result = SiCWFLevel1States.Instance.ActiveSubsystem == ESubsystemMap.eSubsystem_Acquire &&
                (SiCApplicationInformationManager.Instance.Product == EProduct.ePROD_AcquireArea ||
                 SiCApplicationInformationManager.Instance.Product == EProduct.ePROD_AcquireSingleLineScan ||
                 SiCApplicationInformationManager.Instance.Product == EProduct.ePROD_AcquireThreeLinescan) && 
                SiCScanLiveViewManager.Instance.ShowLiveModeAndObjectList;

            return result;
        }

        /// <summary>
        /// Updates the margins and paddings of all the stepmenus.
        /// </summary>
        public void UpdateStepMenuItemsMargins()
        {
            // Repeats the offset choice of Merge, but uses the stored PositionOffsetType in place
            // of the message key, since no message is at hand when the dock bar changes.
            foreach(var stepMenu in this.StepMenus)
            {
                // The result does not depend on the menu; it is evaluated again for each one.
                bool getListMargin = this.UseAcquireObjectListFieldPositionOffset();
                if (getListMargin)
                {
                    stepMenu.PositionOffset = SiCDockbarManager.Instance.IsDockbarVisible == true ? SiCStepMenuProxy<SiEMenuItemFunction>.AcquireObjectListFieldPositionOffset : SiCStepMenuProxy<SiEMenuItemFunction>.AcquireObjectListFieldPositionOffsetNoDockBar;
                }
                else if (stepMenu.PositionOffsetType == SiEPositionOffsetType.Sample)
                {
                    stepMenu.PositionOffset = SiCDockbarManager.Instance.IsDockbarVisible == true ? SiCStepMenuProxy<SiEMenuItemFunction>.AcquireFieldPositionOffset : SiCStepMenuProxy<SiEMenuItemFunction>.AcquireFieldPositionOffsetNoDockBar;
                }
                else
                {
                    stepMenu.PositionOffset = SiCDockbarManager.Instance.IsDockbarVisible == true ? SiCStepMenuProxy<SiEMenuItemFunction>.DefaultPositionOffset : SiCStepMenuProxy<SiEMenuItemFunction>.ReducedPositionOffset;
                }
            }
        }

        /// <summary>
        /// Updates the visibility of the RestorationStepMenuAdapter for the specified targetRestorationID.
        /// </summary>
        /// <param name="targetRestorationID">The target restoration identifier.</param>
        /// <param name="forcedIsVisible">The forced visibility, or null to reset it.</param>
        public void UpdateRestorationStepMenuAdapter(string targetRestorationID, bool? forcedIsVisible = null)
        {
            // Sets or clears the override on GUI-created menus whose key text contains the ID. The
            // match is by substring, so an ID of "1" also hits a key containing "12". Null clears
            // the override, which the adapter update treats as visible.
            var stepMenusList = StepMenus.ToList();
            var createdStepMenus = stepMenusList.Where(stepMenu => stepMenu.IsCreatedFromGUI).Where(stepMenu => stepMenu.GuiElementKey.ToString().Contains(targetRestorationID)).ToList();

            createdStepMenus?.ForEach(stepMenu => stepMenu.OverrideIsVisible = forcedIsVisible);


            // The new override takes effect at once through the full adapter update.
            this.UpdateRestorationStepMenuAdapters();
        }

        private void UpdateRestorationStepMenuAdapters()
        {
            var stepMenusList = StepMenus.ToList();
            var createdStepMenus = stepMenusList.Where(stepMenu => stepMenu.IsCreatedFromGUI).ToList();
            if (createdStepMenus != null)
            {
                foreach (var stepMenu in createdStepMenus)
                {
                    var menuKeyString = stepMenu.GuiElementKey.ToString();

                    // An item shows only when its menu is current, a restoration menu's key
                    // contains the selected restoration ID, and the override is not false. Current
                    // and selected with override null gives visible; override false hides every
                    // item.
                    bool isVisible = stepMenu.OverrideIsVisible ?? true;
                    // Compared by reference with the current menu, which is looked up again for
                    // each menu.
                    bool isCurrent = (stepMenu == this.GetCurrentStepMenu());
                    bool isSelectedRestoration = true;

                    // Adapters are only visible for the selected restoration
                    if (stepMenu.IsMenuTargetKind(SiEMenuTargetKind.Restoration))
                    {
                        isSelectedRestoration = menuKeyString.Contains(SiCRestorationSelectorController.Instance.RestorationElementsModel.SelectedElementId);
                    }

                    foreach (var item in stepMenu.Items)
                    {
                        item.IsVisible = isCurrent && isSelectedRestoration ? isVisible : false;
                    }

                    // Removes the last item and adds it back at the end, so the order is unchanged
                    // while the collection sees a remove and an add.
                    if (stepMenu.Items.LastOrDefault() is SiCStepMenuItemProxy<SiEMenuItemFunction> last)
                    {
                        stepMenu.Items.Remove(last);
                        stepMenu.Items.Add(last);
                    }
                }
            }
        }

        /// <summary>
        /// Copies onto proxy every field the message sets: nullables with a value, non-null strings
        /// that IsIgnore does not match, non-negative numbers; omitted fields keep their old
        /// values. Transient flags are reset on each call, and the shared ProgressData is written,
        /// so the last merged item with progress fields wins.
        /// </summary>
        internal void MergeItem(SiCStepMenuItemProxy<SiEMenuItemFunction> proxy, SiSMenuItem item)
        {
            // Sub-steps created below take their Selected command from the default factory.
            Func<SiCStepMenuItemProxy<SiEMenuItemFunction>, SiEMenuItemCommand, ICommand> createCommand = _defaultCreateCommand;

            if (!string.IsNullOrEmpty(item.m_sGroupID) &&
                SiSStringTemplates.IsIgnore(item.m_sGroupID) == false)
            {
                proxy.Group = item.m_sGroupID;
            }

            if (item.isEnabled.HasValue)
            {
                proxy.IsEnabled = item.isEnabled.Value;
            }

            if (item.isVisible.HasValue)
            {
                proxy.IsVisible = item.isVisible.Value;
            }

            if (item.isOptional.HasValue)
            {
                proxy.IsOptional = item.isOptional.Value;
            }

            if (item.m_tsIsSubStep.HasValue)
            {
                proxy.IsSubStep = item.m_tsIsSubStep.Value;
            }

            if (item.m_aSubSteps != null)
            {
                foreach (SiSMenuItem subItem in item.m_aSubSteps)
                {
                    // Sub-steps are matched by function within this item's sub-step list; null
                    // means none exists yet.
                    SiCStepMenuItemProxy<SiEMenuItemFunction> subsetp = proxy.GetSubItem(subItem.eMenuItemFunction);

                    switch (subItem.eMsgAction)
                    {
                        case SiEMessageAction.Delete:
                            if (subsetp != null)
                            {
                                proxy.SubStepsList.Remove(subsetp);
                            }
                            break;
                        // Create replaces an existing sub-step with a fresh one appended at the
                        // end, so a recreated sub-step moves to the end of the list. The new one
                        // starts Complete, gets its command, is merged recursively and then linked
                        // to its parent.
                        case SiEMessageAction.Create:
                            if (subsetp != null)
                            {
                                proxy.SubStepsList.Remove(subsetp);
                            }

                            subsetp = new SiCStepMenuItemProxy<SiEMenuItemFunction>(subItem.eMenuItemFunction,
                                subItem.eMenuItemLabel, SiEStatebarStates.Complete);
                            subsetp.SelectedCommand = createCommand(subsetp, SiEMenuItemCommand.eMenuItemCommand_Selected);
                            MergeItem(subsetp, subItem);
                            subsetp.ParentStepMenuItem = proxy;

                            proxy.SubStepsList.Add(subsetp);
                            break;
                        case SiEMessageAction.Update:
                            // An Update on a sub-step is applied only when the same message explicitly
                            // shows sub-steps. Otherwise it is dropped.
                            if (subsetp != null && item.m_tsShowSubSteps.HasValue && item.m_tsShowSubSteps.Value == true)
                            {
                                subsetp.ParentStepMenuItem = proxy;
                                MergeItem(subsetp, subItem);
                            }
                            break;
                    }
                }
            }

            // Set after the sub-step loop; the Update check above reads the message value
            // directly, not this property.
            if (item.m_tsShowSubSteps.HasValue)
            {
                proxy.ShowSubItemsList = item.m_tsShowSubSteps.Value;
            }

            if (item.isConfirmVisible != null)
            {
                proxy.IsConfirmVisible = item.isConfirmVisible.Value;
            }

            // The confirm type is recomputed whenever confirmation is visible, even if this
            // message did not touch visibility: the listed functions get Confirmation, all others
            // Default.
            if (proxy.IsConfirmVisible)
            {
                if (item.eMenuItemFunction == SiEMenuItemFunction.eMIF_SampleWizardUnloadForManipulate ||
                     item.eMenuItemFunction == SiEMenuItemFunction.eMIF_SampleUnload ||
                     item.eMenuItemFunction == SiEMenuItemFunction.eMIF_Sample3pClampClose ||
                     item.eMenuItemFunction == SiEMenuItemFunction.eMIF_Sample3pClampOpen ||
                     item.eMenuItemFunction == SiEMenuItemFunction.eMIF_Sample3pClampPrecleanOpen ||
                     item.eMenuItemFunction == SiEMenuItemFunction.eMIF_SampleBagPierce ||
                     item.eMenuItemFunction == SiEMenuItemFunction.eMIF_PoreFix ||
                     item.eMenuItemFunction == SiEMenuItemFunction.eMIF_PoreCut ||
                     item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigPoreDetectionSkip ||
                     item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigPoreDetectionEnable ||
                     item.eMenuItemFunction == SiEMenuItemFunction.eMIF_GetFocusSkip ||
                     item.eMenuItemFunction == SiEMenuItemFunction.eMIF_GetFocusManual ||
                     item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigDeviceSetupBeamSkip ||
                     item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigDeviceSetupBeamCheckOk ||
                     item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigPrimaryOptionsRoughSkip ||
                     item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigPrimaryOptionsRoughOk ||
                     item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigDeviceSetupNavigationManipulationOk ||
                     item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigDeviceSetupNavigationAlignmentApply ||
                     item.eMenuItemFunction == SiEMenuItemFunction.eMIF_ConfigDeviceSetupNavigationAlignmentSkip)
                {
                    proxy.ConfirmType = FenraNo.StepMenu.SiEConfirmType.Confirmation;
                }
                else
                {
                    proxy.ConfirmType = FenraNo.StepMenu.SiEConfirmType.Default;
                }
            }

            if (item.isConfirmOkEnabled != null)
            {
                proxy.IsConfirmOkEnabled = item.isConfirmOkEnabled.Value;
            }

            if (item.isConfirmCancelEnabled != null)
            {
                proxy.IsConfirmCancelEnabled = item.isConfirmCancelEnabled.Value;
            }

            // eMIF_ConfigClose keeps its text state. With the show-text-only setting, text shows
            // only when the item may collapse optionals and is selected: collapse true and
            // selected false gives collapsed, collapse null gives shown. The message's own
            // isTextCollapsed is then ignored.
            if (item.eMenuItemFunction != SiEMenuItemFunction.eMIF_ConfigClose)
            {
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
                else if (item.isTextCollapsed != null)
                {
                    proxy.IsTextCollapsed = item.isTextCollapsed.Value;
                }
            }

            if (item.isSelected != null)
            {
                proxy.IsSelected = item.isSelected.Value;
            }

            // Each merge clears selection request, confirmation and suppression flags, so a new
            // message starts from a neutral state; this also undoes
            // SuppressSelectionFromStepMenuWith.
            if (proxy.IsSelectionRequested)
            {
                proxy.IsSelectionRequested = false;
            }

            if (proxy.IsConfirmedOK)
            {
                proxy.IsConfirmedOK = false;
            }

            if (proxy.IsConfirmedCancel)
            {
                proxy.IsConfirmedCancel = false;
            }

            if (proxy.IsSelectionSuppressed)
            {
                proxy.IsSelectionSuppressed = false;
            }

            if (item.isDone != null)
            {
                proxy.IsDone = item.isDone.Value;
            }

            // dData feeds two fields: a non-negative value is rounded to the statebar completion,
            // with 42.6 giving 43 and 42.5 giving 42 under default rounding; any non-NaN value,
            // negatives included, becomes NumData further down.
            if (item.dData >= 0)
            {
                proxy.StatebarComplete = (int)Math.Round(item.dData);
            }

            // Strings for which IsIgnore returns true leave the current value in place, the same
            // as a null string.
            if (item.sData != null &&
                SiSStringTemplates.IsIgnore(item.sData) == false)
            {
                proxy.Data = item.sData;
            }

            if (item.sExtraData != null &&
                SiSStringTemplates.IsIgnore(item.sExtraData) == false)
            {
                proxy.ExtraData = item.sExtraData;
            }

            if (!double.IsNaN(item.dData))
            {
                proxy.NumData = item.dData;
            }

            if (item.m_tsIsControlledFeatureHintEnabled != null)
            {
                proxy.IsControlledFeatureHintEnabled = item.m_tsIsControlledFeatureHintEnabled.Value;
            }

            if (item.m_tsIsHeating != null)
            {
                proxy.IsHeating = item.m_tsIsHeating.Value;
                if (proxy.IsHeating)
                {
                    // Minutes and seconds are taken only while the message marks the item as
                    // heating, and a negative value keeps the old one.
                    if (item.m_iMinute >= 0)
                    {
                        proxy.Min = item.m_iMinute;
                    }
                    if (item.m_iSecond >= 0)
                    {
                        proxy.Sec = item.m_iSecond;
                    }
                }
            }

            if (item.m_tsIsProgressHintVisible.HasValue)
            {
                // Hint key, icon and double-click mode are updated only while the hint is visible.
                // The icon addon shows for the two pressure icons and sits at the top for
                // PressureInfoIcon, at the bottom otherwise; an omitted double-click flag keeps
                // the old mode.
                this.ProgressData.IsProgressHintVisible = (bool)item.m_tsIsProgressHintVisible;

                if (this.ProgressData.IsProgressHintVisible == true)
                {
                    this.ProgressData.ProgressHintKey = item.m_eProgressHintKey;
                    this.ProgressData.ProgressHintIconKey = item.m_eProgressHintIconKey;
                    this.ProgressData.HintIconAddonVisibility = item.m_eProgressHintIconKey == SiEMenuItemStatebarHintIcon.PressureInfoIcon || item.m_eProgressHintIconKey == SiEMenuItemStatebarHintIcon.PressureInfoIconWithCancelHint ? Visibility.Visible : Visibility.Collapsed;
                    this.ProgressData.HintIconAddonAlignment = item.m_eProgressHintIconKey == SiEMenuItemStatebarHintIcon.PressureInfoIcon ? VerticalAlignment.Top : VerticalAlignment.Bottom;
                    this.ProgressData.IsDoubleClickMode = item.m_tsIsDoubleClickMode ?? this.ProgressData.IsDoubleClickMode;
                }
            }
            // The button text is translated again on every merge from the current double-click
            // mode, even when the message carried no progress fields.
            if (this.ProgressData.IsDoubleClickMode == true)
            {
                this.ProgressData.ButtonText = SiCLanguageManager.TranslateString("IDS_eMIF_AcquireCaptureContinue", "");
            }
            else
            {
                this.ProgressData.ButtonText = SiCLanguageManager.TranslateString("IDS_StepMenu_ProgressPopupButtonText", "");
            }

            if (item.m_tsHasExternalInfos.HasValue)
            {
                proxy.HasExternalInfos = (bool)item.m_tsHasExternalInfos;
                if(proxy.HasExternalInfos)
                {
                    // The progress key is taken from the parent menu's position key, and only when
                    // that key holds a SiCMenuKey.
                    object sMenuKey = ((proxy.Parent as SiCStepMenuModel)?.ItemKey as SiCStepMenuPositionKey)?.Key;
                    if(sMenuKey is SiCMenuKey)
                    {
                        this.ProgressData.MenuKey = (SiCMenuKey)sMenuKey;
                    }

                    // The description follows the item's data text only when that text is
                    // non-empty and differs from the current one.
                    if(proxy.Data != null && proxy.Data.ToString() != this.ProgressData.Description && proxy.Data.ToString() != string.Empty)
                    {
                        this.ProgressData.Description = proxy.Data.ToString();
                    }

                    this.ProgressData.IsHeating = proxy.IsHeating;
                    if(this.ProgressData.IsHeating == true)
                    {
                        this.ProgressData.Min = proxy.Min;
                        this.ProgressData.Sec = proxy.Sec;
                    }

                    // Progress is written only when it differs by more than double.Epsilon, so an
                    // equal value triggers no update.
                    if(Math.Abs(proxy.NumData - this.ProgressData.Progress) > double.Epsilon)
                    {
                        this.ProgressData.Progress = proxy.NumData;
                    }

                    if (proxy.ExData != null)
                    {
                        // Reads the "Icon" entry of ExData, which UpdateExdata can set; only a
                        // SiEDeviceType value is copied, as its text.
                        object data = proxy.ExData.First(i => i.Key == "Icon").Value;
                        if (data is SiEDeviceType)
                        {
                            this.ProgressData.IconKey = data.ToString();
                        }
                    }


                    // The item's own action decides the popup: Create and Update show it, Delete
                    // hides it, any other action leaves it.
                    if(item.eMsgAction == SiEMessageAction.Update || item.eMsgAction == SiEMessageAction.Create)
                    {
                        this.ProgressData.Visibility = Visibility.Visible;
                    }
                    else if(item.eMsgAction == SiEMessageAction.Delete)
                    {
                        this.ProgressData.Visibility = Visibility.Collapsed;
                    }
                }
                else if(this.ProgressData.Visibility == Visibility.Visible)
                {
                    // An item that now reports no external infos hides a visible popup.
                    this.ProgressData.Visibility = Visibility.Collapsed;
                }
            }

            // Visible is still overridden by the ForceStatebarNotVisibile setting; values other
            // than Visible and Collapsed leave the statebar as it was.
            switch(item.eStatebarVisibility)
            {
                case SiEMenuItemStatebarVisibility.Visible:
                    proxy.IsStatebarVisible = !SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.ForceStatebarNotVisibile;
                    break;
                case SiEMenuItemStatebarVisibility.Collapsed:
                    proxy.IsStatebarVisible = false;
                    break;

            }

            proxy.ShowDisabledToolTips = SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.ShowDisabledToolTips;
        }
        public static SiCStepMenuManager Instance
        {
            // Returns the single shared manager.
            get { return _instance; }
        }

        /// <summary>
        /// Built by the static field initializer, so the constructor runs on first use of the
        /// class; InitInstance builds a new one only if this field is null.
        /// </summary>
        private static SiCStepMenuManager _instance = new SiCStepMenuManager();

        /// <summary>
        /// Takes the core's step menu messages, keeps the menus in the "StepMenus" context group and
        /// moves them when the dock bar shows or hides.
        /// </summary>
        private SiCStepMenuManager()
        {
            // ProgressData must exist before any message arrives, since ClearItems and MergeItem
            // write to it. The group is registered under the name GetCurrentStepMenu reads, and
            // level-2 messages are passed to MessageArrived of the base class.
            ProgressData = new SiCStepMenuProgressData();
            _contextGroup = new SiCStepMenuContextGroup(_stepMenus);
            SiCContextManager.Instance.Groups["StepMenus"] = _contextGroup;
            SiCDockbarManager.IsDockbarVisibleChanged += SiCDockbarManager_IsDockbarVisibleChanged;
            MessageHandler.MessageDelegatesHandler.StepMenuLevel2 += (sender, e) => MessageArrived(e.Data);
        }

        public static void InitInstance()
        {
            // The field initializer has already set the instance, so this builds one only if the
            // field was set to null.
            if (_instance == null)
            {
                _instance = new SiCStepMenuManager();
            }
        }
        
        [SiCLuaFunction("VisibleAll", "usage: VisibleAll({true|false}) : Schalte alle StepMenÃ¼s sichtbar / unsichtbar")]
        public static void LuaCollapsedAll(Object sender, SiCAPILuaEventArgs args)
        {
            // Expects exactly one bool parameter and throws a Lua exception otherwise; it sets
            // IsVisible on every menu and leaves items and flags unchanged.
            if (args.Parameters.Count != 1)
            {
                throw new SiCLuaException("Wrong Count of Parameters");
            }
            Object param;
            bool? isVisible;

            param = args.Parameters[0];
            if (param is bool)
            {
                isVisible = (bool)param;
            }
            else
            {
                throw new SiCLuaException("Wrong Type of Parameter");
            }

            foreach (SiCStepMenuModel proxy in Instance.StepMenus)
            {
                if (isVisible != null)
                    proxy.IsVisible = (bool)isVisible;
            }
        }

        protected override SiCMenuKey ParseKey(string keyStr)
        {
            // Turns a key string into a menu key through the GUI element key converter.
            return (SiCMenuKey)SiCGuiElementKeyConverter.FromString(keyStr, typeof(SiCMenuKey));
        }

        protected override bool MatchKey(SiCMenuKey logFilterKey, SiCMenuKey key)
        {
            // Matching is delegated to the filter key, with the filter first and the message key
            // as argument.
            return logFilterKey.Match(key);
        }

        protected override SiCMenuKey GetKeyOf(SiSMessageGUIMenuData data)
        {
            // A message's key is its menuKey, the same one ProcessMessage requires to be non-null.
            return data.menuKey;
        }
    }
}
