namespace FenraNo.Collections
{
    public interface SiIMultiSelectableItem
    {
    }
}
