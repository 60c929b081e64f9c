/*
 * A selection-list icon button for parameter set entries: it shows the set's name and reports
 * clicks as a message carrying list key, click type and the set info. It matches entries by name
 * and gives UI automation the set ID.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using System.Windows;
    using System.Windows.Controls;

    using FenraNo;
    using VelleVan.Consts;

    internal class SiCIconPresenterButtonParameterSet : SiCIconPresenterButton
    {
        public SiSParameterSetDTOInfo ParameterSetInfo
        {
            // Direct cast, so ItemInfo has to be a SiSParameterSetDTOInfo or null here.
            get { return (SiSParameterSetDTOInfo)ItemInfo; }
        }

        #region SiCIconPresenterButton overwrites

        protected override void OnItemInfoChanged(VelleVan.Consts.SiSListItemInfoBase oldItemInfo, VelleVan.Consts.SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);

            // Text changes only for parameter set info with a non-null name; otherwise the
            // previous text stays.
            SiSParameterSetDTOInfo info = newItemInfo as SiSParameterSetDTOInfo;
            if (info != null && info.m_ParamSetName != null)
            {
                string itemName = info.m_ParamSetName;
                this.SetText(itemName);
            }
        }

        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            SiSMessageWFASelectionListData msgInfo = new SiSMessageWFASelectionListData();
            msgInfo.selectionListKey = ListKey;
            msgInfo.selectionClickType = clickType;
            msgInfo.m_ParameterSetDTOInfo = ParameterSetInfo;
            SendResponse(msgInfo);
        }

        public override bool IsInfoMatchesTo(VelleVan.Consts.SiSListItemInfoBase info)
        {
            SiSParameterSetDTOInfo storedPluginInfo = info as SiSParameterSetDTOInfo;

            // Matching is by name alone with ordinal string equality, so two sets with equal names
            // but different IDs count as the same entry.
            return (storedPluginInfo != null && this.ParameterSetInfo.m_ParamSetName == storedPluginInfo.m_ParamSetName);
        }

        protected override object GetAutomationIdentification()
        {
            if (ParameterSetInfo != null)
                return ParameterSetInfo.m_ParameterSetID;
            return null;
        }
        #endregion
    }
}
