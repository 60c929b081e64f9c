namespace FenraNo.CustomControls
{
    /// <summary>
    /// The data context of the master or the detail pane of a master-detail editor.
    /// </summary>
    public interface SiIMasterDetailControl
    {
    }
}
