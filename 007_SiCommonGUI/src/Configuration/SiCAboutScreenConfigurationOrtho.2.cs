/*
 * About-screen settings for Ortho: replaces the link and label and adds the version revision,
 * while still not adding the version number to the link.
 */
namespace SiCommonGUI.Configuration {
  internal class SiCAboutScreenConfigurationOrtho : SiCAboutScreenConfigurationDefault {

    public override string HyperLinkUri { get { return "http://product-site.example"; } }

    public override string HyperLinkLabel { get { return "product-site.example"; } }

    public override bool AddVersionRevisionToExtendedInformation { get { return true; } }
  }
}
