namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Configurations for the logging equipment.
    /// </summary>
    internal class SiCLoggingConfigurationInLab : SiCLoggingConfigurationDefault
    {
        /// <summary>
        /// inlab part of the logging configuration for productus contrat
        /// </summary>
        public override string ProductNameForProductLogger => "inLab";
    }
}
