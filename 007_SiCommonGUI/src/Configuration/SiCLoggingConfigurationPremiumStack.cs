/*
 * Gives the product logger the name used for the premium stack variant; nothing else about logging
 * changes.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCLoggingConfigurationPremiumStack : SiCLoggingConfigurationDefault
    {
        #region override

        public override string ProductNameForProductLogger
        {
            get
            {
                return "CEREC Premium Stack";
            }
        }

        #endregion override
    }
}
