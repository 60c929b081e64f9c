/*
 * Adapts one view options entry, such as a view direction, zoom or mode entry, for the side panel
 * list, resolving its text and icon from resource keys built from its item type and mode. Two
 * static tables map view types to key fragments, and GetResourceIdentifier picks between them by
 * mode. GetSidePanelItemVM chooses a slider, a button-style radio or a plain radio view model.
 * Update merges only range info and compact-view visibility beyond the base merge.
 * FillResponseData returns a deep copy carrying the new selection and range.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.Resources.Controls.SidePanel.SidePanelItems;
using SiCommonGUI.ViewModel.SidePanel.Items;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
	public class SiCViewOptionsItemInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSViewOptionsItemInfo>
	{
		#region Private members

		/// <summary>
		/// These tables are filled once in the static constructor; the rotation mode uses the local
		/// table and every other mode uses the global one.
		/// </summary>
		private static Dictionary<SiEViewOptionsItemType, string> _localResourceKeys;
		private static Dictionary<SiEViewOptionsItemType, string> _globalResourceKeys;

		#endregion

		#region Public properties

		/// <summary>
		/// A null ItemInfo gives UNKNOWN here, but the other members read ItemInfo directly.
		/// </summary>
		public SiEViewOptionsItemType ViewOptionsItemType => ItemInfo != null ? ItemInfo.m_eViewOptionsItemType : SiEViewOptionsItemType.SiVOIT_UNKNOWN;
		public SiEViewOptionsMode ViewOptionsMode => ItemInfo != null ? ItemInfo.m_eViewOptionsMode : SiEViewOptionsMode.SiVOM_UNKNOWN;

		public override string Description
		{
			get
			{
				// Zoom text comes from its own fixed key rather than from the identifier that
				// drives its icon.
				if (ItemInfo.m_eViewOptionsItemType == SiEViewOptionsItemType.SiVOIT_ZOOM)
					return SiCSidePanelHelper.GetApplicationStringResource("IDS_SidePanel_Zoom", null, "[Zoom]");
				return SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", GetResourceIdentifier());
			}
		}
		/// <summary>
		/// The icon uses the same identifier; for example, distal in global mode yields
		/// "SidePanel_eSPIT_AspectBack" as the format argument.
		/// </summary>
		public override ImageSource Icon => SiCSidePanelHelper.GetApplicationImageResource("IDI_ViewOptions_{0}", GetResourceIdentifier());

		public override SiSRangeInfo RangeInfo => ItemInfo.m_rangeInfo;

		public override object ShortcutIdentifier => ItemInfo.m_eViewOptionsItemType;

		public override bool IsVisibleInCompactView => ItemInfo.m_isCompactViewItem ?? false;

		#endregion

		#region c'tor

		/// <summary>
		/// Both tables hold the same keys, and center, zoom and unknown map to equal values. The
		/// five anatomical views differ: the local table keeps anatomical names, while the global
		/// table uses positions, for example buccal maps to Left and occlusal maps to Top.
		/// </summary>
		static SiCViewOptionsItemInfoAdapterViewModel()
		{
			_localResourceKeys = new Dictionary<SiEViewOptionsItemType, string>();
			_globalResourceKeys = new Dictionary<SiEViewOptionsItemType, string>();
			_localResourceKeys.Add(SiEViewOptionsItemType.SiVOIT_VIEW_CENTER, "SidePanel_eSPIT_AspectCenter");
			_localResourceKeys.Add(SiEViewOptionsItemType.SiVOIT_ZOOM, "SidePanel_eSPIT_AspectZoom");
			_localResourceKeys.Add(SiEViewOptionsItemType.SiVOIT_UNKNOWN, "DummyIcon32");
			_localResourceKeys.Add(SiEViewOptionsItemType.SiVOIT_VIEW_BUCCAL, "SidePanel_eSPIT_AspectBuccal");
			_localResourceKeys.Add(SiEViewOptionsItemType.SiVOIT_VIEW_CERVICAL, "SidePanel_eSPIT_AspectCervical");
			_localResourceKeys.Add(SiEViewOptionsItemType.SiVOIT_VIEW_DISTAL, "SidePanel_eSPIT_AspectDistal");
			_localResourceKeys.Add(SiEViewOptionsItemType.SiVOIT_VIEW_LINGUAL, "SidePanel_eSPIT_AspectLingual");
			_localResourceKeys.Add(SiEViewOptionsItemType.SiVOIT_VIEW_MESIAL, "SidePanel_eSPIT_AspectMesial");
			_localResourceKeys.Add(SiEViewOptionsItemType.SiVOIT_VIEW_OCCLUSAL, "SidePanel_eSPIT_AspectOcclusal");
			_globalResourceKeys.Add(SiEViewOptionsItemType.SiVOIT_VIEW_CENTER, "SidePanel_eSPIT_AspectCenter");
			_globalResourceKeys.Add(SiEViewOptionsItemType.SiVOIT_ZOOM, "SidePanel_eSPIT_AspectZoom");
			_globalResourceKeys.Add(SiEViewOptionsItemType.SiVOIT_UNKNOWN, "DummyIcon32");
			_globalResourceKeys.Add(SiEViewOptionsItemType.SiVOIT_VIEW_BUCCAL, "SidePanel_eSPIT_AspectLeft");
			_globalResourceKeys.Add(SiEViewOptionsItemType.SiVOIT_VIEW_CERVICAL, "SidePanel_eSPIT_AspectBottom");
			_globalResourceKeys.Add(SiEViewOptionsItemType.SiVOIT_VIEW_DISTAL, "SidePanel_eSPIT_AspectBack");
			_globalResourceKeys.Add(SiEViewOptionsItemType.SiVOIT_VIEW_LINGUAL, "SidePanel_eSPIT_AspectRight");
			_globalResourceKeys.Add(SiEViewOptionsItemType.SiVOIT_VIEW_MESIAL, "SidePanel_eSPIT_AspectFront");
			_globalResourceKeys.Add(SiEViewOptionsItemType.SiVOIT_VIEW_OCCLUSAL, "SidePanel_eSPIT_AspectTop");
		}

		public SiCViewOptionsItemInfoAdapterViewModel(SiSViewOptionsItemInfo itemInfo)
			: base(itemInfo)
		{
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Type and mode are joined, for example "SiVOIT_ZOOM_SiVOM_GLOBAL", so the same type in
		/// two modes stays distinct.
		/// </summary>
		protected override object GetIdentifier(SiSViewOptionsItemInfo info) => info.m_eViewOptionsItemType.ToString() + "_" + info.m_eViewOptionsMode.ToString();

		public override Orientation GroupOrientation
		{
			get
			{
				// Any alignment other than horizontal, including unknown, gives vertical.
				switch (ItemInfo.m_eViewOptionsAlignment)
				{
					case SiEViewOptionsAlignment.SiVOA_HORIZONTAL:
						return Orientation.Horizontal;
					case SiEViewOptionsAlignment.SiVOA_VERTICAL:
						return Orientation.Vertical;
					default:
						return Orientation.Vertical;
				}
			}
		}

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            // The slider check comes before orientation, and a null flag counts as false.
            var isSliderItem = ItemInfo.m_hasSlider.HasValue && ItemInfo.m_hasSlider.Value;
            if (isSliderItem)
            {
                return new SiCSidePanelItemSliderViewModel(this) { IsTextOnlySlider = true };
            }
            if (GroupOrientation == Orientation.Horizontal)
                return new SiCRadioButtonAsButtonViewModel(this);
            return new SiCRadioButtonViewModel(this);
        }

		public override void Update(SiSViewOptionsItemInfo updateInfo)
		{
			base.Update(updateInfo);
			// A range with action NONE is ignored, so the current range is kept.
			if (updateInfo.m_rangeInfo != null && updateInfo.m_rangeInfo.eMsgAction != SiEMessageAction.SiEMA_NONE)
			{
				SetField(ref ItemInfo.m_rangeInfo, updateInfo.m_rangeInfo, "RangeInfo");
			}
			if (updateInfo.m_isCompactViewItem != null)
			{
				SetField(ref ItemInfo.m_isCompactViewItem, updateInfo.m_isCompactViewItem, "IsVisibleInCompactView");
			}
		}

		public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
		{
			responseData.m_ViewOptionsItemInfo = SiCDeepCopyHelper.DeepCopy(ItemInfo);
			if (newSelectionStatus != null)
			{
				// Selection is reported through isSelected, not through a toggle value.
				responseData.m_ViewOptionsItemInfo.isSelected = newSelectionStatus;
			}
			if (newRangeInfo != null)
			{
				responseData.m_ViewOptionsItemInfo.m_rangeInfo = SiCDeepCopyHelper.DeepCopy(newRangeInfo);
			}
		}

		#endregion

		#region Private methods

		private string GetResourceIdentifier()
		{
			// An UNKNOWN type marks a mode entry, so the mode name is returned: Global, Ronde or
			// Block, and "Local" for any other mode, including rotation.
			if (ItemInfo.m_eViewOptionsItemType == SiEViewOptionsItemType.SiVOIT_UNKNOWN)
			{
				if (ItemInfo.m_eViewOptionsMode == SiEViewOptionsMode.SiVOM_GLOBAL)
					return "Global";
				if (ItemInfo.m_eViewOptionsMode == SiEViewOptionsMode.SiVOM_RONDE)
					return "Ronde";
				if (ItemInfo.m_eViewOptionsMode == SiEViewOptionsMode.SiVOM_BLOCK)
					return "Block";
				return "Local";
			}
			// For example, occlusal gives "SidePanel_eSPIT_AspectOcclusal" in rotation mode and
			// "SidePanel_eSPIT_AspectTop" otherwise; a type missing from the table gives
			// "DummyIcon32".
			var iconResources = ItemInfo.m_eViewOptionsMode == SiEViewOptionsMode.SiVOM_ROTATION ? _localResourceKeys : _globalResourceKeys;
			string id = null;
			if (iconResources.TryGetValue(ItemInfo.m_eViewOptionsItemType, out id))
				return id;
			return "DummyIcon32";
		}

		#endregion
	}
}
