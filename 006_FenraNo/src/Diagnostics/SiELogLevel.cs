namespace FenraNo.Diagnostics
{
    /// <summary>
    /// Log levels, ordered from the most detailed to the most severe, so that levels compare with
    /// &lt; and &gt;; the names of one level (LL0 to LL4 run from trace to error) stand together.
    /// </summary>
    public enum SiELogLevel
    {
        Trace,
        LL0,
        Debug,
        eLL_Debug,
        LL1,
        eInfo,
        LOG_INFO,
        INFO,
        eLL_Info,
        LL2,
        Info,
        Warning,
        LL_WARN,
        LL3,
        Warn,
        ERROR,
        LL4,
        Error,
        Exception
    }
}
