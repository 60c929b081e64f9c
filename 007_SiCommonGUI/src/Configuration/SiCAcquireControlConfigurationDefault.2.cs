/*
 * Default acquire-control setting: live view is not opened at maximum size without a stored size.
 */
namespace SiCommonGUI.Configuration
{
    public class SiCAcquireControlConfigurationDefault : SiIAcquireControlConfiguration
    {
        public virtual bool OpenLiveViewWithMaxSizeIfNoSizeStoredInRegistry { get { return false; } }
    }
}
