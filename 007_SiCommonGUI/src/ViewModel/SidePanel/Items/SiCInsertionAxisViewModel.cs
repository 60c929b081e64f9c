/*
 * Side-panel item for an insertion axis that creates its own dartboard view model at construction
 * and exposes it read-only for binding.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Themes.Attributes;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
   public class SiCInsertionAxisViewModel : SiCSidePanelItemViewModel
   {



      private SiCInsertionAxisDartboardViewModel _dartboardVM = null;
      public SiCInsertionAxisDartboardViewModel DartboardVM { get { return _dartboardVM; } }



      public SiCInsertionAxisViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
      {
         _dartboardVM = new SiCInsertionAxisDartboardViewModel();
      }

      /// <summary>
      /// The item owns the dartboard view model, so cleanup runs the base cleanup first and then
      /// disposes it.
      /// </summary>
      public override void Cleanup()
      {
         base.Cleanup();
         _dartboardVM?.Dispose();
      }
   }
}
