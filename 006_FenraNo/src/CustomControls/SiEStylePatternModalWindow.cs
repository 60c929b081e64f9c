namespace FenraNo.CustomControls
{
    /// <summary>
    /// The styles a modal window can be shown in.
    /// </summary>
    public enum SiEStylePatternModalWindow
    {
        Attached,
        eSPReload
    }
}
