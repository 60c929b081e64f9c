namespace FenraNo.CustomControls
{
    /// <summary>
    /// An item of the master pane of a master-detail editor.
    /// </summary>
    public interface SiIMasterDetailControlItem
    {
        bool IsSelected { get; }

        bool IsVisible { get; }
    }
}
