namespace FenraNo.Base
{
    public class SiCSortedObservableCollection<T>
    {
    }
}
