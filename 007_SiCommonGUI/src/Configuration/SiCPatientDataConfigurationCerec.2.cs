/*
 * Overrides patient data display flags. The alternative input card, mandatory indicators and wait
 * indicator are on; the archive item count is off.
 */
using FenraNo.ControlCustomization;

namespace SiCommonGUI.Configuration
{
	internal class SiCPatientDataConfigurationCerec : SiCPatientDataConfigurationDefault
	{
		public override bool ShowPatientDataInputCardWithAlternativeStructure => true;
		public override bool ShowMandatoryIndicators => true;
		public override bool ShowArchiveItemsCount => false;
		public override bool ShowWaitIndicator => true;
	}
}
