namespace FenraNo.SelectionList
{
    public interface SiISelectionListItem
    {
    }
}
