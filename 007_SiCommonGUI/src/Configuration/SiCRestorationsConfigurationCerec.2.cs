/*
 * Overrides one restorations setting so that milling progress shows on the parent restoration.
 */
using VelleVan.Configuration.ControlCustomization;

namespace SiCommonGUI.Configuration
{
	internal class SiCRestorationsConfigurationCerec : SiCRestorationsConfigurationDefault
	{
		#region Manipulation of controls

		public override bool ShowMillingProgessOnParentResotration => true;

		#endregion Manipulation of controls
	}
}
