namespace FenraNo.Base
{
    public class SiCSelectableItemsNotifyObject<T>
    {
    }
}
