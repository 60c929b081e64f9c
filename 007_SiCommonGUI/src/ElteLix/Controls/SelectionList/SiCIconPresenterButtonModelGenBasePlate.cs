/*
 * Shows one model base plate type as an icon in a selection list. The plate type's enum name
 * selects the icon and, with an IDS_ prefix, the text resource. A click sends the current info
 * back with the list key and click type, and matching and automation both use the plate type.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Automation;
using SiCommonGUI.Converters;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCIconPresenterButtonModelGenBasePlate : SiCIconPresenterButton
    {
        /// <summary>
        /// Current item info cast to the base plate type; the hard cast throws if another info type
        /// is set.
        /// </summary>
        public SiSModelGenBasePlateInfo BasePlate
        {
            get { return (SiSModelGenBasePlateInfo)ItemInfo; }
        }

        /// <summary>
        /// SortItemInfo has been changed
        /// </summary>
        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);

            SiSModelGenBasePlateInfo info = newItemInfo as SiSModelGenBasePlateInfo;

            if (info != null)
            {
                string strBasePlateType = info.m_ePlateType.ToString();
                // When IsIgnore is true for the name, icon and text stay as they were.
                if (strBasePlateType.IsIgnore() == false)
                {
                    SetIconName(strBasePlateType, ""); 
                    // The text key is IDS_ followed by the plate type's enum name; FindResource
                    // searches upward from this control through the element tree and then the
                    // application resources.
                    object resource = this.FindResource("IDS_" + strBasePlateType);
                    if (resource != null)
                    {
                        SetText(resource.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// If a click somwhere on the icon
        /// </summary>
        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
            data.selectionListKey = ListKey;
            data.selectionClickType = clickType;
            // The whole current info object is sent, not a copy holding only selected fields.
            data.m_ModelGenBasePlateInfo = this.BasePlate;
            SendResponse(data);
        }



        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            SiSModelGenBasePlateInfo basePlateInfo = info as SiSModelGenBasePlateInfo;
            if (basePlateInfo != null)
            {
                // Matches by plate type only.
                return this.BasePlate.m_ePlateType == basePlateInfo.m_ePlateType;
            }
            return false;
        }

        /// <summary>
        /// Get the automation identification for automation test tools
        /// </summary>
        protected override object GetAutomationIdentification()
        {
            if (BasePlate != null)
            {
                return BasePlate.m_ePlateType;
            }

            return null;
        }

    }
}
