namespace FenraNo.SelectionList
{
    public class SiCSelectionListModel<TItem, TInfo>
    {
    }
}
