namespace FenraNo.Data
{
    /// <summary>
    /// An item whose visibility and enabled state can be read.
    /// </summary>
    public interface SiIItemObject
    {
        bool IsEnabled { get; }

        bool IsVisible { get; }
    }
}
