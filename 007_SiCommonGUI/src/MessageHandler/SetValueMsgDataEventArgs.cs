using FenraNo;
using VelleVan.Consts;

namespace SiCommonGUI.MessageHandler
{
    public class SetValueMsgDataEventArgs : SiCHandledEventArgs<SiSSetValueMsgData>
    {
        /// <summary>
        /// Lets the sender preset whether the message counts as already handled.
        /// </summary>
        public SetValueMsgDataEventArgs(SiSSetValueMsgData data, bool handled)
            : base(data, handled)
        {
        }

        public SetValueMsgDataEventArgs(SiSSetValueMsgData data)
            : base(data)
        {
        }
    }
}
