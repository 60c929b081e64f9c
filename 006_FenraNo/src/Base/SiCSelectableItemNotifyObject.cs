namespace FenraNo.Base
{
    public class SiCSelectableItemNotifyObject
    {
    }
}
