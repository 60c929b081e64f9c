namespace FenraNo.Data
{
    public class SiCGroup<TKey, TItem>
    {
    }
}
