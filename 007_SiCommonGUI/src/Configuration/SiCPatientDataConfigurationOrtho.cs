/*
 * Ortho patient data settings: mandatory indicators and the preview media player above the patient
 * list are shown, while the archive item count and the restoration details grid are hidden.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCPatientDataConfigurationOrtho : SiCPatientDataConfigurationDefault
    {
        public override bool ShowMandatoryIndicators => true;

        public override bool ShowArchiveItemsCount => false;

        public override bool IsDetailsRestorationGridVisible => false;

        public override bool ShowPreviewMediaPlayerOnTopOfPatientList => true;
    }
}
