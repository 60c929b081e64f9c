/*
 * Default acquire control settings, all false: no maximum-size live view when no size is stored,
 * not the new guided scanning mode, and available catalogues not visually disabled.
 */
namespace SiCommonGUI.Configuration
{
    public class SiCAcquireControlConfigurationDefault : SiIAcquireControlConfiguration
    {
        public virtual bool OpenLiveViewWithMaxSizeIfNoSizeStoredInRegistry { get { return false; } }

        public virtual bool IsNewGuidedScanningMode { get { return false; } }

        public virtual bool VisuallyDisableAvailableCatalogues { get { return false; } }
    }
}
