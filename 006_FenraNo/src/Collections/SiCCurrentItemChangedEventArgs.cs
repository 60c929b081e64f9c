namespace FenraNo.Collections
{
    public class SiCCurrentItemChangedEventArgs<T>
    {
    }
}
