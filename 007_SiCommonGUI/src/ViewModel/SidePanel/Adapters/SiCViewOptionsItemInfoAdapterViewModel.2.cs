/*
 * Wraps a view options item info record, which names a view aspect in a given mode, for the side
 * panel. Description and icon resource keys come from GetResourceIdentifier, which looks up the
 * item type in one of two static key tables chosen by mode, or uses the mode alone when the type
 * is Undefined. GetSidePanelItemVM picks a text-only slider, a button-style radio button for
 * horizontal groups, or a plain radio button. Update merges only the range and compact-view flag,
 * and FillResponseData returns a deep copy with the requested selection and range applied.
 */
namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    using VelleVan.Consts;
    using SiCommonGUI.Helpers;
    using SiCommonGUI.ViewModel.SidePanel.Items;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Adapter for side panel item info externally passed to SL application.
    /// </summary>
    public class SiCViewOptionsItemInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSViewOptionsItemInfo>
    {
        /// <summary>
        /// Used only in RondyLocal mode; the side aspects map to Buccal, Cervical, Distal, Lingual,
        /// Mesial and Occlusal keys instead of direction names.
        /// </summary>
        private static Dictionary<SiEViewOptionsItemType, string> _localResourceKeys = new Dictionary<SiEViewOptionsItemType, string>();
        /// <summary>
        /// Used for every mode other than RondyLocal; each aspect maps to a key named after its own
        /// type.
        /// </summary>
        private static Dictionary<SiEViewOptionsItemType, string> _globalResourceKeys = new Dictionary<SiEViewOptionsItemType, string>();

        /// <summary>
        /// Gets the type of this view option item.
        /// </summary>
        public SiEViewOptionsItemType ViewOptionsItemType
        {
            // A null record yields Undefined instead of throwing.
            get { return (this.ItemInfo == null) ? SiEViewOptionsItemType.eSPIT_Undefined : this.ItemInfo.m_eViewOptionsItemType; }
        }

        /// <summary>
        /// Gets the view options (rondy/block) mode.
        /// </summary>
        public SiEViewOptionsMode ViewOptionsMode
        {
            get { return (this.ItemInfo == null) ? SiEViewOptionsMode.eSPVOM_Undefined : this.ItemInfo.m_eViewOptionsMode; }
        }

        public override string Description
        {
            get
            {
                // Zoom uses a fixed resource key with "[Zoom]" as an extra argument; every other
                // type formats its key from GetResourceIdentifier.
                return (this.ItemInfo.m_eViewOptionsItemType == SiEViewOptionsItemType.eSPIT_AspectZoom) ? SiCSidePanelHelper.GetApplicationStringResource("IDS_SidePanel_Zoom", null, "[Zoom]") : SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", this.GetResourceIdentifier());
            }
        }

        public override ImageSource Icon
        {
            get
            {
                // For example, type AspectTop in Rondy mode resolves through the global table to
                // "SidePanel_eSPIT_AspectTop", which fills the {0} of the icon key pattern.
                return SiCSidePanelHelper.GetApplicationImageResource("IDI_ViewOptions_{0}", this.GetResourceIdentifier());
            }
        }

        public override SiSRangeInfo RangeInfo
        {
            get { return this.ItemInfo.m_rangeInfo; }
        }

        public override object ShortcutIdentifier
        {
            // Only the type, not the mode, forms the shortcut identifier, so the same aspect in
            // different modes shares a shortcut.
            get { return ItemInfo.m_eViewOptionsItemType; }
        }

        public override bool IsVisibleInCompactView
        {
            get { return (ItemInfo.m_isCompactViewItem ?? false); }
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each type may appear only once per table;
        /// types listed in neither table fall back to "DummyIcon32" in GetResourceIdentifier.
        /// </summary>
        static SiCViewOptionsItemInfoAdapterViewModel()
        {
            _localResourceKeys.Add(SiEViewOptionsItemType.eSPIT_AspectCenter, "SidePanel_eSPIT_AspectCenter");
            _localResourceKeys.Add(SiEViewOptionsItemType.eSPIT_AspectZoom, "SidePanel_eSPIT_AspectZoom");
            _localResourceKeys.Add(SiEViewOptionsItemType.eSPIT_Undefined, "DummyIcon32");
            _localResourceKeys.Add(SiEViewOptionsItemType.eSPIT_AspectLeft, "SidePanel_eSPIT_AspectBuccal");
            _localResourceKeys.Add(SiEViewOptionsItemType.eSPIT_AspectBottom, "SidePanel_eSPIT_AspectCervical");
            _localResourceKeys.Add(SiEViewOptionsItemType.eSPIT_AspectBack, "SidePanel_eSPIT_AspectDistal");
            _localResourceKeys.Add(SiEViewOptionsItemType.eSPIT_AspectRight, "SidePanel_eSPIT_AspectLingual");
            _localResourceKeys.Add(SiEViewOptionsItemType.eSPIT_AspectFront, "SidePanel_eSPIT_AspectMesial");
            _localResourceKeys.Add(SiEViewOptionsItemType.eSPIT_AspectTop, "SidePanel_eSPIT_AspectOcclusal");

            _globalResourceKeys.Add(SiEViewOptionsItemType.eSPIT_AspectCenter, "SidePanel_eSPIT_AspectCenter");
            _globalResourceKeys.Add(SiEViewOptionsItemType.eSPIT_AspectZoom, "SidePanel_eSPIT_AspectZoom");
            _globalResourceKeys.Add(SiEViewOptionsItemType.eSPIT_Undefined, "DummyIcon32");
            _globalResourceKeys.Add(SiEViewOptionsItemType.eSPIT_AspectLeft, "SidePanel_eSPIT_AspectLeft");
            _globalResourceKeys.Add(SiEViewOptionsItemType.eSPIT_AspectBottom, "SidePanel_eSPIT_AspectBottom");
            _globalResourceKeys.Add(SiEViewOptionsItemType.eSPIT_AspectBack, "SidePanel_eSPIT_AspectBack");
            _globalResourceKeys.Add(SiEViewOptionsItemType.eSPIT_AspectRight, "SidePanel_eSPIT_AspectRight");
            _globalResourceKeys.Add(SiEViewOptionsItemType.eSPIT_AspectFront, "SidePanel_eSPIT_AspectFront");
            _globalResourceKeys.Add(SiEViewOptionsItemType.eSPIT_AspectTop, "SidePanel_eSPIT_AspectTop");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCViewOptionsItemInfoAdapterViewModel" /> class.
        /// </summary>
        public SiCViewOptionsItemInfoAdapterViewModel(SiSViewOptionsItemInfo itemInfo) : base(itemInfo) { }

        /// <summary>
        /// Gets the model based unique identifier.
        /// </summary>
        /// <param name="info">Information used to calculate the identifier.</param>
        /// <returns>Unique identifier.</returns>
        protected override object GetIdentifier(SiSViewOptionsItemInfo info)
        {
            // Type and mode together form the identity, so the same aspect in two modes yields two
            // distinct items, such as AspectTop in Rondy and in BlockLayout.
            return info.m_eViewOptionsItemType.ToString() + "_" + info.m_eViewOptionsMode.ToString();
        }

        public override Orientation GroupOrientation
        {
            get
            {
                // Any alignment other than horizontal, including undefined values, gives a
                // vertical group.
                switch (this.ItemInfo.m_eViewOptionsAlignment)
                {
                    case SiEViewOptionsAlignment.eSViA_Horizontal:
                        return Orientation.Horizontal;
                    case SiEViewOptionsAlignment.eSViA_Vertical:
                    default:
                        return Orientation.Vertical;
                }
            }
        }

        /// <summary>
        ///Gets the side panel item view model for the represented info adapter.
        ///</summary>
        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            // A slider takes precedence over orientation; a null flag counts as no slider.
            bool hasSlider = (ItemInfo.m_hasSlider.HasValue && ItemInfo.m_hasSlider.Value);
            if (hasSlider)
            {
                return new SiCSidePanelItemSliderViewModel(this)
                {
                    IsTextOnlySlider = true
                };
            }

            // Horizontal groups render their options as buttons; all others use plain radio
            // buttons.
            if (GroupOrientation == Orientation.Horizontal)
            {
                return new SiCRadioButtonAsButtonViewModel(this);
            }

            return new SiCRadioButtonViewModel(this);
        }

        /// <summary>
        ///Updates the model with the given received information.
        ///</summary>
        public override void Update(SiSViewOptionsItemInfo updateInfo)
        {
            // This override merges only the range and compact-view flag; type, mode, alignment and
            // slider flag are not copied here, so view models already built keep their kind.
            base.Update(updateInfo);

            // A range whose action is Undefined is ignored, keeping the current one.
            if (updateInfo.m_rangeInfo != null && updateInfo.m_rangeInfo.eMsgAction != SiEMessageAction.eMA_Undefined)
            {
                this.SetField(ref this.ItemInfo.m_rangeInfo, updateInfo.m_rangeInfo, "RangeInfo");
            }

            if (updateInfo.m_isCompactViewItem != null)
            {
                this.SetField(ref this.ItemInfo.m_isCompactViewItem, updateInfo.m_isCompactViewItem, "IsVisibleInCompactView");
            }
        }

        /// <summary>
        ///Fills the response with represented info adapter values.
        ///</summary>
        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
            responseData.m_ViewOptionsItemInfo = SiCDeepCopyHelper.DeepCopy(this.ItemInfo);
            // A null selection status leaves the copied selection flag unchanged.
            if (newSelectionStatus != null)
            {
                responseData.m_ViewOptionsItemInfo.isSelected = newSelectionStatus.Value;
            }

            if (newRangeInfo != null)
            {
                // The new range is copied so the response does not share the caller's object.
                responseData.m_ViewOptionsItemInfo.m_rangeInfo = SiCDeepCopyHelper.DeepCopy(newRangeInfo);
            }
        }

        private string GetResourceIdentifier()
        {
            // Without an item type the key names only the mode: RondyGlobal gives "Global", Rondy
            // "Ronde", BlockLayout "Block", and any other mode, including RondyLocal and
            // Undefined, "Local".
            if (this.ItemInfo.m_eViewOptionsItemType == SiEViewOptionsItemType.eSPIT_Undefined)
            {
                if (this.ItemInfo.m_eViewOptionsMode == SiEViewOptionsMode.eSPVOM_RondyGlobal)
                {
                    return "Global";
                }

                if (this.ItemInfo.m_eViewOptionsMode == SiEViewOptionsMode.eSPVOM_Rondy)
                {
                    return "Ronde";
                }

                if (this.ItemInfo.m_eViewOptionsMode == SiEViewOptionsMode.eSPVOM_BlockLayout)
                {
                    return "Block";
                }

                return "Local";
            }
            else
            {
                Dictionary<SiEViewOptionsItemType, string> resourceKeys;
                // Only RondyLocal selects the local table; Rondy, RondyGlobal, BlockLayout and
                // Undefined all use the global one.
                if (this.ItemInfo.m_eViewOptionsMode == SiEViewOptionsMode.eSPVOM_RondyLocal)
                {
                    resourceKeys = _localResourceKeys;
                }
                else
                {
                    resourceKeys = _globalResourceKeys;
                }

                string ridn;
                if (resourceKeys.TryGetValue(this.ItemInfo.m_eViewOptionsItemType, out ridn))
                {
                    return ridn;
                }

                // A type missing from the chosen table falls back to the same key the tables give
                // to Undefined.
                return "DummyIcon32";
            }
        }
    }
}
