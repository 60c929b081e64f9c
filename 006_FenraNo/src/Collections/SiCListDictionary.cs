namespace FenraNo.Collections
{
    public class SiCListDictionary<TKey, TValue>
    {
    }
}
