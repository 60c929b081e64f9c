/*
 * Gives the product logger the name "CEREC" and turns on logging of patient searches for this
 * variant; other logging settings stay at their defaults.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCLoggingConfigurationCerec : SiCLoggingConfigurationDefault
    {
        #region override

        public override string ProductNameForProductLogger
        {
            get
            {
                return "CEREC";
            }
        }

        public override bool IsPatientSearchLoggingActivated
        {
            get
            {
                return true;
            }
        }
        #endregion override
    }
}
