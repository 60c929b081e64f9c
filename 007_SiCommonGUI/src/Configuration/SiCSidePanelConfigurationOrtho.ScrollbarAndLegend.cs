/*
 * This part of the Ortho side-panel settings turns on the vertical scrollbar visibility threshold
 * and more space in the legend side panel.
 */
namespace SiCommonGUI.Configuration {
  using System.Windows;

  using SiCommonGUI.View.SidePanel;

  internal partial class SiCSidePanelConfigurationOrtho : SiCSidePanelConfigurationDefault {

    public override bool IsVerticalScrollbarVisibilityThresholdEnabled { get { return true; } }

    public override bool UseMoreSpaceInLegendSidePanel { get { return true; } }
  }
}
