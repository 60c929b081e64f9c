/*
 * Presents one shade guide entry of a selection list as an icon button. Setting a new item info
 * first runs the base handling, then, for a SiSShadeGuideInfo, chooses the label and icon.
 * Clicking sends the list key, click type and this info in a selection list message via
 * SendResponse, and IsInfoMatchesTo lets the list match buttons to infos by shade guide.
 */
using System.Diagnostics.Eventing.Reader;
using VelleVan.Consts;
using VelleVan;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Helptray/selection list button shade guide class.
    /// </summary>
    internal class SiCIconPresenterButtonShadeGuide : SiCIconPresenterButton
    {
        /// <summary>
        /// Gets the single shade guide item info in the help tray button model.
        /// </summary>
        /// <value>The shade guide based on <see name="VelleVan.Consts.SiSShadeGuideInfo"/>.</value>
        public SiSShadeGuideInfo ShadeGuide
        {
            get { return (SiSShadeGuideInfo)ItemInfo; }
        }

        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);

            // A null or differently typed info skips the label and icon update.
            SiSShadeGuideInfo shadeGuide = newItemInfo as SiSShadeGuideInfo;
            if (shadeGuide != null)
            {
                if (!SiSStringTemplates.IsIgnore(shadeGuide.m_sShadeGuideName))
                {
                    SetText(shadeGuide.m_sShadeGuideName);
                }
                else
                {
                    object resource = FindResource("IDS_" + shadeGuide.m_eShadeGuide.ToString());
                    if (resource != null)
                    {
                        SetText(resource.ToString());
                    }
                }
                // The icon is chosen from the shade guide's enum name, passed together with the
                // name of SiEShadeGuide.EOE.
                SetIconName(shadeGuide.m_eShadeGuide.ToString(), SiEShadeGuide.EOE.ToString());
            }
        }

        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            SiSMessageWFASelectionListData responseData = new SiSMessageWFASelectionListData();
            responseData.selectionListKey = ListKey;
            responseData.selectionClickType = clickType;
            responseData.m_ShadeGuide = ShadeGuide;
            SendResponse(responseData);
        }

        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            SiSShadeGuideInfo shadeGuide = info as SiSShadeGuideInfo;
            // Equality rests on m_eShadeGuide alone; null or another info type gives false.
            return shadeGuide != null &&
                ShadeGuide.m_eShadeGuide == shadeGuide.m_eShadeGuide;
        }
    }
}
