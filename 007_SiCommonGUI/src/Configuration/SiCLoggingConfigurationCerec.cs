/*
 * Sets the name handed to the product logger to a fixed string and turns on logging of patient
 * searches. Both values are constants.
 */
namespace SiCommonGUI.Configuration
{
    using System.Windows;
    using VelleVan.Consts;
    using SiCommonGUI.Managers;
    using SiCommonGUI.ViewModel;

    internal class SiCLoggingConfigurationCerec : SiCLoggingConfigurationDefault
    {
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
    }
}
