/*
 * Read-only presentation flags for patient data, covering the date selector, capitalisation, card
 * layout, indicators, counts and wait and preview displays.
 */
namespace SiCommonGUI.Configuration;

public interface SiIPatientDataConfiguration
{
    bool IsDateSelectorVisible { get; }
    
    bool StartWithUpperCase { get; }

    bool ShowPatientDataInputCardWithAlternativeStructure { get; }
    
    bool ShowMandatoryIndicators { get; }

    bool ShowWholeSelectionBar { get; }

    bool ShowArchiveItemsCount { get; }

    bool IsDetailsRestorationGridVisible { get; }

    bool UseAddScanIconInsteadOfAddPatientIcon { get; }

    bool ShowWaitIndicator { get; }

    bool ShowPreviewMediaPlayerOnTopOfPatientList { get; }

} 
