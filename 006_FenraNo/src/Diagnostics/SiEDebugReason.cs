namespace FenraNo.Diagnostics
{
    /// <summary>
    /// Levels of the debug trace and of the log entries it passes on.
    /// </summary>
    public enum SiEDebugReason
    {
        Debug,
        Filter,
        WARNING,
        ERROR,
        LOG1,
        LOG2,
        LOG3
    }
}
