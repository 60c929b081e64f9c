namespace FenraNo.Diagnostics
{
    /// <summary>
    /// Levels of the debug trace, from the most detailed up.
    /// </summary>
    public enum SiEDebugReason
    {
        Debug,
        Filter,
        WARNING,
        ERROR
    }
}
