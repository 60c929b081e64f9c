using SiCommonGUI.Managers;

namespace SiCommonGUI.Configuration
{
    public class SiCLoggingConfigurationDefault : SiILoggingConfiguration
    {
        /// <summary>
        /// Gets the name of the product.
        /// </summary>
        public virtual string ProductNameForProductLogger => SiCApplicationInformationManager.Instance.Product.ToString();

        public virtual bool IsPatientSearchLoggingActivated => false;
    }
}
