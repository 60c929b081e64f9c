/*
 * Placeholder side-panel item that wraps an adapter and ignores every response.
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

      /// <summary>
      /// Clicks, range info and selection changes passed here have no effect.
      /// </summary>
      public override void SendResponse(bool isClicked, SiSRangeInfo rangeInfo, bool? newSelectionStatus = null)
      {

      }

   }

}
