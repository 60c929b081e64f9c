namespace FenraNo.SelectionList
{
    /// <summary>
    /// Selection list whose item models are any SiISelectionListItem.
    /// </summary>
    public abstract class SiCSelectionListModel<T> : SiCommonGUI.Controls.SelectionList.SiCSelectionListModel<SiISelectionListItem, T>
    {
    }
}
