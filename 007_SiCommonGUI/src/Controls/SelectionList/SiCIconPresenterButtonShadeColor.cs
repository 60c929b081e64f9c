/*
 * Presents one shade color entry of a selection list as an icon button. Each new item info sets
 * the label and icon from its SiSShadeColorInfo after the base update. A click sends the list key,
 * click type and that info back through SendResponse, and IsInfoMatchesTo locates the button for a
 * given shade color.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCIconPresenterButtonShadeColor : SiCIconPresenterButton
    {
        public SiSShadeColorInfo ShadeColor
        {
            get { return (SiSShadeColorInfo)ItemInfo; }
        }

        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);

            SiSShadeColorInfo shadeColor = newItemInfo as SiSShadeColorInfo;
            if (shadeColor != null)
            {
                if (!SiSStringTemplates.IsIgnore(shadeColor.m_sShadeColorName))
                {
                    SetText(shadeColor.m_sShadeColorName);
                }
                else
                {
                    // With no usable name, the label comes from a resource keyed by the enum name;
                    // for example, value X looks up IDS_X.
                    object resource = FindResource("IDS_" + shadeColor.m_eShadeColor.ToString());
                    if (resource != null)
                    {
                        SetText(resource.ToString());
                    }
                }
                SetIconName(shadeColor.m_eShadeColor.ToString(), SiEShadeColor.EOE.ToString());
            }
        }

        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            SiSMessageWFASelectionListData responseData = new SiSMessageWFASelectionListData();
            responseData.selectionListKey = ListKey;
            responseData.selectionClickType = clickType;
            responseData.m_ShadeColor = ShadeColor;
            SendResponse(responseData);
        }

        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            SiSShadeColorInfo shadeColor = info as SiSShadeColorInfo;
            // Only the enum value is compared, so display names may differ; null or another info
            // type yields false.
            return shadeColor != null &&
                ShadeColor.m_eShadeColor == shadeColor.m_eShadeColor;
        }
    }
}
