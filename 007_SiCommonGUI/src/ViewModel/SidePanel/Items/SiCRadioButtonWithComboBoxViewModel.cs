using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    /// <summary>
    /// Radio button of an entry that offers a combo box of further choices for the same entry.
    /// </summary>
    public class SiCRadioButtonWithComboBoxViewModel : SiCRadioButtonViewModel
    {
        public SiCRadioButtonWithComboBoxViewModel(SiIListItemInfoAdapterViewModel adapter, SiIItemsProvider itemsProvider) : base(adapter)
        {
            ComboBoxVM = new SiCComboBoxViewModel(adapter, itemsProvider);
        }

        public SiCComboBoxViewModel ComboBoxVM { get; private set; }

        /// <inheritdoc />
        public override void Cleanup()
        {
            base.Cleanup();
            ComboBoxVM.Cleanup();
        }
    }
}
