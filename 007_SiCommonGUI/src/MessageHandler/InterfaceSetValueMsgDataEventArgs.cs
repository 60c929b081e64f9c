/*
 * Wraps interface set-value message data in handled-flag event arguments, either with a preset
 * handled state or with the base class default.
 */
using FenraNo;
using VelleVan.Consts;

namespace SiCommonGUI.MessageHandler
{
    public class InterfaceSetValueMsgDataEventArgs : SiCHandledEventArgs<SiSInterfaceSetValueMsgData>
    {
        public InterfaceSetValueMsgDataEventArgs(SiSInterfaceSetValueMsgData data, bool handled)
            : base(data, handled)
        {
        }

        public InterfaceSetValueMsgDataEventArgs(SiSInterfaceSetValueMsgData data)
            : base(data)
        {
        }
    }
}
