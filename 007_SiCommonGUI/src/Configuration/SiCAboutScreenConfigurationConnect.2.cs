/*
 * Overrides the about-screen hyperlink with a fixed target and label. It also sets flags to add
 * the version number to the link and the revision to the extended information.
 */
using FenraNo.ControlCustomization;

namespace SiCommonGUI.Configuration
{
	internal class SiCAboutScreenConfigurationConnect : SiCAboutScreenConfigurationDefault
	{
		#region Hyperlink

		/// <summary>
		/// Gets the Uri for the hyperlink
		/// </summary>
		public override string HyperLinkUri => "https://my.portal.example/software";
		public override bool AddVersionNumberToUri => true;
		public override string HyperLinkLabel => "my.portal.example";
		public override bool AddVersionRevisionToExtendedInformation => true;
		#endregion Hyperlink
	}
}
