namespace FenraNo.Base
{
    /// <summary>
    /// A model that takes the values of an info the host sends into its own.
    /// </summary>
    public interface SiIDataMerger
    {
        object Data { get; }

        void Initialize(System.Type dataType);

        void Update(object info);
    }
}
