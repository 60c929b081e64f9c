/*
 * Read-only settings for order selection: a SiEOrderSelectionViewMode, a minimum case control
 * width, and flags for a minimal template and for whether users may change items in the patients
 * list.
 */
namespace SiCommonGUI.Configuration;

using global::SiCommonGUI.Controls.SelectionList;

public interface SiIOrderSelectionConfiguration
{
    SiEOrderSelectionViewMode OrderSelectionViewMode { get; }
    
    double CasesControlMinWidth { get; }

    bool UseMinimalTemplateForCaseControl { get; }
    
    bool CanUserManipulateItemsInPatientsList { get; }
}
