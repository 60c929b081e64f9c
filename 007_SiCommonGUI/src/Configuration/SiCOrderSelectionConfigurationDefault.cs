/*
 * Default order selection settings: CERECMode view, a cases control at least 900 wide, the full
 * case template, and users may change items in the patients list.
 */
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.Configuration
{
    public class SiCOrderSelectionConfigurationDefault : SiIOrderSelectionConfiguration
    {
        public virtual SiEOrderSelectionViewMode OrderSelectionViewMode => SiEOrderSelectionViewMode.CERECMode;

        public virtual double CasesControlMinWidth => 900;

        public virtual bool UseMinimalTemplateForCaseControl => false;

        public virtual bool CanUserManipulateItemsInPatientsList => true;
    }
}
