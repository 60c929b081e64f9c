/*
 * View model for a side-panel button, built from a list-item adapter and handed to the
 * clickable-item base. The constructor fixes the layout flags once: width mode, icon, small size,
 * content width, transform animation and double click. The icon geometry can change later and
 * drives HasIconGeometry, while the vertical margin depends on the adapter's shortcut identifier.
 */
using System.Windows.Media;
using VelleVan;
using VelleVan.Consts;
using VelleVan.Stripes;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
   public class SiCButtonViewModel : SiCClickableItemViewModel
   {
      /// <summary>
      /// The three size flags have private setters, so only the constructor sets them.
      /// </summary>
      private bool _isWideOnly = false;
      public bool IsWideOnly { get { return _isWideOnly; } private set { SetField(ref _isWideOnly, value, nameof(IsWideOnly)); } }
      private bool _isWideWithIcon = false;
      public bool IsWideWithIcon { get { return _isWideWithIcon; } private set { SetField(ref _isWideWithIcon, value, nameof(IsWideWithIcon)); } }
      private bool _isSmall = false;
      public bool IsSmall { get { return _isSmall; } private set { SetField(ref _isSmall, value, nameof(IsSmall)); } }

      private Geometry _iconGeometry = null;
      /// <summary>
      /// HasIconGeometry has no backing field and is computed from IconGeometry, so this setter
      /// also raises a change for it; without that, a binding would keep the old icon state.
      /// </summary>
      public Geometry IconGeometry { get { return _iconGeometry; } set { SetField(ref _iconGeometry, value, nameof(IconGeometry)); OnPropertyChanged(nameof(HasIconGeometry)); } }
      public bool HasIconGeometry { get { return IconGeometry != null; } }
      /// <summary>
      /// The button takes the width of its content instead of the panel width.
      /// </summary>
      public bool ShrinkToContent { get; }
      public bool RenderTransformAnimationEnabled { get; }
      /// <summary>
      /// The button acts on a double click.
      /// </summary>
      public bool DoubleButton { get; }


      public override bool NeedsVerticalMargin { get
         {
            // When Adapter is null, the null-conditional yields null, the type test fails and the
            // button keeps its margin.
            if (Adapter?.ShortcutIdentifier is SiEToolAidFunction)
            {
               // Only these five tool aid functions drop the vertical margin; any other value, or
               // an identifier of another type, returns true.
               if ((SiEToolAidFunction)Adapter?.ShortcutIdentifier == SiEToolAidFunction.ProgBack
                  || (SiEToolAidFunction)Adapter?.ShortcutIdentifier == SiEToolAidFunction.ProgFwd
                  || (SiEToolAidFunction)Adapter?.ShortcutIdentifier == SiEToolAidFunction.MoveAroundObstacle2Start
                  || (SiEToolAidFunction)Adapter?.ShortcutIdentifier == SiEToolAidFunction.MoveAroundObstacleInput
                  || (SiEToolAidFunction)Adapter?.ShortcutIdentifier == SiEToolAidFunction.MoveAroundObstacle)
                  return false;
            }
            return true;
         }
      }

      public SiCButtonViewModel(SiIListItemInfoAdapterViewModel adapter, bool isWide = false, bool hasIcon = false, bool isSmall = false, bool shrinkToContent = false, bool renderTransformAnimationEnabled = false, bool doubleButton = false) : base(adapter)
      {
         ShrinkToContent = shrinkToContent;
         RenderTransformAnimationEnabled = renderTransformAnimationEnabled;
         DoubleButton = doubleButton;
         // The wide-only and wide-with-icon flags never both hold. With isWide false, both
         // flags stay false.
         IsWideOnly = isWide && !hasIcon;
         IsWideWithIcon = isWide && hasIcon;
         IsSmall = isSmall;
         // Buttons report the medium height category whatever size flags are passed.
         HeightCategory = SiEHeightCategory.Medium;
      }



   }
}
