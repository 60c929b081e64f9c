namespace FenraNo.Base
{
    public class SiCItemNotifyObject
    {
    }
}
