/*
 * Presents one shade group entry of a selection list as an icon button. A new item info, once the
 * base class has handled it, supplies the label and icon. A click sends the list key, click type
 * and current SiSShadeGroupInfo through SendResponse, and IsInfoMatchesTo compares by shade group.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCIconPresenterButtonShadeGroup : SiCIconPresenterButton
    {
        public SiSShadeGroupInfo ShadeGroup
        {
            // This is a direct cast, so an ItemInfo of another type throws InvalidCastException
            // here.
            get { return (SiSShadeGroupInfo)ItemInfo; }
        }

        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);

            SiSShadeGroupInfo shadeGroup = newItemInfo as SiSShadeGroupInfo;
            if (shadeGroup != null)
            {
                if (!SiSStringTemplates.IsIgnore(shadeGroup.m_sShadeGroupName))
                {
                    SetText(shadeGroup.m_sShadeGroupName);
                }
                else
                {
                    // For the fallback label, the resource key is IDS_ followed by the enum name;
                    // it is used only when IsIgnore rejects the given name.
                    object resource = FindResource("IDS_" + shadeGroup.m_eShadeGroup.ToString());
                    if (resource != null)
                    {
                        SetText(resource.ToString());
                    }
                }
                SetIconName(shadeGroup.m_eShadeGroup.ToString(), SiEShadeGroup.EOE.ToString());
            }
        }

        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            SiSMessageWFASelectionListData responseData = new SiSMessageWFASelectionListData();
            responseData.selectionListKey = ListKey;
            responseData.selectionClickType = clickType;
            responseData.m_ShadeGroup = ShadeGroup;

            SendResponse(responseData);
        }

        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            SiSShadeGroupInfo shadeGroup = info as SiSShadeGroupInfo;
            // Names are not compared; only m_eShadeGroup decides the match.
            return shadeGroup != null &&
                ShadeGroup.m_eShadeGroup == shadeGroup.m_eShadeGroup;
        }
    }
}
