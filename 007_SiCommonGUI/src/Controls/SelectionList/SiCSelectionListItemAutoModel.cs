namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCSelectionListItemAutoModel
    {
    }
}
