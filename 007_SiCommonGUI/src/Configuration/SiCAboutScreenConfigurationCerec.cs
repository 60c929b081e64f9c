/*
 * Overrides about-screen defaults with a fixed link and its label, and turns on adding the version
 * revision to extended information.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCAboutScreenConfigurationCerec : SiCAboutScreenConfigurationDefault
    {
        public override string HyperLinkUri => "https://portal.example";

        public override string HyperLinkLabel => "portal.example";

        public override bool AddVersionRevisionToExtendedInformation => true;
    }
}
