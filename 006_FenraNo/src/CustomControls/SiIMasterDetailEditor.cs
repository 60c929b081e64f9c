namespace FenraNo.CustomControls
{
    /// <summary>
    /// The data context of a master-detail editor: the data contexts of its two panes.
    /// </summary>
    public interface SiIMasterDetailEditor
    {
        SiIMasterDetailControl CurrentMasterControlDataContext { get; }

        SiIMasterDetailControl CurrentDetailControlDataContext { get; }
    }
}
