/*
 * Read-only settings and two lookups that shape the side panel: legend type, colour and
 * appearance, dock area width, blur, collapsing groups and several display flags. The two methods
 * compute a result from the caller's current state instead of returning a fixed value.
 */
namespace SiCommonGUI.Configuration;

using global::VelleVan.Consts;

using global::SiCommonGUI.ViewModel.SidePanel;

public interface SiISidePanelConfiguration
{
    SiELegendType LegendInfo_LegendType { get; }

    bool LegendInfo_AddColor { get; }

    bool UseCollapsingGroupsInIndications { get; }

    double DockAreaWidth { get; }

    /// <summary>
    /// Returns a WPF Visibility from three flags rather than a bool, so an implementation can
    /// choose between hiding and collapsing the button.
    /// </summary>
    System.Windows.Visibility MinimizeButtonVisibility(bool CanBeMinimized, bool isBagelToolsInManualCorrelation, bool isExportNextSteps);

    bool HasBlurredBackground { get; }

    /// <summary>
    /// Builds a SiCSidePanelPositioner from the panel options and the selection target.
    /// </summary>
    SiCSidePanelPositioner GetPositioner(SiSSidePanelOptions options, SiESelectionTarget selectionTarget);

    bool AutomaticFoldOrUnfoldBridgesInCaseDetails { get; }

    bool OpenViewOptionsInCompactMode { get; }

    bool AreAbutmentsAndImplantsAllBasedOnTiBase { get; }

    bool ShowManufacturingDevicesAsStatusRadioButtons { get; }

    SiELegendAppearance DefaultLegendAppearance { get; }

    bool AdjustLegendForSmallResolution { get; }

    bool CollapseDisabledSidePanelCloseButtons { get; }

    bool HideArticulatorLegendCheckBoxes { get; }

    bool AreMillExportElementsAsTextOnlyRadioButtons { get; }


}
