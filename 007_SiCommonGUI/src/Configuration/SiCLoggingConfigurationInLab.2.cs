/*
 * Reports the fixed literal "inLab" as the product logger's product name.
 */
using SiCommonGUI.Managers;

namespace SiCommonGUI.Configuration
{
    internal class SiCLoggingConfigurationInLab : SiCLoggingConfigurationDefault
    {
        public override string ProductNameForProductLogger => "inLab";
    }
}
