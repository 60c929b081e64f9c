/*
 * Overrides the start screen configuration so that the hyperlink is visible.
 */
using FenraNo.ControlCustomization;

namespace SiCommonGUI.Configuration
{
	internal class SiCStartScreenConfigurationCerec : SiCStartScreenConfigurationDefault
	{
		#region Settings

		public override bool IsHyperlinkVisible => true;

		#endregion Settings
	}
}
