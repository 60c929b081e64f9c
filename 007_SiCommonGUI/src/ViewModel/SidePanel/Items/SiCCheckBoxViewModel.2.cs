/*
 * Checkbox form of the toggle-button view model that counts as a Small item and drops its vertical
 * margin only under the ModernImperial control style.
 */
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using FenraNo;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public class SiCCheckBoxViewModel : SiCToggleButtonViewModel
    {
        public SiCCheckBoxViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
        {
            HeightCategory = SiEHeightCategory.Small;
        }
        
        public override bool NeedsVerticalMargin
        {
            get
            {
                // Every other control style keeps the margin.
                if (SiCThemeSettings.CurrentControlStyle == EControlStyle.ModernImperial)
                {
                    return false;
                }
                return true;
            }
        }
    }
    
}
