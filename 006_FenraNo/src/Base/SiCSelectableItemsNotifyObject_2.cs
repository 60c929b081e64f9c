namespace FenraNo.Base
{
    public class SiCSelectableItemsNotifyObject<TKey, TItem>
    {
    }
}
