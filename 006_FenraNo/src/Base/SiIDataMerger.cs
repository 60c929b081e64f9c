namespace FenraNo.Base
{
    /// <summary>
    /// A model that takes the values of an info the host sends into its own.
    /// </summary>
    public interface SiIDataMerger
    {
        void Update(object info);
    }
}
