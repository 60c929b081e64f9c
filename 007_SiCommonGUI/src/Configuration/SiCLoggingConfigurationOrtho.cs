/*
 * Ortho logging reports a fixed product name instead of the application information manager's
 * value.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCLoggingConfigurationOrtho : SiCLoggingConfigurationDefault
    {
        public override string ProductNameForProductLogger => "CEREC Ortho";
    }
}
