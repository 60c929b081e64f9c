/*
 * Wraps one list item info record as a side-panel view model. The abstract GetIdentifier supplies
 * the key from which the description, icon, geometry, automation id, tooltip and perf-probe id are
 * derived, and derived adapters override the virtual defaults. When ItemInfo is replaced or
 * updated, the class raises notifications for the derived properties. A PropertyChanged handler
 * turns each IsChecked notification into the IsCheckedChanged event and each Description
 * notification into a ToolTip notification. An optional performance probe is keyed by the
 * identifier at construction, started by RunPerfProbe and ended by ListUpdateCompleted. Adapters
 * sort by SortIndex and match incoming infos by identifier equality.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.ViewModel.SidePanel.Items;
using SiCommonResources;
using FenraNo;
using FenraNo.Manager;
using FenraNo.CustomControls;
using FenraNo.Automation;
using SiCommonGUI.Managers;
using System.Linq;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    [DebuggerDisplay("{this.GetType().Name}:(Identifier={Identifier}, RangeInfo={RangeInfo}, IsChecked={IsChecked}, AutomationId={AutomationId}, ItemInfo={ItemInfo})")]
    public abstract class SiCListItemInfoAdapterViewModel<TListItemInfo> : SiCListItemInfoViewModel<TListItemInfo>,
                                                                           SiIListItemInfoAdapterViewModel, SiIAutomationIdProvider, SiIMonolithicList
                                                                           where TListItemInfo : SiSListItemInfoBase
    {
        #region Identification
        /// <summary>
        /// The only source the SelectionTarget getter reads.
        /// </summary>
        public SiCSelectionListKey SelectionListKey
        {
            get;
            set;
        }

        /// <summary>
        /// Read from SelectionListKey.GetTarget(); without a key the getter yields the enum's zero
        /// value.
        /// </summary>
        public SiESelectionTarget SelectionTarget
        {
            get
            {
                if (SelectionListKey != null)
                {
                    return SelectionListKey.GetTarget();
                }
                return 0;
            }
            set
            {
                m_selectionTarget = value;
            }
        }

        /// <summary>
        /// Defaults to the enum's zero value; derived adapters such as the admin adapter return a
        /// specific kind per tool-aid function.
        /// </summary>
        public virtual SiESelectionTargetKind SelectionTargetKind
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Computed on every read from the current ItemInfo, so it follows ItemInfo replacements;
        /// OnItemInfoChanged raises its notification.
        /// </summary>
        public virtual object Identifier
        {
            get
            {
                return GetIdentifier(ItemInfo);
            }
        }

        /// <summary>
        /// The result must identify the item through Equals, because DoesInfoMatch compares results
        /// that way, and its ToString builds AutomationId and the perf-probe id. When probing is
        /// enabled it is also called from the constructor, before a derived constructor body has
        /// run.
        /// </summary>
        protected abstract object GetIdentifier(TListItemInfo info);

        public abstract SiCSidePanelItemViewModel GetSidePanelItemVM();

        public abstract void FillResponseData(VelleVan.Consts.SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, VelleVan.Consts.SiSRangeInfo newRangeInfo);

        #endregion

        #region Visualisation

        /// <summary>
        /// A description getter passed to the constructor takes precedence. Otherwise the key comes
        /// from the format and Identifier: for example, format "IDS_SidePanel_{0}" with Identifier
        /// Foo looks up "IDS_SidePanel_Foo".
        /// </summary>
        public virtual string Description
        {
            get
            {
                if (_descriptionGetter != null)
                {
                    return _descriptionGetter(ItemInfo);
                }

                return SiCSidePanelHelper.GetApplicationStringResource(_descriptionResourceKeyFormat, this.Identifier);
            }
        }

        public virtual string Header
        {
            get
            {
                return string.Empty;
            }
        }

        public virtual ImageSource Icon
        {
            get
            {
                return SiCSidePanelHelper.GetApplicationImageResource(_iconResourceKeyFormat, Identifier);
            }
        }

        /// <summary>
        /// Looks up "FLAT_SidePanel_" followed by the identifier's string form; the icon format
        /// given to the constructor plays no part.
        /// </summary>
        public virtual Geometry IconGeometry
        {
            get
            {
                return SiCSidePanelHelper.GetApplicationGeometryResource(string.Format("FLAT_SidePanel_{0}", this.Identifier));
            }
        }

        public virtual bool IsIconGeometry
        {
            get
            {
                return false;
            }
        }

        public virtual object IconOverlay
        {
            get
            {
                return SiEAddOn.NONE;
            }
        }

        public virtual bool ProvidesIcon
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Mirrors Description; the PropertyChanged handler raises ToolTip whenever Description is
        /// raised, so the two stay in step.
        /// </summary>
        public virtual object ToolTip
        {
            get
            {
                return Description;
            }
        }

        public virtual bool IsToolTipAvailable
        {
            get
            {
                return false;
            }
        }

        public virtual bool? IsChecked
        {
            get
            {
                return IsSelected;
            }
        }

        public virtual VelleVan.Consts.SiSRangeInfo RangeInfo
        {
            get
            {
                return null;
            }
        }
        #endregion

        #region Missing IAutomationIdProvider

        /// <summary>
        /// Falls back to the literal "&lt;Unknown&gt;" when there is no identifier, so a null
        /// identifier still yields a string.
        /// </summary>
        public virtual string AutomationId
        {
            get
            {
                if (Identifier != null)
                {
                    return Identifier.ToString();
                }
                return "<Unknown>";
            }
        }
        #endregion

        #region SiCAddInListItemInfoAdapterViewModel

        public virtual TextAlignment TextOrientation
        {
            get
            {
                return TextAlignment.Left;
            }
        }

        public virtual Orientation GroupOrientation
        {
            get
            {
                return Orientation.Vertical;
            }
        }

        /// <summary>
        /// True only for that exact group mode. Update re-raises this property and
        /// CanGroupCollapseToSelection whenever an update's group mode is anything other than
        /// DO_NOT_TOUCH.
        /// </summary>
        public virtual bool GroupCollapsedToSelection
        {
            get
            {
                return ItemInfo.m_eGroupMode == SiEGroupMode.SI_GROUPMODE_COLLAPSED_TO_SELECTION;
            }
        }

        public virtual bool CanGroupCollapseToSelection
        {
            get
            {
                return ItemInfo.m_eGroupMode == SiEGroupMode.SI_GROUPMODE_CAN_COLLAPSE_TO_SELECTION;
            }
        }

        public virtual object ShortcutIdentifier
        {
            get
            {
                return Identifier;
            }
        }

        public virtual bool IsVisibleInCompactView
        {
            get
            {
                return true;
            }

            // Assignments are ignored, so the getter keeps returning true.
            set
            {
                // do nothing here
            }

        }

        /// <summary>
        /// Only an item whose info is an SiSListInfo with m_tsIsIndented set to true is indented;
        /// other info types and an unset value give false.
        /// </summary>
        public virtual bool IsIndented
        {
            get
            {
                var itemInfoAsListInfo = ItemInfo as SiSListInfo;
                if (itemInfoAsListInfo == null ||
                    !itemInfoAsListInfo.m_tsIsIndented.HasValue)
                {
                    return false;
                }

                return itemInfoAsListInfo.m_tsIsIndented.Value;
            }
        }

        public virtual bool IsMandatory
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region Grouping, separators and tooltips
        #region Group Special
        /// <summary>
        /// Case-sensitive substring test on GroupId. For example, GroupId "TOP_HEADER_BOTTOM" makes
        /// both IsHeaderGroup and IsBottomGroup true; a null GroupId gives false.
        /// </summary>
        public virtual bool IsHeaderGroup
        {
            get
            {
                return GroupId == null ? false : GroupId.Contains("HEADER");
            }
        }

        public virtual bool IsBottomGroup
        {
            get
            {
                return GroupId == null ? false : GroupId.Contains("BOTTOM");
            }
        }

        public virtual bool IsFooterGroup
        {
            get
            {
                return GroupId == null ? false : GroupId.Contains("FOOTER");
            }
        }

        #endregion
        public virtual bool IsSeparatorHidden
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsSeparatedFromTopGroup => false;

        public virtual bool IsSeparatedFromBottomGroup => false;

        public virtual bool IsSeparatedFromRightGroup => false;

        public virtual SiESidePanelItemGroup SidePanelItemGroup => SiESidePanelItemGroup.NONE;

        /// <summary>
        /// False while SidePanelItemGroup keeps its default of NONE.
        /// </summary>
        public bool HasSidePanelItemGroup => SidePanelItemGroup != SiESidePanelItemGroup.NONE;

        /// <summary>
        /// Whether the item's own tooltip source is used; false leaves the tooltip to the base.
        /// </summary>
        public virtual bool IsToolTipEnabled => false;

        public virtual bool ShowDisabledToolTip => false;
        #endregion

        /// <summary>
        /// Raised on every IsChecked notification, not only when the value differs. For example,
        /// Update raises IsChecked whenever the update carries a selection value.
        /// </summary>
        public event System.EventHandler IsCheckedChanged;

        protected virtual void OnIsCheckedChanged()
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot leave a null delegate to invoke.
            EventHandler handler = IsCheckedChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private string _descriptionResourceKeyFormat;
        private string _iconResourceKeyFormat;
        /// <summary>
        /// When set, it takes precedence over _descriptionResourceKeyFormat in Description.
        /// </summary>
        private Func<TListItemInfo, string> _descriptionGetter;
        private SiESelectionTarget m_selectionTarget;

        /// <summary>
        /// Key is the probe id and Value marks whether a Begin is outstanding. The default pair has
        /// a null key, which turns RunPerfProbe and StopPerfProbe into no-ops.
        /// </summary>
        private KeyValuePair<string, bool> _perfProbeKey;

        /// <summary>
        /// Supplies the default formats "IDS_SidePanel_{0}" and "IDI_SidePanel_{0}" through the
        /// three-argument constructor.
        /// </summary>
        protected SiCListItemInfoAdapterViewModel(TListItemInfo itemInfo) : this(itemInfo, "IDS_SidePanel_{0}", "IDI_SidePanel_{0}")
        {
            initPerfProbe();
        }

        protected SiCListItemInfoAdapterViewModel(TListItemInfo itemInfo, string descriptionResourceKeyFormat, string iconResourceKeyFormat) : base(itemInfo)
        {
            _descriptionResourceKeyFormat = descriptionResourceKeyFormat;
            _iconResourceKeyFormat = iconResourceKeyFormat;
            initPerfProbe();
            RegisterForPropertyChanged();
        }

        /// <summary>
        /// Only this constructor subscribes to the static culture-change event. Cleanup must be
        /// called to drop that subscription; until then the static event keeps this instance
        /// reachable.
        /// </summary>
        protected SiCListItemInfoAdapterViewModel(TListItemInfo itemInfo, Func<TListItemInfo, string> descriptionGetter, string iconResourceKeyFormat = null) : base(itemInfo)
        {
            _descriptionGetter = descriptionGetter;
            _iconResourceKeyFormat = iconResourceKeyFormat;
            initPerfProbe();
            RegisterForPropertyChanged();
            SiCLanguageManager.CultureChanged += HandleCultureChanged;
        }

        public virtual void ListUpdateStarted() { }
        /// <summary>
        /// Ends a probe begun by RunPerfProbe once the list has finished updating.
        /// </summary>
        public virtual void ListUpdateCompleted()
        {
            StopPerfProbe();
        }
        public virtual void Cleanup()
        {
            SiCLanguageManager.CultureChanged -= HandleCultureChanged;
        }

        /// <summary>
        /// Returns false when info is null or of another type. Otherwise it compares identifiers
        /// with Equals, so the current item's identifier must be non-null.
        /// </summary>
        public virtual bool DoesInfoMatch(SiSListItemInfoBase info)
        {
            bool matches = false;

            TListItemInfo listInfo = info as TListItemInfo;
            if (listInfo != null)
            {
                var Id = GetIdentifier(ItemInfo);
                var newId = GetIdentifier(listInfo);
                matches = Id.Equals(newId);
            }
            return matches;
        }

        /// <summary>
        /// Notifies bindings of the properties computed from ItemInfo; the Description notification
        /// also triggers ToolTip through the PropertyChanged handler.
        /// </summary>
        protected override void OnItemInfoChanged(TListItemInfo oldValue, TListItemInfo newValue)
        {
            base.OnItemInfoChanged(oldValue, newValue);

            OnPropertyChanged("Identifier");
            OnPropertyChanged("Description");
            OnPropertyChanged("Icon");

            OnPropertyChanged("IsChecked");
            OnPropertyChanged("RangeInfo");
        }

        /// <summary>
        /// Raises IsChecked only when the update carries a selection value, and the group
        /// properties only when the update sets a group mode other than DO_NOT_TOUCH.
        /// </summary>
        public override void Update(TListItemInfo updateInfo)
        {
            base.Update(updateInfo);

            if (updateInfo.isSelected.HasValue)
            {
                OnPropertyChanged("IsChecked");
            }

            if (updateInfo.m_eGroupMode != SiEGroupMode.SI_GROUPMODE_DO_NOT_TOUCH)
            {
                OnPropertyChanged("GroupCollapsedToSelection");
                OnPropertyChanged("CanGroupCollapseToSelection");
            }
        }

        private void RegisterForPropertyChanged()
        {
            // Runs for notifications raised on this instance, including those raised from inside
            // the handler, such as ToolTip.
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "IsChecked")
                {
                    OnIsCheckedChanged();
                }
                else if (e.PropertyName == nameof(SiCListItemInfoAdapterViewModel<TListItemInfo>.Description))
                {
                    OnPropertyChanged(nameof(SiCListItemInfoAdapterViewModel<TListItemInfo>.ToolTip));
                }
            };
        }

        /// <summary>
        /// Re-raising Description makes bindings re-read the localized text, and the handler then
        /// raises ToolTip too.
        /// </summary>
        private void HandleCultureChanged(object sender, CultureChangeEventArgs e)
        {
            OnPropertyChanged(nameof(SiCListItemInfoAdapterViewModel<TListItemInfo>.Description));
        }

        public virtual void HandleSelectionWithinSidePanelChanged(IEnumerable<SiCSidePanelItemViewModel> selectedItems)
        {
        }

        SiSListItemInfoBase SiIListItemInfoAdapterViewModel.ItemInfo
        {
            get
            {
                return ItemInfo;
            }
        }

        /// <summary>
        /// An info of another type arrives at Update as null through the as cast.
        /// </summary>
        void SiIListItemInfoAdapterViewModel.Update(SiSListItemInfoBase itemInfo)
        {
            this.Update(itemInfo as TListItemInfo);
        }

        /// <summary>
        /// Orders by SortIndex, and a null other sorts before this instance. For example, SortIndex
        /// 2 against 5 gives a negative result, so this item comes first.
        /// </summary>
        public virtual int CompareTo(SiIListItemInfoAdapterViewModel other)
        {
            if (other == null)
            {
                return 1;
            }

            return SortIndex.CompareTo(other.SortIndex);
        }

        /// <summary>
        /// Objects that are not adapters become null through the cast, so this instance compares as
        /// greater (result 1).
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            return this.CompareTo(obj as SiIListItemInfoAdapterViewModel);
        }

        /// <summary>
        /// Runs only when probing is enabled and Identifier is non-null. It builds an id in group
        /// "UI:Tools" from the identifier's string and stores it with the running flag false.
        /// </summary>
        private void initPerfProbe()
        {
            if (SiCAPIPerformanceProbe.IsPerformanceProbeEnabled && this.Identifier != null)
            {
                using (SiCPPIdAPI id = new SiCPPIdAPI())
                {
                    _perfProbeKey = new KeyValuePair<string, bool>(id.Grp("UI:Tools").Id(this.Identifier.ToString()).ToString(), false);
                }
            }
        }

        public void RunPerfProbe()
        {
            if (SiCAPIPerformanceProbe.IsPerformanceProbeEnabled && !String.IsNullOrEmpty(_perfProbeKey.Key))
            {
                // The running flag is set before Begin so that the matching StopPerfProbe will
                // call End.
                _perfProbeKey = new KeyValuePair<string, bool>(_perfProbeKey.Key, true);
                SiCAPIPerformanceProbe.Begin(_perfProbeKey.Key, true);
            }
        }

        /// <summary>
        /// Ends only a probe that RunPerfProbe started. Repeated calls after the first do nothing,
        /// because the flag is cleared before End.
        /// </summary>
        public void StopPerfProbe()
        {
            if (SiCAPIPerformanceProbe.IsPerformanceProbeEnabled && !String.IsNullOrEmpty(_perfProbeKey.Key) && _perfProbeKey.Value)
            {
                _perfProbeKey = new KeyValuePair<string, bool>(_perfProbeKey.Key, false);
                SiCAPIPerformanceProbe.End(_perfProbeKey.Key, false);
            }
        }
    }

    public static partial class SiCListItemInfoAdapterViewModel
    {
    }
}
