/*
 * Patient-data settings for InLab: the date selector and the whole selection bar are hidden,
 * StartWithUpperCase is off, and mandatory indicators are shown.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCPatientDataConfigurationInLab : SiCPatientDataConfigurationDefault
    {
        public override bool IsDateSelectorVisible
        {
            get
            {
                return false;
            }
        }

        public override bool StartWithUpperCase
        {
            get
            {
                return false;
            }
        }

        public override bool ShowMandatoryIndicators
        {
            get
            {
                return true;
            }
        }

        public override bool ShowWholeSelectionBar
        {
            get
            {
                return false;
            }
        }
    }
}
