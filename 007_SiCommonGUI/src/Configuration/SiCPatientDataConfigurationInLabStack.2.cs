/*
 * Hides the patient data date selector; the Connect variant shows it.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCPatientDataConfigurationInLabStack : SiCPatientDataConfigurationDefault
    {
        public override bool IsDateSelectorVisible => false;
    }
}
