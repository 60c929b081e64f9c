/*
 * About-screen settings for the Ortho configuration: a fixed hyperlink target and label, and a
 * request to add the version revision to the extended information.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCAboutScreenConfigurationOrtho : SiCAboutScreenConfigurationDefault
    {
        public override string HyperLinkUri
        {
            get
            {
                return "http://product-info.example";
            }
        }

        public override string HyperLinkLabel 
        { 
            get
            {
                return "product-info.example";
            }
        }

        public override bool AddVersionRevisionToExtendedInformation
        { 
            get
            {
                return true;
            }
        }
    }
}
