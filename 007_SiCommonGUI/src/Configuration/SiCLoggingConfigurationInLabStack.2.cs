/*
 * Reports the fixed literal "inLabStack" as the product logger's product name.
 */
using SiCommonGUI.Managers;

namespace SiCommonGUI.Configuration
{
    internal class SiCLoggingConfigurationInLabStack : SiCLoggingConfigurationDefault
    {
        public override string ProductNameForProductLogger => "inLabStack";
    }
}
