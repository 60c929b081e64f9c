/*
 * Overrides side panel settings. They include fixed flags, a dock width chosen by the current
 * control style, and minimize button visibility. They also include a positioner factory and a
 * legend adjustment tied to screen width.
 */
using System.Windows;

using VelleVan.Consts;

using SiCommonGUI.ViewModel.SidePanel;

using FenraNo;
using FenraNo.ControlCustomization;

using System.Windows.Media.Effects;

namespace SiCommonGUI.Configuration
{
	internal class SiCSidePanelConfigurationCerec : SiCSidePanelConfigurationDefault
	{
		public override bool LegendInfo_AddColor => true;
		public override bool UseCollapsingGroupsInIndications => true;

		/// <summary>
		/// The dock area width depends on the current control style.
		/// </summary>
		public override double DockAreaWidth
		{
			get
			{
				// The Indigo style gets the wider dock; every other style gets 265.
				if (SiCThemeSettings.CurrentControlStyle == EControlStyle.Indigo)
					return 320;
				else
					return 265;
			}
		}

		/// <summary>
		/// The result is Visible when either of the first two flags is true. For example, false and
		/// true gives Visible, and false and false gives Collapsed.
		/// </summary>
		public override Visibility MinimizeButtonVisibility(bool CanBeMinimized, bool isBagelToolsInManualCorrelation, bool isExportNextSteps)
		{
			if (CanBeMinimized || isBagelToolsInManualCorrelation)
				return Visibility.Visible;
			return Visibility.Collapsed;
		}

		public override bool HasBlurredBackground => false;

		/// <summary>
		/// Builds a new positioner on each call from the given options and selection target.
		/// </summary>
		public override SiCSidePanelPositioner GetPositioner(SiSSidePanelOptions options, SiESelectionTarget selectionTarget)
		{
			return new SiCSidePanelPositionerForCerec(options, selectionTarget);
		}

		public override bool OpenViewOptionsInCompactMode => true;

		public override bool IsScanbodyTypeForTiBaseNeededInCaseDetails => false;

		public override bool ShowManufacturingDevicesAsStatusRadioButtons => true;

		public override bool AreAbutmentsAndImplantsAllBasedOnTiBase => true;

		/// <summary>
		/// Read each time against the primary screen width in device-independent pixels. A width of
		/// 1280 gives true, and 1366 gives false.
		/// </summary>
		public override bool AdjustLegendForSmallResolution => SystemParameters.PrimaryScreenWidth <= 1280;

		public override bool CollapseDisabledSidePanelCloseButtons => true;
	}
}
