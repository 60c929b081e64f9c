/*
 * Answers the patient data screen's layout questions with fixed values. Each property is a virtual
 * getter that returns a constant, with no state or dependencies, so a derived configuration
 * overrides only the flags it needs to change. In this default, the date selector, the whole
 * selection bar, the archive item count and the restoration details grid are on, and names start
 * in upper case. The alternative input card, mandatory indicators, add-scan icon, wait indicator
 * and preview media player are off.
 */
using VelleVan.DTO;
using SiCommonGUI.ViewModel;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Class for the patientdata configuration of the GUI layer.
    /// </summary>
    /// <remarks>
    /// This is the default implementation for SW products without own changes to the configuration files. 
    /// </remarks>
    public class SiCPatientDataConfigurationDefault:
        SiIPatientDataConfiguration
    {
        /// <see cref="SiIPatientDataConfiguration.IsDateSelectorVisible" />
        public virtual bool IsDateSelectorVisible { get { return true; } }

        /// <see cref="SiIPatientDataConfiguration.StartWithUpperCase" />
        public virtual bool StartWithUpperCase
        {
            // There is no backing field, so overriding this getter in a subclass is the only way
            // to change the answer.
            get
            {
                return true;
            }
        }

        /// <see cref="SiIPatientDataConfiguration.ShowPatientDataInputCardWithAlternativeStructure" />
        public virtual bool ShowPatientDataInputCardWithAlternativeStructure
        {
            get
            {
                return false;
            }
        }

        /// <see cref="SiIPatientDataConfiguration.ShowMandatoryIndicators" />
        public virtual bool ShowMandatoryIndicators
        {
            get
            {
                return false;
            }
        }

        /// <see cref="SiIPatientDataConfiguration.ShowWholeSelectionBar" />
        public virtual bool ShowWholeSelectionBar
        {
            get
            {
                return true;
            }
        }

        /// <see cref="SiIPatientDataConfiguration.ShowArchiveItemsCount" />
        public virtual bool ShowArchiveItemsCount
        {
            get
            {
                return true;
            }
        }

        /// <see cref="SiIPatientDataConfiguration.IsDetailsRestorationGridVisible" />
        public virtual bool IsDetailsRestorationGridVisible
        {
            get
            {
                return true;
            }
        }

        /// <see cref="SiIPatientDataConfiguration.UseAddScanIconInsteadOfAddPatientIcon" />
        public virtual bool UseAddScanIconInsteadOfAddPatientIcon
        {
            get
            {
                return false;
            }
        }

        /// <see cref="SiIPatientDataConfiguration.ShowWaitIndicator" />
        public virtual bool ShowWaitIndicator
        {
            get
            {
                return false;
            }
        }

        /// <see cref="SiIPatientDataConfiguration.ShowPreviewMediaPlayerOnTopOfPatientList" />
        public virtual bool ShowPreviewMediaPlayerOnTopOfPatientList
        {
            get
            {
                return false;
            }
        }
    }
}
