/*
 * Read-only flags for the acquire control, covering live view sizing, scanning mode and catalogue
 * display.
 */
namespace SiCommonGUI.Configuration;

public interface SiIAcquireControlConfiguration
{
    bool OpenLiveViewWithMaxSizeIfNoSizeStoredInRegistry { get; }
    bool IsNewGuidedScanningMode { get; }
    bool VisuallyDisableAvailableCatalogues { get; }
}
