namespace SiCommonGUI.Configuration {
  using System.Windows;

  using SiCommonGUI.View.SidePanel;

  /// <summary>
  /// Ortho side panel shrinks when the primary screen width is 1280 or less, in WPF
  /// device-independent units.
  /// </summary>
  internal class SiCSidePanelConfigurationOrtho : SiCSidePanelConfigurationDefault {

    public override bool AdjustLegendForSmallResolution => SystemParameters.PrimaryScreenWidth <= 1280;

    public override double DockAreaWidth {
      // Read on every access. For example, a width of 1280 gives 260 and 1366 gives 285.
      get { return SystemParameters.PrimaryScreenWidth <= 1280 ? 260 : 285; }
    }

    public override bool CollapseDisabledSidePanelCloseButtons {
      get { return true; }
    }

    public override bool HideArticulatorLegendCheckBoxes {
      get { return true; }
    }

    public override bool IsVerticalScrollbarVisibilityThresholdEnabled { get { return true; } }

    public override bool UseMoreSpaceInLegendSidePanel { get { return true; } }
  }
}
