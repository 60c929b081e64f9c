/*
 * Overrides the tooth selector so that connectors show for every restoration type.
 */
using FenraNo;
using FenraNo.ControlCustomization;

namespace SiCommonGUI.Configuration
{
	internal class SiCToothSelectorConfigurationCerec : SiCToothSelectorConfigurationDefault
	{
		public override bool AreConnectorsVisibleRegardlessOfRestorationType => true;
	}
}
