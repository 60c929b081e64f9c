/*
 * Patient-data settings for PrepCheck that show mandatory indicators and hide the archive item
 * count; other settings are inherited.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCPatientDataConfigurationPrepCheck : SiCPatientDataConfigurationDefault
    {
        public override bool ShowMandatoryIndicators
        {
            get
            {
                return true;
            }
        }
        public override bool ShowArchiveItemsCount
        {
            get
            {
                return false;
            }
        }
    }
}
