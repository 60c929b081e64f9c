using FenraNo;
using VelleVan.Consts;

namespace SiCommonGUI.MessageHandler
{
    public class DeviceInfoEventArgs : SiCHandledEventArgs<SiSDeviceInfo>
    {
        /// <summary>
        /// Lets the sender preset whether the message counts as already handled.
        /// </summary>
        public DeviceInfoEventArgs(SiSDeviceInfo data, bool handled)
            : base(data, handled)
        {
        }

        public DeviceInfoEventArgs(SiSDeviceInfo data)
            : base(data)
        {
        }
    }
}
