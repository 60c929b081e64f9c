namespace FenraNo.CustomControls
{
    /// <summary>
    /// A header item of the master pane of a master-detail editor.
    /// </summary>
    public interface SiIMasterDetailControlHeaderItem
    {
    }
}
