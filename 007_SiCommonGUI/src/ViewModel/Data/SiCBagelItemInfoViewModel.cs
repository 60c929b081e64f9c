/*
 * Mirrors one SiSBagelItemInfo record as a bindable item: its type, range data, nested child
 * items, tooltips, addon icon and layout flags. OnUpdate applies each record field with its own
 * rule: some are always overwritten, some enums are skipped when they hold their Ignore value, and
 * the nullable flags are skipped when null. Range data is merged into the existing RangeInfo
 * object rather than replaced. The record is then passed to the base OnUpdate.
 */
namespace SiCommonGUI.ViewModel.Data {
    
    
    public class SiCBagelItemInfoViewModel : _SiCBagelItemInfoViewModel {
        
        public SiCBagelItemInfoViewModel() {
            this.Initialize();
        }
    }
    
    public abstract class _SiCBagelItemInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSBagelItemInfo> {
        
        /// <summary>
        /// Created up front so the first OnUpdate has an existing object to pass into
        /// UpdateRangeInfo.
        /// </summary>
        private VelleVan.Consts.SiSRangeInfo _rangeInfo = new VelleVan.Consts.SiSRangeInfo();
        
        private VelleVan.Consts.SiEBagelItemType _bagelItemType;
        
        /// <summary>
        /// Holds raw SiSBagelItemInfo records, not view models, so child items here are plain data.
        /// </summary>
        private System.Collections.Generic.List<VelleVan.Consts.SiSBagelItemInfo> _bagelItemList;
        
        private VelleVan.Consts.SiEDisabledToolTip _disabledToolTip;
        
        private VelleVan.Consts.SiEToolTip _toolTip;
        
        private bool _isCompactViewItem;
        
        private VelleVan.Consts.SiEAddonIconType _addonIcon;
        
        private bool _hasSeparatorOnTop;
        
        public virtual VelleVan.Consts.SiEBagelItemType BagelItemType {
            get {
                return this._bagelItemType;
            }
            set {
                if ((this._bagelItemType != value)) {
                    this._bagelItemType = value;
                    this.OnPropertyChanged("BagelItemType");
                }
            }
        }
        
        public virtual VelleVan.Consts.SiSRangeInfo RangeInfo {
            get {
                return this._rangeInfo;
            }
            set {
                // Only assignment through this setter notifies; OnUpdate never calls it, so range
                // changes made there do not raise a RangeInfo notification.
                if ((this._rangeInfo != value)) {
                    this._rangeInfo = value;
                    this.OnPropertyChanged("RangeInfo");
                }
            }
        }
        
        public virtual System.Collections.Generic.List<VelleVan.Consts.SiSBagelItemInfo> BagelItemList {
            get {
                return this._bagelItemList;
            }
            set {
                if ((this._bagelItemList != value)) {
                    this._bagelItemList = value;
                    this.OnPropertyChanged("BagelItemList");
                }
            }
        }
        
        public virtual VelleVan.Consts.SiEDisabledToolTip DisabledToolTip {
            get {
                return this._disabledToolTip;
            }
            set {
                if ((this._disabledToolTip != value)) {
                    this._disabledToolTip = value;
                    this.OnPropertyChanged("DisabledToolTip");
                }
            }
        }
        
        public virtual VelleVan.Consts.SiEToolTip ToolTip {
            get {
                return this._toolTip;
            }
            set {
                if ((this._toolTip != value)) {
                    this._toolTip = value;
                    this.OnPropertyChanged("ToolTip");
                }
            }
        }
        
        public virtual bool IsCompactViewItem {
            get {
                return this._isCompactViewItem;
            }
            set {
                if ((this._isCompactViewItem != value)) {
                    this._isCompactViewItem = value;
                    this.OnPropertyChanged("IsCompactViewItem");
                }
            }
        }
        
        public virtual VelleVan.Consts.SiEAddonIconType AddonIcon {
            get {
                return this._addonIcon;
            }
            set {
                if ((this._addonIcon != value)) {
                    this._addonIcon = value;
                    this.OnPropertyChanged("AddonIcon");
                }
            }
        }
        
        public virtual bool HasSeparatorOnTop {
            get {
                return this._hasSeparatorOnTop;
            }
            set {
                if ((this._hasSeparatorOnTop != value)) {
                    this._hasSeparatorOnTop = value;
                    this.OnPropertyChanged("HasSeparatorOnTop");
                }
            }
        }
        
        protected virtual void Initialize() {
        }
        
        /// <summary>
        /// Order matters only in that base.OnUpdate runs after every property is set.
        /// </summary>
        protected override void OnUpdate(VelleVan.Consts.SiSBagelItemInfo updateInfo) {
            this.BagelItemType = updateInfo.m_eBagelItemType;
            // RangeInfo is not reassigned: the current object and the incoming m_rangeInfo go to
            // UpdateRangeInfo together, and the object reference stays the same across updates.
            UpdateRangeInfo(this.RangeInfo, updateInfo.m_rangeInfo);
            // Overwritten unconditionally, so a record with a null list clears the children.
            this.BagelItemList = updateInfo.m_aBagelItemList;
            // Each enum has an Ignore member that means "keep the current value": a record with
            // eToolTip_Ignore leaves ToolTip as it was, while any other value replaces it.
            if ((updateInfo.m_eDisabledToolTip != VelleVan.Consts.SiEDisabledToolTip.eDisabledToolTip_Ignore)) {
                this.DisabledToolTip = updateInfo.m_eDisabledToolTip;
            }
            if ((updateInfo.m_eToolTip != VelleVan.Consts.SiEToolTip.eToolTip_Ignore)) {
                this.ToolTip = updateInfo.m_eToolTip;
            }
            // Null means no change here, so a record can switch compact view on or off without
            // touching the separator flag.
            if (updateInfo.m_isCompactViewItem.HasValue) {
                this.IsCompactViewItem = updateInfo.m_isCompactViewItem.Value;
            }
            if ((updateInfo.m_eAddonIcon != VelleVan.Consts.SiEAddonIconType.eAddonIconType_Ignore)) {
                this.AddonIcon = updateInfo.m_eAddonIcon;
            }
            // Same null rule as above, applied to the separator flag.
            if (updateInfo.m_tsHasSeparatorOnTop.HasValue) {
                this.HasSeparatorOnTop = updateInfo.m_tsHasSeparatorOnTop.Value;
            }
            base.OnUpdate(updateInfo);
        }
    }
}
