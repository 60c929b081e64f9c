/*
 * Event arguments carrying a CAD set-value message, with the handled flag either given by the
 * caller or left to the base class.
 */
using FenraNo;
using VelleVan.Consts;


namespace SiCommonGUI.MessageHandler
{
    public class CadSetValueMsgDataEventArgs : SiCHandledEventArgs<SiSCADSetValueMsgData>
    {
        public CadSetValueMsgDataEventArgs(SiSCADSetValueMsgData data, bool handled)
			: base(data, handled)
        {

        }

        public CadSetValueMsgDataEventArgs(SiSCADSetValueMsgData data)
            : base(data)
        {
        }

    }
}
