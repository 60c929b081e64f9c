using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    /// <summary>
    /// A radio button that also shows the status of its device; the side panel uses it for
    /// manufacturing devices when the configuration asks for status radio buttons.
    /// </summary>
    public class SiCRadioButtonWithStatusViewModel : SiCRadioButtonViewModel
    {
        public SiCRadioButtonWithStatusViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
        {
        }
    }
}
