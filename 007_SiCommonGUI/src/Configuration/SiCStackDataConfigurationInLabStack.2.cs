/*
 * Enables patient search over the message queue for InLabStack stack data.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCStackDataConfigurationInLabStack : SiCStackDataConfigurationDefault
    {
        public override bool EnableMessageQueuePatientSearch => true;
    }
}
