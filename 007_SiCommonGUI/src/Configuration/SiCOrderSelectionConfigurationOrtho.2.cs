/*
 * Order-selection settings for Ortho, switching the order selection view to its Ortho mode value.
 */
namespace SiCommonGUI.Configuration {

  using SiCommonGUI.Controls.SelectionList;

  internal class SiCOrderSelectionConfigurationOrtho : SiCOrderSelectionConfigurationDefault {

    public override SiEOrderSelectionViewMode OrderSelectionViewMode {
      get { return SiEOrderSelectionViewMode.CERECOrthoMode; }
    }
  }
}
