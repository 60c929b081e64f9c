/*
 * Combines a toggle button and a slider for one list entry, building both child view models on the
 * same adapter as this wrapper. Update passes the info to the adapter through the base and then
 * through each child, and Cleanup cleans up the base and each child, so the shared adapter sees
 * each call once per view model.
 */
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public class SiCToggleButtonWithSliderViewModel : SiCSidePanelItemViewModel
    {
        private SiCToggleButtonViewModel _toggleButtonVM;
        public SiCToggleButtonViewModel ToggleButtonVM
        {
            get { return _toggleButtonVM; }
            private set { _toggleButtonVM = value; }
        }

        private SiCSidePanelItemSliderViewModel _sliderVM;
        public SiCSidePanelItemSliderViewModel SliderVM
        {
            get { return _sliderVM; }
            private set { _sliderVM = value; }
        }


        public SiCToggleButtonWithSliderViewModel(SiIListItemInfoAdapterViewModel adapter)
            : base(adapter)
        {
            // Both children wrap the adapter passed to this wrapper, and each constructor
            // subscribes to its IsCheckedChanged event, so one checked change notifies all three
            // view models.
            SliderVM = new SiCSidePanelItemSliderViewModel(adapter);
            ToggleButtonVM = new SiCToggleButtonViewModel(adapter);
        }

        public override void Cleanup()
        {
            // The base unsubscribes this wrapper and cleans up the adapter; each child then
            // unsubscribes itself and calls Cleanup on the same adapter again.
            base.Cleanup();

            if (SliderVM != null)
            { 
                SliderVM.Cleanup();
            }

            if (ToggleButtonVM != null)
            {
                ToggleButtonVM.Cleanup();
            }
        }

        public override void Update(VelleVan.Consts.SiSListItemInfoBase updateInfo)
        {
            // updateInfo is applied to the shared adapter three times: once through the base and
            // once through each child's Update. The slider child then refreshes its value and text
            // from the adapter's range info.
            base.Update(updateInfo);

            ToggleButtonVM.Update(updateInfo);
            SliderVM.Update(updateInfo);
        }
    }
}
