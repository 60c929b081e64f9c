namespace FenraNo.Data
{
    /// <summary>
    /// An item whose visibility and enabled state can be read and set.
    /// </summary>
    public interface SiIItemObject
    {
        bool IsEnabled { get; set; }

        bool IsVisible { get; set; }
    }
}
