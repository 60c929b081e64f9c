namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCActionItemMessageViewModel
    {
    }
}
