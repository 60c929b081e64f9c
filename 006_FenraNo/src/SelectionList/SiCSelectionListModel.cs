namespace FenraNo.SelectionList
{
    public class SiCSelectionListModel<T>
    {
    }
}
