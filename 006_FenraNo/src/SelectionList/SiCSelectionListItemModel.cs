namespace FenraNo.SelectionList
{
    public class SiCSelectionListItemModel
    {
    }
}
