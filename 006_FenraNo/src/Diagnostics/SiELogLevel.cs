namespace FenraNo.Diagnostics
{
    public enum SiELogLevel
    {
        eInfo,
        LOG_INFO,
        Info,
        Trace,
        Error,
        Exception,
        Warning,
        INFO,
        ERROR,
        Debug,
        LL2,
        LL1,
        LL0,
        LL3,
        LL4,
        eLL_Info,
        LL_WARN,
        Warn,
        eLL_Debug
    }
}
