using FenraNo.AboutScreen.ViewModel;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Implementation of the configuration interface for the AboutScreen
    /// </summary>
    internal class SiCAboutScreenConfigurationConnect : SiCAboutScreenConfigurationDefault
    {
        /// <summary>
        /// Contains the Uri
        /// </summary>
        public override string HyperLinkUri => @"https://portal.example/software";

        /// <summary>
        /// Add the version number to uri
        /// </summary>
        public override bool AddVersionNumberToUri => true;

        /// <summary>
        /// Label of the hyperlink
        /// </summary>
        public override string HyperLinkLabel => @"portal.example";

        /// <summary>
        /// flag if the revision data is visible
        /// </summary>
        public override bool AddVersionRevisionToExtendedInformation => true;
    }
}
