namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCSelectionListItemCtrlModel<TInfo, TControl>
    {
    }
}
