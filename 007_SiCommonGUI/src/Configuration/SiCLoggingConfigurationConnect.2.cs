/*
 * Reports the fixed literal "CERECConnect" as the product logger's product name.
 */
using SiCommonGUI.Managers;

namespace SiCommonGUI.Configuration
{
    internal class SiCLoggingConfigurationConnect : SiCLoggingConfigurationDefault
    {
        public override string ProductNameForProductLogger => "CERECConnect";
    }
}
