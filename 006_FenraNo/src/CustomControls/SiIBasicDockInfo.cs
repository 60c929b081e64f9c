namespace FenraNo.CustomControls
{
    /// <summary>
    /// An element that can be docked into a dock area.
    /// </summary>
    public interface SiIBasicDockInfo
    {
        bool IsDocked { get; }
    }
}
