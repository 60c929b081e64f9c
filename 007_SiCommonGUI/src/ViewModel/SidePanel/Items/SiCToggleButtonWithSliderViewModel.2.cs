/*
 * Item that pairs a toggle button and a slider, both built on the same adapter this item receives.
 * Update and Cleanup run the base behaviour first and then pass the call to both children, so
 * every view model over the shared adapter is refreshed and detached together.
 */
using VelleVan.Consts;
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

        public SiCToggleButtonWithSliderViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
        {
            // Each child subscribes to the same adapter's IsCheckedChanged in its own base
            // constructor, so the adapter holds three subscriptions until Cleanup runs on all
            // three view models.
            SliderVM = new SiCSidePanelItemSliderViewModel(adapter);
            ToggleButtonVM = new SiCToggleButtonViewModel(adapter);
        }

        public override void Cleanup()
        {
            // The base call removes this item's subscription; each child's Cleanup then detaches
            // that child from the shared adapter.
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

        public override void Update(SiSListItemInfoBase updateInfo)
        {
            // The base call updates the shared adapter; each child then receives the same info so
            // its own state follows.
            base.Update(updateInfo);
            ToggleButtonVM.Update(updateInfo);
            SliderVM.Update(updateInfo);    
        }

    }
}
