/*
 * Shows a GUI control option as a radio button keyed by its numeric option ID. Its description is
 * looked up through the IDS_{0} resource pattern, and the IDI_{0}32 pattern is handed to the base.
 * Selecting it adds nothing to the response message; updates only refresh the description.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCGUIControlOptionInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSGUIControlOptionInfo>
    {
        #region Properties
        public override object Identifier => ItemInfo.m_iOptionID;

        #endregion
        #region Constructor

        public SiCGUIControlOptionInfoAdapterViewModel(SiSGUIControlOptionInfo itemInfo) 
            : base(itemInfo, nfo => SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", nfo.m_sDescription), "IDI_{0}32")
        {
        }

        #endregion
        #region public

        protected override object GetIdentifier(SiSGUIControlOptionInfo info)
        {
            return info.m_iOptionID;
        }

        /// <summary>
        /// Empty: no field of the response is filled for this item type.
        /// </summary>
        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
        }

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            return new SiCRadioButtonViewModel(this);
        }

        public override void Update(SiSGUIControlOptionInfo updateInfo)
        {
            base.Update(updateInfo);

            // A description equal to the ignore template means keep the current one; any other
            // value replaces it and raises Description so bindings read it again.
            if (!updateInfo.m_sDescription.Equals(SiSStringTemplates.GetIgnore()))
            {
                ItemInfo.m_sDescription = updateInfo.m_sDescription;

                OnPropertyChanged(nameof(Description));
            }
        }
        #endregion
    }
}
