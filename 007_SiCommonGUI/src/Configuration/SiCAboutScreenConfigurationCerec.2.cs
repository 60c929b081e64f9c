/*
 * Supplies the about-screen settings for this product variant: a fixed hyperlink target and label,
 * and a flag that adds the version revision to extended information.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCAboutScreenConfigurationCerec : SiCAboutScreenConfigurationDefault
    {
        #region properties

        public override string HyperLinkUri
        {
            get { return "https://portal.example"; }
        }

        public override string HyperLinkLabel
        {
            get { return "portal.example"; }
        }

        public override bool AddVersionRevisionToExtendedInformation
        {
            get { return true; }
        }

        #endregion properties
    }
}
