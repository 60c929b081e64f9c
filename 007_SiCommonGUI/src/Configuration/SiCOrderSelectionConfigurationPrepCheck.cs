/*
 * Order-selection settings for PrepCheck: the PrepCheck view mode, a minimal template for the case
 * control with a fixed minimum width, and no user manipulation of the patients list.
 */
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.Configuration
{
    internal class SiCOrderSelectionConfigurationPrepCheck : SiCOrderSelectionConfigurationDefault
    {
        public override SiEOrderSelectionViewMode OrderSelectionViewMode
        {
            get
            {
                // use the special prepCheck selection-mode
                return SiEOrderSelectionViewMode.PrepCheckMode;
            }
        }

        /// <summary>
        /// A constant lower bound of 1100.0 for the cases control width, the same on every read.
        /// </summary>
        public override double CasesControlMinWidth
        {
            get
            {
                return 1100.0;
            }
        }
        public override bool UseMinimalTemplateForCaseControl
        {
            get
            {
                return true;
            }
        }

        // Forbid mouse- and keyboard- based drag and drop functions for the case list.
        public override bool CanUserManipulateItemsInPatientsList
        {
            get
            {
                return false;
            }
        }
    }
}
