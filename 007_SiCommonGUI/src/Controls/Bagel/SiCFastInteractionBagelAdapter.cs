/*
 * Shows a bagel for one side panel group at a time, driven by keyboard events, and routes digit
 * keys to the items inside it. A single key held past the keyboard manager's press timeout opens
 * the group bound to that key, and the release timeout closes it again. A plain key-up of the same
 * key instead toggles the bagel open and shut. Callers feed per-group item lists through
 * AddTargetItems and RemoveTargetItems, and OnCreated builds item models from the visible entries
 * of the group that is showing. Keyboard hooks are installed only once the main window has loaded
 * and are partly removed when it unloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using VelleVan.Consts;
using FenraNo;
using FenraNo.Diagnostics;
using FenraNo.Manager;
using FenraNo.SelectionList;
using SiCommonGUI.Controls.SidePanel.Models;
using SiCommonGUI.Diagnostics;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Controls.Bagel
{
    /// <summary>
    /// Singleton reached through Instance. All state is kept in instance fields shared by the
    /// keyboard handlers and the create/delete hooks.
    /// </summary>
    public class SiCFastInteractionBagelAdapter : SiCBagelAdapterBase
    {
        #region Fields

        /// <summary>
        /// Maps each group target to the gesture key that opens it. It is rebuilt by
        /// InitializeShortcuts and scanned in order by the timeout and key-up handlers, which stop
        /// at the first match.
        /// </summary>
        private Dictionary<SiESelectionTarget, SiCKeyGesture> _dictGroupKey = new Dictionary<SiESelectionTarget, SiCKeyGesture>();
        /// <summary>
        /// For each target, holds a mixed list of side panel and bagel item infos plus an enabled
        /// flag. A group can only be shown when an entry exists and its flag is true.
        /// </summary>
        private Dictionary<SiESelectionTarget, Tuple<IList, bool>> _dictTargetItems = new Dictionary<SiESelectionTarget, Tuple<IList, bool>>();
        /// <summary>
        /// Keyboard manager singleton captured when the instance is constructed; every subscription
        /// and prevent-key call goes through it.
        /// </summary>
        private SiCKeyboardManager _currentKeyboardManager = SiCKeyboardManager.Instance;

        /// <summary>
        /// Created lazily by InitInstance and never replaced afterwards.
        /// </summary>
        private static SiCFastInteractionBagelAdapter _instance;

        /// <summary>
        /// Group whose bagel is showing, or Unknown when none is. ShowBagel sets it before Create
        /// so that OnCreated can read it, and OnDeleting resets it.
        /// </summary>
        private SiESelectionTarget _currentSidePanelGroup = SiESelectionTarget.Unknown;
        /// <summary>
        /// True while the bagel was opened by the hold timeout. In that mode the release timeout
        /// closes the bagel, digit key-down watches slider changes, and Space on key-up toggles the
        /// remembered values.
        /// </summary>
        private bool _shownByKeyPressedTimeout = false;
        /// <summary>
        /// Key whose key-up opened the bagel in toggle mode. Releasing the same key again closes it
        /// without reopening. OnDeleted resets it to None.
        /// </summary>
        private Key _bagelShownWithCurrentKey = Key.None;
        /// <summary>
        /// When true on digit key-up, the item's command is not executed. It is set by a slider
        /// change during a hold-mode press, or directly on key-down outside hold mode, and cleared
        /// on every parsed key-up.
        /// </summary>
        private bool _sliderValueChanged = false;
        /// <summary>
        /// Selects which reset ToggleRemember performs next: origin when true, current when false.
        /// It is set to true after deletion and whenever a side panel item sends a response.
        /// </summary>
        private bool _resetOriginBagel;

        #endregion

        #region Constructor

        /// <summary>
        /// Reached only through InitInstance. Without a running application and main window,
        /// nothing is subscribed and Initialize never runs for this instance.
        /// </summary>
        private SiCFastInteractionBagelAdapter() : base()
        {
            if (System.Windows.Application.Current != null &&
                System.Windows.Application.Current.MainWindow != null)
            {
                Window mainWindow = System.Windows.Application.Current.MainWindow;

                // A window that is already loaded will not raise Loaded for this handler, so
                // initialization runs at once; otherwise it waits for the event.
                if (mainWindow.IsLoaded)
                {
                    Initialize();
                }
                else
                {
                    mainWindow.Loaded += MainWindow_Loaded;
                }

                // On unload the timeout and key-up subscriptions are removed and all stored group
                // items are cleared.
                mainWindow.Unloaded += MainWindow_Unloaded;
            }
        }

        #endregion

        #region Private methods - event handler

        /// <summary>
        /// Registers the group shortcuts first so that _dictGroupKey is filled before any keyboard
        /// event can reach the handlers that read it.
        /// </summary>
        private void Initialize()
        {
            InitializeShortcuts();

            _currentKeyboardManager.KeyPressedTimeout += CurrentKeyboardManager_KeyPressedTimeout;
            _currentKeyboardManager.KeyReleasedTimeout += CurrentKeyboardManager_KeyReleasedTimeout;
            _currentKeyboardManager.RealKeyUp += CurrentKeyboardManager_RealKeyUp;

            // Preview key events come from the main window when one exists, otherwise from the
            // keyboard manager; only one of the two sources is hooked.
            if (System.Windows.Application.Current != null &&
                System.Windows.Application.Current.MainWindow != null)
            {
                Window mainWindow = System.Windows.Application.Current.MainWindow;

                mainWindow.PreviewKeyDown += CurrentKeyboardManager_PreviewKeyDown;
                mainWindow.PreviewKeyUp += CurrentKeyboardManager_PreviewKeyUp;
            }
            else
            {
                _currentKeyboardManager.PreviewKeyDown += CurrentKeyboardManager_PreviewKeyDown;
                _currentKeyboardManager.PreviewKeyUp += CurrentKeyboardManager_PreviewKeyUp;
            }
        }

        /// <summary>
        /// Rebuilds the group-to-gesture map from the shortcut manager. Only targets allowed by the
        /// switch are looked up, and each found gesture key is registered with the keyboard manager
        /// through AddPreventKey.
        /// </summary>
        private void InitializeShortcuts()
        {
            _dictGroupKey.Clear();

            EProduct product = SiCApplicationInformationManager.Instance.ProductInfo.eProduct;
            SiCShortcutManager shortcutManager = SiCShortcutManager.Instance;

            foreach (SiESelectionTarget target in System.Enum.GetValues(typeof(SiESelectionTarget)))
            {
                // A break falls through to the gesture lookup and a continue skips the target. For
                // example, BagelTools is looked up only when the product is eSiRemote or
                // eDentalDesigner. Every target not listed here is skipped.
                switch (target)
                {
                    case SiESelectionTarget.ViewOptions:
                    case SiESelectionTarget.ModelOptions:
                    case SiESelectionTarget.Smile_Design:
                    case SiESelectionTarget.Smile_VolumeData:
                    case SiESelectionTarget.AcquisitionMode:
                    case SiESelectionTarget.AcquisitionOptions:
                    case SiESelectionTarget.ReconstructionOptions:
                    case SiESelectionTarget.AcquisitionAddAreas:
                        break;
                    case SiESelectionTarget.BagelTools:
                    case SiESelectionTarget.ViewObjects:
                    case SiESelectionTarget.AnalyzingTools:
                        if(!product.Equals(EProduct.eSiRemote) &&
                            !product.Equals(EProduct.eDentalDesigner))
                        {
                            continue;
                        }
                        break;
                    default:
                        continue;
                }

                SiCKeyGesture keyGesture = shortcutManager.GetGestureForKey(target);

                // Targets without a configured gesture are left out, so no key can open their
                // bagel.
                if (keyGesture != null)
                {
                    _dictGroupKey.Add(target, keyGesture);
                    _currentKeyboardManager.AddPreventKey(keyGesture.CurrentKey);
                }
            }
        }

        /// <summary>
        /// Returns false when the target has no stored items. Otherwise it returns the enabled flag
        /// given on the last AddTargetItems call for that target.
        /// </summary>
        private bool IsGroupEnabled(SiESelectionTarget sidePanelGroup)
        {
            bool isGroupEnabled = false;

            SiESelectionTarget sidePanelTarget = sidePanelGroup;

            if (_dictTargetItems.ContainsKey(sidePanelTarget))
            {
                isGroupEnabled = _dictTargetItems[sidePanelTarget].Item2;
            }

            return isGroupEnabled;
        }

        /// <summary>
        /// Does nothing when a bagel is already visible or the group is disabled. The group must be
        /// stored before Create, because OnCreated builds its items from _currentSidePanelGroup.
        /// </summary>
        private void ShowBagel(SiESelectionTarget sidePanelGroup)
        {
            if (!IsVisible &&
                IsGroupEnabled(sidePanelGroup))
            {
                // Locked while the bagel is shown; OnDeleted releases the lock again.
                SiCBagelManager.Instance.CancelCommand.LockMessageNotification = true;

                _currentSidePanelGroup = sidePanelGroup;

                Create();

                IsVisible = true;

                // Space is registered as a prevent key only while a bagel is shown; OnDeleted
                // removes it.
                _currentKeyboardManager.AddPreventKey(Key.Space);
            }
        }

        /// <summary>
        /// Deletes the bagel and clears IsVisible; a call while nothing is shown has no effect.
        /// </summary>
        private void CloseBagel()
        {
            if (IsVisible)
            {
                Delete();

                IsVisible = false;
            }
        }

        /// <summary>
        /// Toggle-mode entry point. Example: releasing the key for group A opens A. Releasing it
        /// again finds toShowBagel false, so the bagel only closes. Releasing group B's key while A
        /// is open closes A and opens B. Disabled groups are ignored entirely.
        /// </summary>
        private void ToggleBagel(SiESelectionTarget sidePanelGroup, Key currentKey)
        {
            if (IsGroupEnabled(sidePanelGroup))
            {
                // False only when this exact key opened the bagel that is currently shown, meaning
                // the press should close it.
                bool toShowBagel = !(_bagelShownWithCurrentKey == currentKey);

                if (IsVisible)
                {
                    CloseBagel();
                }

                if (toShowBagel)
                {
                    ShowBagel(sidePanelGroup);

                    _bagelShownWithCurrentKey = currentKey;
                }
            }
        }

        /// <summary>
        /// Translates a selection target into its group button; targets not listed return Unknown.
        /// The listed pairs mirror GroupButtonToSelectionTarget.
        /// </summary>
        private SiEGroupButton SelectionTargetToGroupButton(SiESelectionTarget target)
        {
            SiEGroupButton groupButton = SiEGroupButton.Unknown;

            switch (target)
            {
                case SiESelectionTarget.AcquisitionAddAreas:
                    groupButton = SiEGroupButton.AcquisitionAddAreas;
                    break;
                case SiESelectionTarget.AcquisitionMode:
                    groupButton = SiEGroupButton.AcquisitionMode;
                    break;
                case SiESelectionTarget.AcquisitionOptions:
                    groupButton = SiEGroupButton.AcquisitionOptions;
                    break;
                case SiESelectionTarget.ReconstructionOptions:
                    groupButton = SiEGroupButton.ReconstructionOptions;
                    break;
                case SiESelectionTarget.AcquisitionTools:
                    groupButton = SiEGroupButton.AcquisitionTools;
                    break;
                case SiESelectionTarget.AcquisitionUnlock:
                    groupButton = SiEGroupButton.AcquisitionUnlock;
                    break;
                case SiESelectionTarget.RestorationMode:
                    groupButton = SiEGroupButton.RestorationMode;
                    break;
                case SiESelectionTarget.AnalyzingTools:
                    groupButton = SiEGroupButton.AnalyzingTools;
                    break;
                case SiESelectionTarget.CursorDetails:
                    groupButton = SiEGroupButton.CursorDetails;
                    break;
                case SiESelectionTarget.Smile_Articulator:
                    groupButton = SiEGroupButton.Articulator;
                    break;
                case SiESelectionTarget.Smile_Design:
                    groupButton = SiEGroupButton.SmileDesign;
                    break;
                case SiESelectionTarget.Smile_VolumeData:
                    groupButton = SiEGroupButton.VolumeData;
                    break;
                case SiESelectionTarget.BagelTools:
                    groupButton = SiEGroupButton.BagelTools;
                    break;
                case SiESelectionTarget.ModelOptions:
                    groupButton = SiEGroupButton.ModelOptions;
                    break;
                case SiESelectionTarget.ViewObjects:
                    groupButton = SiEGroupButton.ViewObjects;
                    break;
                case SiESelectionTarget.ViewOptions:
                    groupButton = SiEGroupButton.ViewOptions;
                    break;
                case SiESelectionTarget.SmileDesignAction_SelectBridgeBase:
                    groupButton = SiEGroupButton.RestorationModeBridge;
                    break;
                case SiESelectionTarget.SmileDesignAction_SelectFullModel:
                    groupButton = SiEGroupButton.RestorationModeModel;
                    break;
                case SiESelectionTarget.SmileDesignAction_SelectSingleTooth:
                    groupButton = SiEGroupButton.RestorationModeSingle;
                    break;
            }

            return groupButton;
        }

        /// <summary>
        /// Inverse of SelectionTargetToGroupButton for the same pairs; unlisted buttons return
        /// Unknown.
        /// </summary>
        private SiESelectionTarget GroupButtonToSelectionTarget(SiEGroupButton groupButton)
        {
            SiESelectionTarget sidePanelTarget = SiESelectionTarget.Unknown;

            switch (groupButton)
            {
                case SiEGroupButton.ViewObjects:
                    sidePanelTarget = SiESelectionTarget.ViewObjects;
                    break;
                case SiEGroupButton.ViewOptions:
                    sidePanelTarget = SiESelectionTarget.ViewOptions;
                    break;
                case SiEGroupButton.AnalyzingTools:
                    sidePanelTarget = SiESelectionTarget.AnalyzingTools;
                    break;
                case SiEGroupButton.CursorDetails:
                    sidePanelTarget = SiESelectionTarget.CursorDetails;
                    break;
                case SiEGroupButton.AcquisitionTools:
                    sidePanelTarget = SiESelectionTarget.AcquisitionTools;
                    break;
                case SiEGroupButton.ModelOptions:
                    sidePanelTarget = SiESelectionTarget.ModelOptions;
                    break;
                case SiEGroupButton.BagelTools:
                    sidePanelTarget = SiESelectionTarget.BagelTools;
                    break;
                case SiEGroupButton.RestorationMode:
                    sidePanelTarget = SiESelectionTarget.RestorationMode;
                    break;
                case SiEGroupButton.AcquisitionMode:
                    sidePanelTarget = SiESelectionTarget.AcquisitionMode;
                    break;
                case SiEGroupButton.AcquisitionOptions:
                    sidePanelTarget = SiESelectionTarget.AcquisitionOptions;
                    break;
                case SiEGroupButton.ReconstructionOptions:
                    sidePanelTarget = SiESelectionTarget.ReconstructionOptions;
                    break;
                case SiEGroupButton.AcquisitionAddAreas:
                    sidePanelTarget = SiESelectionTarget.AcquisitionAddAreas;
                    break;
                case SiEGroupButton.AcquisitionUnlock:
                    sidePanelTarget = SiESelectionTarget.AcquisitionUnlock;
                    break;
                case SiEGroupButton.Articulator:
                    sidePanelTarget = SiESelectionTarget.Smile_Articulator;
                    break;
                case SiEGroupButton.SmileDesign:
                    sidePanelTarget = SiESelectionTarget.Smile_Design;
                    break;
                case SiEGroupButton.VolumeData:
                    sidePanelTarget = SiESelectionTarget.Smile_VolumeData;
                    break;
                case SiEGroupButton.RestorationModeSingle:
                    sidePanelTarget = SiESelectionTarget.SmileDesignAction_SelectSingleTooth;
                    break;
                case SiEGroupButton.RestorationModeBridge:
                    sidePanelTarget = SiESelectionTarget.SmileDesignAction_SelectBridgeBase;
                    break;
                case SiEGroupButton.RestorationModeModel:
                    sidePanelTarget = SiESelectionTarget.SmileDesignAction_SelectFullModel;
                    break;
            }

            return sidePanelTarget;
        }

        /// <summary>
        /// Finds the first bagel item whose ShortcutKey equals the number, logs the use, optionally
        /// executes its command and sets its sliding permission. It returns that item, or null when
        /// no item carries the number. For example, key D3 arrives here as 3.
        /// </summary>
        private SiCBagelItemModel NotifyShortcut(int shortcut, bool allowShortcut, bool onlyAllowShortcut)
        {
            SiCBagelItemModel targetItem = null;

            foreach (SiCBagelItemModel item in SiCBagelManager.Instance.Items)
            {
                if (item.ShortcutKey == shortcut)
                {
                    // log
                    SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("application", "shortcut", new
                    {
                        Shortcut = shortcut.ToString(),
                        CurrentModule = SiCLogger.ProductState?.ActiveSubSystem
                    });

                    // With onlyAllowShortcut true the item is only marked for sliding and its
                    // command is not executed.
                    if (!onlyAllowShortcut)
                    {
                        item.ExecuteCommand();
                    }

                    item.AllowSlidingByShortcut = allowShortcut;
                    targetItem = item;

                    break;
                }
            }

            return targetItem;
        }

        /// <summary>
        /// Alternates between two resets of all side panel items; other bagel items are untouched.
        /// Since OnDeleted sets the flag, the first toggle after opening resets to origin, the next
        /// to current, and so on.
        /// </summary>
        private void ToggleRemember()
        {
            if (_resetOriginBagel)
            {
                foreach (SiCBagelItemModel item in SiCBagelManager.Instance.Items)
                {
                    if (item is SiCSidePanelBagelItemModel)
                    {
                        (item as SiCSidePanelBagelItemModel).ResetOrigin();
                    }
                }

                _resetOriginBagel = false;
            }
            else
            {
                foreach (SiCBagelItemModel item in SiCBagelManager.Instance.Items)
                {
                    if (item is SiCSidePanelBagelItemModel)
                    {
                        (item as SiCSidePanelBagelItemModel).ResetCurrent();
                    }
                }

                _resetOriginBagel = true;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Drops the stored items for the key's target, after which IsGroupEnabled reports false
        /// for it. Unknown targets are ignored.
        /// </summary>
        public void RemoveTargetItems(SiCSelectionListKey targetKey)
        {
            SiESelectionTarget sidePanelTarget = targetKey.GetTarget();

            if (_dictTargetItems.ContainsKey(sidePanelTarget))
            {
                _dictTargetItems.Remove(sidePanelTarget);
            }
        }

        /// <summary>
        /// Copies the display fields from source into destination. Nullable flags are copied only
        /// when the source has a value. Group fields, sort index, highlight, item type and range
        /// info are always overwritten. Side panel extras are merged only when both infos are side
        /// panel infos.
        /// </summary>
        private void MergeInfo(SiSListItemInfoBase destination, SiSListItemInfoBase source)
        {
            if (source.isEnabled != null)
            {
                destination.isEnabled = source.isEnabled;
            }

            if (source.isVisible != null)
            {
                destination.isVisible = source.isVisible;
            }

            if (source.isSelected != null)
            {
                destination.isSelected = source.isSelected;
            }

            destination.m_eGroupMode = source.m_eGroupMode;
            destination.m_sGroupDescription = source.m_sGroupDescription;
            destination.m_sGroupID = source.m_sGroupID;
            destination.m_uiSortIndex = source.m_uiSortIndex;
            destination.m_bHighlight = source.m_bHighlight;

            if (destination is SiSSidePanelItemInfo && source is SiSSidePanelItemInfo)
            {
                SiSSidePanelItemInfo destinationInfo = destination as SiSSidePanelItemInfo;
                SiSSidePanelItemInfo sourceInfo = source as SiSSidePanelItemInfo;

                if (sourceInfo.m_hasSlider != null)
                {
                    destinationInfo.m_hasSlider = sourceInfo.m_hasSlider;
                }

                if (sourceInfo.m_hasToggle != null)
                {
                    destinationInfo.m_hasToggle = sourceInfo.m_hasToggle;
                }

                if (sourceInfo.m_toggleValue != null)
                {
                    destinationInfo.m_toggleValue = sourceInfo.m_toggleValue;
                }

                destinationInfo.m_eSidePanelItemType = sourceInfo.m_eSidePanelItemType;
                destinationInfo.m_rangeInfo = sourceInfo.m_rangeInfo;
            }
        }
        
        /// <summary>
        /// Stores or updates the item infos of a target. On the first call the caller's list object
        /// itself is stored, and later calls edit that list in place. Side panel infos act by
        /// message action; bagel infos replace matches of the same type. The enabled flag is
        /// replaced on every call. A visible bagel then pushes its group's infos to live items.
        /// </summary>
        public void AddTargetItems(SiCSelectionListKey targetKey, IList items, bool enabled)
        {
            SiESelectionTarget sidePanelTarget = targetKey.GetTarget();

            if (_dictTargetItems.ContainsKey(sidePanelTarget))
            {
                IList displayInfoList = _dictTargetItems[sidePanelTarget].Item1;
                // Both views are lazy OfType filters over displayInfoList, so they reflect
                // removals made below.
                IEnumerable<SiSSidePanelItemInfo> sidePanelProperties = displayInfoList.OfType<SiSSidePanelItemInfo>();
                IEnumerable<SiSBagelItemInfo> bagelItemProperties = displayInfoList.OfType<SiSBagelItemInfo>();

                foreach (object item in items)
                {
                    if (item is SiSSidePanelItemInfo)
                    {
                        SiSSidePanelItemInfo info = item as SiSSidePanelItemInfo;
                        // Ends as the full-list index of the lowest-positioned match. Example:
                        // matches at list positions 1 and 4 are removed as 4 then 1, so oldIndex
                        // is 1 and the update is inserted there.
                        int oldIndex = -1;

                        // The loop walks backwards because matches are removed from
                        // displayInfoList while iterating. sidePanelProperties is a lazy OfType
                        // view over that same list, so Count and ElementAt are re-evaluated after
                        // each removal. The index i is an index within the filtered view, so the
                        // insert position is taken from the full list before each removal.
                        for (int i = sidePanelProperties.Count() - 1; i >= 0; i--)
                        {
                            SiSSidePanelItemInfo displayInfo = sidePanelProperties.ElementAt(i);

                            if (displayInfo.m_eSidePanelItemType == (item as SiSSidePanelItemInfo).m_eSidePanelItemType)
                            {
                                // Delete and Update remove every matching entry, and Merge edits
                                // each match in place. Any other action leaves the list unchanged
                                // for this info.
                                if (info.eMsgAction == SiEMessageAction.Delete ||
                                    info.eMsgAction == SiEMessageAction.Update)
                                {
                                    oldIndex = displayInfoList.IndexOf(displayInfo);
                                    displayInfoList.Remove(displayInfo);
                                }
                                else if (info.eMsgAction == SiEMessageAction.Merge)
                                {
                                    MergeInfo(displayInfo, info);
                                }
                            }
                        }

                        // Only Update adds the new info, at the earliest removed position or at
                        // the end when nothing matched.
                        if (info.eMsgAction == SiEMessageAction.Update)
                        {
                            if (oldIndex < 0)
                            {
                                displayInfoList.Add(item);
                            }
                            else
                            {
                                displayInfoList.Insert(oldIndex, item);
                            }
                        }
                    }
                    else if (item is SiSBagelItemInfo)
                    {
                        SiSBagelItemInfo info = item as SiSBagelItemInfo;
                        // Bagel item infos remove every entry of the same item type regardless of
                        // the message action.
                        int oldIndex = -1;

                        for (int i = bagelItemProperties.Count() - 1; i >= 0; i--)
                        {
                            SiSBagelItemInfo displayInfo = bagelItemProperties.ElementAt(i);

                            if (displayInfo.m_eBagelItemType == (item as SiSBagelItemInfo).m_eBagelItemType)
                            {
                                oldIndex = displayInfoList.IndexOf(displayInfo);
                                displayInfoList.Remove(displayInfo);
                            }
                        }

                        // Every action except Delete re-adds the info, at the earliest removed
                        // position or appended when there was no match.
                        if (info.eMsgAction != SiEMessageAction.Delete)
                        {
                            if (oldIndex < 0)
                            {
                                displayInfoList.Add(item);
                            }
                            else
                            {
                                displayInfoList.Insert(oldIndex, item);
                            }
                        }
                    }
                }

                // A Tuple is immutable, so the entry is replaced to carry the new enabled flag
                // alongside the same edited list.
                _dictTargetItems.Remove(sidePanelTarget);
                _dictTargetItems.Add(sidePanelTarget, new Tuple<IList, bool>(displayInfoList, enabled));
            }
            else
            {
                _dictTargetItems.Add(sidePanelTarget, new Tuple<IList, bool>(items, enabled));
            }

            // Live refresh covers only the group being shown, even if a different target was just
            // updated. Infos with no matching live item are skipped, and nothing new is added to
            // the bagel.
            if (IsVisible)
            {
                SiESelectionTarget sidePanelGroup = _currentSidePanelGroup;

                if (_dictTargetItems.ContainsKey(sidePanelGroup))
                {
                    IList displayInfoList = _dictTargetItems[sidePanelGroup].Item1;

                    foreach (object info in displayInfoList)
                    {
                        SiISelectionListItem item = null;
                        object itemType = null;

                        if (info is SiSSidePanelItemInfo)
                        {
                            itemType = (info as SiSSidePanelItemInfo).m_eSidePanelItemType;
                        }
                        else if (info is SiSBagelItemInfo)
                        {
                            itemType = (info as SiSBagelItemInfo).m_eBagelItemType;
                        }

                        foreach (object i in SiCBagelManager.Instance.Items)
                        {
                            object iType = null;

                            if (i is SiCSidePanelBagelItemModel)
                            {
                                iType = (i as SiCSidePanelBagelItemModel).SidePanelItemType;
                            }
                            else if (i is SiCBagelItemModel)
                            {
                                iType = (i as SiCBagelItemModel).BagelItemType;
                            }

                            // Types are compared by their ToString names, so a side panel item
                            // type and a bagel item type of different enums match when their names
                            // are equal.
                            if (itemType != null && iType != null && itemType.ToString() == iType.ToString())
                            {
                                item = i as SiISelectionListItem;
                                break;
                            }
                        }

                        if (item != null)
                        {
                            item.Update(info);
                        }
                    }
                }
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Every bagel made by this adapter uses the FastInteractionBagel target key with the
        /// default kind.
        /// </summary>
        protected override SiCSelectionListKey CreateMenuKey()
        {
            return new SiCSelectionListKey(SiESelectionTarget.FastInteractionBagel, SiESelectionTargetKind.Default);
        }

        /// <summary>
        /// Builds item models from the stored list of the current group, in list order. Only infos
        /// whose isVisible has a value of true are used, so a null visibility hides an item. Groups
        /// without stored items yield no items here.
        /// </summary>
        protected override void OnCreated(SiCBagelManager bagelModel, SiSMessageGUISelectionListData data)
        {
            SiESelectionTarget sidePanelTarget = _currentSidePanelGroup;

            if (_dictTargetItems.Keys.Contains(sidePanelTarget))
            {
                IList displayInfoList = _dictTargetItems[sidePanelTarget].Item1;

                foreach (object info in displayInfoList)
                {
                    if (info is SiSSidePanelItemInfo)
                    {
                        SiSSidePanelItemInfo sidePanelInfo = info as SiSSidePanelItemInfo;

                        if (sidePanelInfo.isVisible != null &&
                            sidePanelInfo.isVisible.Value)
                        {
                            // Ids continue from the current item count, so in an empty bagel the
                            // first item gets 1, the next 2, and so on.
                            SiCSidePanelBagelItemModel sidePanelItem = new SiCSidePanelBagelItemModel(bagelModel.Items.Count + 1, sidePanelTarget);
                            sidePanelItem.Update(sidePanelInfo);
                            // The info is saved as the origin that ResetOrigin later returns to.
                            // ResponseSent is subscribed here and removed again in OnDeleting.
                            sidePanelItem.SaveInfoAsOrigin(sidePanelInfo);
                            sidePanelItem.ResponseSent += SidePanelBagelItemModels_ResponseSent;

                            bagelModel.Items.Add(sidePanelItem);
                        }
                    }
                    else if (info is SiSBagelItemInfo)
                    {
                        SiSBagelItemInfo bagelItemInfo = info as SiSBagelItemInfo;

                        if (bagelItemInfo.isVisible != null &&
                            bagelItemInfo.isVisible.Value)
                        {
                            SiCBagelItemModel bagelItem = new SiCBagelItemModel(bagelModel.Items.Count + 1, false);
                            bagelItem.Update(bagelItemInfo);

                            bagelModel.Items.Add(bagelItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets the per-showing state. _resetOriginBagel is set to true so the first Space after
        /// the next opening resets items to origin, and the Space prevent key and the cancel
        /// notification lock set in ShowBagel are released.
        /// </summary>
        protected override void OnDeleted()
        {
            _bagelShownWithCurrentKey = Key.None;
            _resetOriginBagel = true;
            _currentKeyboardManager.RemovePreventKey(Key.Space);

            SiCBagelManager.Instance.CancelCommand.LockMessageNotification = false;
        }

        /// <summary>
        /// Clears the current group and detaches the ResponseSent handlers added in OnCreated, so
        /// deleted items no longer change _resetOriginBagel.
        /// </summary>
        protected override void OnDeleting()
        {
            _currentSidePanelGroup = SiESelectionTarget.Unknown;

            foreach (SiCBagelItemModel item in SiCBagelManager.Instance.Items)
            {
                if (item is SiCSidePanelBagelItemModel)
                {
                    (item as SiCSidePanelBagelItemModel).ResponseSent -= SidePanelBagelItemModels_ResponseSent;
                }
            }
        }

        protected override void OnCreating(SiSMessageGUISelectionListData data, SiEMessageAction itemAction)
        {
        }

        #endregion

        #region Event handler

        /// <summary>
        /// Hold-mode opening. It runs only while hidden, with exactly one key pressed and no
        /// modifiers. The first group whose gesture key matches is shown. The hold flag records
        /// whether the bagel actually appeared, which stays false when the group is disabled.
        /// </summary>
        private void CurrentKeyboardManager_KeyPressedTimeout(object sender, SiCKeyPressedTimoutEventArgs args)
        {
            if (!IsVisible)
            {
                ReadOnlyCollection<Key> pressedKeys = args.PressedKeys;

                if (pressedKeys != null &&
                    pressedKeys.Count == 1 &&
                    Keyboard.Modifiers == ModifierKeys.None)
                {
                    foreach (KeyValuePair<SiESelectionTarget, SiCKeyGesture> keyPair in _dictGroupKey)
                    {
                        if (keyPair.Value != null &&
                            keyPair.Value.CurrentKey == args.PressedKeys[0])
                        {
                            ShowBagel(keyPair.Key);
                            _shownByKeyPressedTimeout = IsVisible;

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes the bagel only when it was opened by the hold timeout; a bagel opened by toggle
        /// stays open.
        /// </summary>
        private void CurrentKeyboardManager_KeyReleasedTimeout(object sender, KeyEventArgs e)
        {
            if (IsVisible &&
                _shownByKeyPressedTimeout)
            {
                _shownByKeyPressedTimeout = false;
                CloseBagel();
            }
        }

        /// <summary>
        /// A plain key-up of a group key toggles that group. Any other key-up while visible is
        /// treated as an item shortcut: the key name minus its first character must parse as a
        /// number, so D3 gives 3 and F5 gives 5, while NumPad3 does not parse. A matching item's
        /// command is executed.
        /// </summary>
        private void CurrentKeyboardManager_RealKeyUp(object sender, KeyEventArgs e)
        {
            bool isSidePanelGroupShortcut = false;

            foreach (KeyValuePair<SiESelectionTarget, SiCKeyGesture> keyPair in _dictGroupKey)
            {
                if (keyPair.Value != null &&
                    keyPair.Value.CurrentKey == e.Key &&
                    Keyboard.Modifiers == ModifierKeys.None)
                {
                    ToggleBagel(keyPair.Key, e.Key);
                    isSidePanelGroupShortcut = true;

                    break;
                }
            }

            if (!isSidePanelGroupShortcut &&
                IsVisible)
            {
                string shortcutKey = e.Key.ToString();

                // Single-character key names such as A are never shortcuts.
                if (shortcutKey.Length > 1)
                {
                    int shortcut;

                    if (int.TryParse(shortcutKey.Substring(1), out shortcut))
                    {
                        NotifyShortcut(shortcut, false, false);
                    }
                }

                // In toggle mode Space alternates the remembered values here. In hold mode
                // PreviewKeyUp handles Space instead.
                if (e.Key == Key.Space)
                {
                    ToggleRemember();
                }
            }
        }

        /// <summary>
        /// While visible, a key like D4 only marks item 4 for sliding, without executing it. Keys
        /// like F4 are excluded by the D check. In hold mode with a found item, slider changes are
        /// watched. Otherwise the slider flag is set at once, so PreviewKeyUp will not execute the
        /// command.
        /// </summary>
        private void CurrentKeyboardManager_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (IsVisible)
            {
                string shortcutKey = e.Key.ToString();

                if (shortcutKey.Length > 1)
                {
                    int shortcut = -1;

                    if (int.TryParse(shortcutKey.Substring(1), out shortcut) &&
                        shortcutKey.Contains("D"))
                    {
                        SiCBagelItemModel targetItem = NotifyShortcut(shortcut, true, true);

                        if (targetItem != null && _shownByKeyPressedTimeout)
                        {
                            //avoid multiple subscribes
                            targetItem.PropertyChanged -= NotifiedBagelItemModel_PropertyChanged;
                            // The handler sets _sliderValueChanged if the item's SliderValue
                            // changes before the key is released.
                            targetItem.PropertyChanged += NotifiedBagelItemModel_PropertyChanged;

                            return;
                        }
                        else
                        {
                            _sliderValueChanged = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// While visible, a parsed key-up ends sliding for the matching item and executes its
        /// command unless the slider flag is set. Example: in hold mode, press D2, move the slider
        /// and release, and item 2 is not executed; press and release without moving it, and the
        /// command runs. The watcher is detached and the flag cleared either way.
        /// </summary>
        private void CurrentKeyboardManager_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (IsVisible)
            {
                string shortcutKey = e.Key.ToString();

                if (shortcutKey.Length > 1)
                {
                    int shortcut = -1;

                    if (int.TryParse(shortcutKey.Substring(1), out shortcut))
                    {
                        SiCBagelItemModel targetItem = NotifyShortcut(shortcut, false, _sliderValueChanged);

                        if (targetItem != null)
                        {
                            targetItem.PropertyChanged -= NotifiedBagelItemModel_PropertyChanged;
                        }

                        _sliderValueChanged = false;
                    }
                }

                // Space toggles the remembered values here only in hold mode; in toggle mode
                // RealKeyUp does it.
                if (e.Key == Key.Space &&
                    _shownByKeyPressedTimeout)
                {
                    ToggleRemember();
                }
            }
        }

        /// <summary>
        /// Removes the three keyboard manager subscriptions and clears all stored items, so no
        /// group counts as enabled afterwards.
        /// </summary>
        private void MainWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            _currentKeyboardManager.KeyPressedTimeout -= CurrentKeyboardManager_KeyPressedTimeout;
            _currentKeyboardManager.KeyReleasedTimeout -= CurrentKeyboardManager_KeyReleasedTimeout;
            _currentKeyboardManager.RealKeyUp -= CurrentKeyboardManager_RealKeyUp;

            _dictTargetItems.Clear();
        }

        /// <summary>
        /// Deferred initialization for a main window that was not yet loaded when the instance was
        /// constructed.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Initialize();
        }

        /// <summary>
        /// Attached only during a hold-mode digit press. A SliderValue change marks the press as a
        /// slider adjustment so that its key-up does not execute the item.
        /// </summary>
        private void NotifiedBagelItemModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SliderValue")
            {
                _sliderValueChanged = true;
            }
        }

        /// <summary>
        /// After any side panel item sends a response, the next Space resets all side panel items
        /// to their origin.
        /// </summary>
        private void SidePanelBagelItemModels_ResponseSent(object sender, EventArgs e)
        {
            _resetOriginBagel = true;
        }

        #endregion

        #region Accessor

        /// <summary>
        /// Creates the instance on first access and returns the same one afterwards.
        /// </summary>
        public static SiCFastInteractionBagelAdapter Instance
        {
            get
            {
                InitInstance();
                return _instance;
            }
        }

        #endregion

        /// <summary>
        /// Constructs the singleton on the first call; later calls leave the existing instance
        /// unchanged.
        /// </summary>
        internal static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCFastInteractionBagelAdapter();
            }
        }
    }
}
