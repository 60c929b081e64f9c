namespace SiCommonGUI.MessageHandler
{
    public class InterfaceSetValueMsgDataEventArgs
    {
    }
}
