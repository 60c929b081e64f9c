namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    public class SiCBridgeItemsToTextMultiConverter
    {
    }
}
