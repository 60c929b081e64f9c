/*
 * Shows one restoration type in a selection list and reports that type back through SendResponse
 * when clicked. When the item info changes, a fixed set of area restoration types get an icon that
 * depends on the tooth type, which is derived from the item's tooth number through
 * SiCOdontogramManager and SiCToothTypeIconHelper. Every other type uses its enum member name as
 * the icon name. The label is always the translation of "IDS_" plus that name, for example
 * IDS_INLAY.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Controls.SelectionList
{
    class SiCIconPresenterButtonRestorationType : SiCIconPresenterButton
    {
        /// <summary>
        /// Set only for area types with a nonzero tooth number; otherwise it keeps its previous
        /// value.
        /// </summary>
        private SiCOdontogramManager.SiEToothType _toothType;

        public SiSRestorationTypeInfo RestorationType
        {
            get
            {
                return ItemInfo as SiSRestorationTypeInfo;
            }
        }

        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);
            SiSRestorationTypeInfo itemInfo = newItemInfo as SiSRestorationTypeInfo;
            if (itemInfo != null && itemInfo.eType != EInterfaceRestorationType.UNDEFINED)
            {
                switch (itemInfo.eType)
                {
                    case EInterfaceRestorationType.PACKABLE_COMPOSITE:
                    case EInterfaceRestorationType.STATIC_COMPOSITE:
                    case EInterfaceRestorationType.LONG_TERM_PROVISIONAL:
                    case EInterfaceRestorationType.RESIN:
                    case EInterfaceRestorationType.INLAY:
                    case EInterfaceRestorationType.STRAIGHT_ONLAY_PONTIC:
                        // A tooth number of 0 leaves the icon unchanged, but the label below is
                        // still set.
                        if(itemInfo.m_nToothNumber != 0)
                        {
                            _toothType = SiCOdontogramManager.GetToothType((uint)itemInfo.m_nToothNumber);
                            string areaIconName = SiCToothTypeIconHelper.TranslateAreaRestorationTypeToIconName(itemInfo.eType, _toothType);
                            SetIconName(areaIconName, "");
                        }
                        break;
                    default:
                        SetIconName(itemInfo.eType.ToString(), "");
                        break;
                }

                object text = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_"+itemInfo.eType.ToString(), "");
                if (text != null)
                {
                    SetText(text.ToString());
                }
            }
        }

        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
            data.selectionListKey = ListKey;
            data.selectionClickType = clickType;
            // Only the type is sent; tooth number and other fields of the item are not included.
            data.m_eType = RestorationType.eType;
            SendResponse(data);
        }

        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            SiSRestorationTypeInfo restInfo = info as SiSRestorationTypeInfo;
            // Matching ignores the tooth number, so two items of the same type count as the same
            // entry.
            return restInfo != null && RestorationType.eType == restInfo.eType;
        }

        protected override object GetAutomationIdentification()
        {
            // Null when the item info is not a restoration-type item.
            return RestorationType?.eType;
        }
    }
}
