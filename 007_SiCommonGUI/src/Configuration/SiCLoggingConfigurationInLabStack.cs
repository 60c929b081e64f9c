namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Configurations for the logging equipment.
    /// </summary>
    internal class SiCLoggingConfigurationInLabStack : SiCLoggingConfigurationDefault
    {
        /// <summary>
        /// inLabStack part of the logging configuration for productus contrat
        /// </summary>
        public override string ProductNameForProductLogger => "inLabStack";
    }
}
