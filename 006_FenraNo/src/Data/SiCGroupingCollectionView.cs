namespace FenraNo.Data
{
    public class SiCGroupingCollectionView<TKey, TItem, TCollection>
    {
    }
}
