/*
 * Check box built on the toggle-button behaviour that reports the small height category and drops
 * its vertical margin in the inside-input-field control style.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using FenraNo;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
   public class SiCCheckBoxViewModel : SiCToggleButtonViewModel
   {

      public SiCCheckBoxViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter) {
         HeightCategory = SiEHeightCategory.Small;
      }

      /// <summary>
      /// The style is read on each access, so the result follows the current theme setting.
      /// </summary>
      public override bool NeedsVerticalMargin { get
         {
            if (SiCThemeSettings.CurrentControlStyle == EControlStyle.InsideInputFieldStyle)
            {
               return false;
            }
            return true;
         }
      }
   }
}
