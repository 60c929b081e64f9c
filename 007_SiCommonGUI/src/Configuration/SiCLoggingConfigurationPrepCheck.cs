/*
 * Logging settings for PrepCheck that give the product logger the fixed product name "prepCheck".
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCLoggingConfigurationPrepCheck : SiCLoggingConfigurationDefault
    {
        public override string ProductNameForProductLogger
        {
            get
            {
                return "prepCheck";
            }
        }
    }
}
