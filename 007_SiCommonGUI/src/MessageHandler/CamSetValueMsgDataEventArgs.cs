using FenraNo;
using VelleVan.Consts;

namespace SiCommonGUI.MessageHandler
{
    public class CamSetValueMsgDataEventArgs : SiCHandledEventArgs<SiSCAMSetValueMsgData>
    {
        /// <summary>
        /// Lets the sender preset whether the message counts as already handled.
        /// </summary>
        public CamSetValueMsgDataEventArgs(SiSCAMSetValueMsgData data, bool handled)
            : base(data, handled)
        {
        }

        public CamSetValueMsgDataEventArgs(SiSCAMSetValueMsgData data)
            : base(data)
        {
        }
    }
}
