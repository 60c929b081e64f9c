/*
 * Represents a portal lab profile as a radio-button side-panel item, using the profile's name both
 * as its identifier and in the base constructor call. Update keeps the stored name in step with
 * incoming names that are real values, and the response carries a deep copy marked with the new
 * selection status.
 */
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCPortalLabProfileInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSPortalLabProfileInfo>
    {
        public override ImageSource Icon => null;

        public SiCPortalLabProfileInfoAdapterViewModel(SiSPortalLabProfileInfo itemInfo) : base(itemInfo, item => item.m_Name)
        {
        }

        protected override object GetIdentifier(SiSPortalLabProfileInfo info) => info.m_Name;

        public override SiCSidePanelItemViewModel GetSidePanelItemVM() => new SiCRadioButtonViewModel(this);

        public override void Update(SiSPortalLabProfileInfo updateInfo)
        {
            base.Update(updateInfo);

            // A null or placeholder name keeps the existing name and raises no Description
            // notification.
            if (updateInfo.m_Name != null && !SiSStringTemplates.IsIgnore(updateInfo.m_Name))
            {
                ItemInfo.m_Name = updateInfo.m_Name;
                OnPropertyChanged(nameof(Description));
            }
        }

        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
            responseData.m_PortalLabProfileInfo = SiCDeepCopyHelper.DeepCopy(ItemInfo);
            // The nullable status is copied as given, so a null status leaves isSelected null.
            responseData.m_PortalLabProfileInfo.isSelected = newSelectionStatus;
        }
    }
}
