namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Configurations for the logging equipment.
    /// </summary>
    internal class SiCLoggingConfigurationConnect : SiCLoggingConfigurationDefault
    {
        /// <summary>
        /// connect part of the logging configuration for productus contrat
        /// </summary>
        public override string ProductNameForProductLogger => "CERECConnect";
    }
}
