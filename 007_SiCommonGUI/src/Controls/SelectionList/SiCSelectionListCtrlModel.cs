namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCSelectionListCtrlModel<TInfo, TControl>
    {
    }
}
