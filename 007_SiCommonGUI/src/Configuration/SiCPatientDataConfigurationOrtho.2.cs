/*
 * Patient-data settings for Ortho: mandatory indicators are shown, while the archive item count
 * and the details restoration grid are hidden.
 */
namespace SiCommonGUI.Configuration {
  internal class SiCPatientDataConfigurationOrtho : SiCPatientDataConfigurationDefault {

    public override bool ShowMandatoryIndicators => true;

    public override bool ShowArchiveItemsCount => false;

    public override bool IsDetailsRestorationGridVisible => false;

  }
}
