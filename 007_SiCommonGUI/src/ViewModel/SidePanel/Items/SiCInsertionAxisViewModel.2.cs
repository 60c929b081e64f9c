/*
 * Side-panel item that owns a dartboard view model created in its constructor, exposes it
 * read-only, and disposes it in Cleanup.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public class SiCInsertionAxisViewModel : SiCSidePanelItemViewModel
    {
        private SiCInsertionAxisDartboardViewModel _dartboardVM;

        public SiCInsertionAxisDartboardViewModel DartboardVM => _dartboardVM;

        public SiCInsertionAxisViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
        {
            _dartboardVM = new SiCInsertionAxisDartboardViewModel();
        }

        public override void Cleanup()
        {
            base.Cleanup();
            // The base cleanup runs first, and then the owned dartboard view model is disposed.
            _dartboardVM?.Dispose();
        }
    }
}
