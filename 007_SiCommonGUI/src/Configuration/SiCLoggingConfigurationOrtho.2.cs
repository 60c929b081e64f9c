/*
 * Logging settings for Ortho, giving a fixed product name to the product logger.
 */
namespace SiCommonGUI.Configuration {
  internal class SiCLoggingConfigurationOrtho : SiCLoggingConfigurationDefault {

    public override string ProductNameForProductLogger {
      get { return "CEREC Ortho"; }
    }
  }
}
