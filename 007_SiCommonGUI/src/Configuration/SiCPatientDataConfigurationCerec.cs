/*
 * Tunes the patient data views for this variant. The alternative input card structure, the
 * mandatory-field indicators, the wait indicator and the preview media player above the patient
 * list are on. The archive item count is hidden. All five values are constants.
 */
namespace SiCommonGUI.Configuration
{
    using SiCommonGUI.Configuration.Container;

    internal class SiCPatientDataConfigurationCerec : SiCPatientDataConfigurationDefault
    {
        public override bool ShowPatientDataInputCardWithAlternativeStructure
        {
            get
            {
                return true;
            }
        }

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

        public override bool ShowWaitIndicator
        {
            get
            {
                return true;
            }
        }

        public override bool ShowPreviewMediaPlayerOnTopOfPatientList
        {
            get
            {
                return true;
            }
        }

    }
}
