/*
 * Overrides the acquire control configuration so that guided scanning mode is on.
 */
using FenraNo.ControlCustomization;

namespace SiCommonGUI.Configuration
{
	internal class SiCAcquireControlConfigurationConnect : SiCAcquireControlConfigurationDefault
	{
		#region configuration

		public override bool IsNewGuidedScanningMode => true;
		#endregion configuration
	}
}
