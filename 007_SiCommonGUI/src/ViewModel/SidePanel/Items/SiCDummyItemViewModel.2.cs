/*
 * Placeholder side-panel item that keeps the base behaviour but overrides SendResponse with an
 * empty body, so nothing is reported back.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public class SiCDummyItemViewModel : SiCSidePanelItemViewModel
    {
        public SiCDummyItemViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
        {
        }

        public override void SendResponse(bool isClicked, SiSRangeInfo rangeInfo, bool? newSelectionStatus = null)
        {
        }
    }
}
