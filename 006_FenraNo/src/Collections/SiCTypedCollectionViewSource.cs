namespace FenraNo.Collections
{
    public class SiCTypedCollectionViewSource<T>
    {
    }
}
