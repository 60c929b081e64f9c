/*
 * InLab side-panel settings: InLab legend type, a fixed dock area width of 375, no blurred
 * background, no automatic bridge folding in case details, and an InLab positioner.
 */
namespace SiCommonGUI.Configuration {

  using System.Windows;

  using VelleVan.Consts;

  using SiCommonGUI.ViewModel.SidePanel;

  internal class SiCSidePanelConfigurationInLab : SiCSidePanelConfigurationDefault {

    public override SiELegendType LegendInfo_LegendType { get { return SiELegendType.InLab; } }

    public override double DockAreaWidth { get { return 375; } }

    /// <summary>
    /// Collapsed only when the panel cannot be minimized and isExportNextSteps is true. For
    /// example, (false, any, true) gives Collapsed, while (true, any, true) and (false, any, false)
    /// give Visible.
    /// </summary>
    public override Visibility MinimizeButtonVisibility(bool CanBeMinimized, bool isBagelToolsInManualCorrelation, bool isExportNextSteps) {

      if (!CanBeMinimized && isExportNextSteps)
        return Visibility.Collapsed;

      return Visibility.Visible;
    }

    public override bool HasBlurredBackground { get { return false; } }

    /// <summary>
    /// Each call creates a new positioner built from the given options and target.
    /// </summary>
    public override SiCSidePanelPositioner GetPositioner(SiSSidePanelOptions options, SiESelectionTarget selectionTarget) {
      return new SiCSidePanelPositionerForInLab(options, selectionTarget);
    }

    public override bool AutomaticFoldOrUnfoldBridgesInCaseDetails {
      get { return false; }
    }
  }
}
