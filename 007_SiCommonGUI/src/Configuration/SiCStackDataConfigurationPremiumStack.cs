/*
 * Turns on patient search through the message queue for the premium stack variant; all other stack
 * data settings keep their defaults.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using SiCommonGUI.Types;
using SiCommonPortalInterface.Dto.Model.ReportDataDtoSample;

namespace SiCommonGUI.Configuration
{
    public class SiCStackDataConfigurationPremiumStack : SiCStackDataConfigurationDefault
    {
        public override bool EnableMessageQueuePatientSearch { get { return true; } }
    }
}
