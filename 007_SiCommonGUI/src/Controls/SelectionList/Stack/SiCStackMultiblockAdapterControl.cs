namespace SiCommonGUI.Controls.SelectionList.Stack
{
    public class SiCStackMultiblockAdapterControl
    {
    }
}
