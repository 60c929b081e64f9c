namespace FenraNo.Base
{
    /// <summary>
    /// An item that can be selected.
    /// </summary>
    public interface SiISelectable
    {
        bool IsSelected { get; set; }
    }
}
