/*
 * Adapts a portal lab profile to a radio button with no icon, keyed and described by m_Name.
 * Update accepts a new name only when it is non-null and not the ignore marker. FillResponseData
 * sends back the record with the new selection status.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;
using System.Windows.Media;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCPortalLabProfileInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSPortalLabProfileInfo>
    {
        /// <summary>
        /// Overrides the base icon with null; the base constructor is also given no icon key.
        /// </summary>
        public override ImageSource Icon
        {
            get { return null; }
        }

        public SiCPortalLabProfileInfoAdapterViewModel(SiSPortalLabProfileInfo itemInfo) : base(itemInfo, item => item.m_Name)
        {
        }

        /// <summary>
        /// The name is also the identifier, so a rename in Update changes what this returns for
        /// ItemInfo.
        /// </summary>
        protected override object GetIdentifier(SiSPortalLabProfileInfo info)
        {
            return info.m_Name;
        }

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            return new SiCRadioButtonViewModel(this);
        }

        public override void Update(SiSPortalLabProfileInfo updateInfo)
        {
            base.Update(updateInfo);

            if (updateInfo.m_Name != null && !SiSStringTemplates.IsIgnore(updateInfo.m_Name))
            {
                ItemInfo.m_Name = updateInfo.m_Name;
                OnPropertyChanged(nameof(Description));
            }
        }

        public override void FillResponseData(SiSMessageWFASelectionListData responseData,
                                            bool? newSelectionStatus,
                                            SiSRangeInfo newRangeInfo)
        {
            responseData.m_PortalLabProfileInfo = SiCDeepCopyHelper.DeepCopy(ItemInfo);
            responseData.m_PortalLabProfileInfo.isSelected = newSelectionStatus;
        }
    }
}
