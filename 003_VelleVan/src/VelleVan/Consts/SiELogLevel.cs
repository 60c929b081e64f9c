namespace VelleVan.Consts
{
    public enum SiELogLevel
    {
        eInfo,
        LOG_INFO,
        Trace,
        Error,
        Exception,
        Warning,
        Debug,
        LL2,
        LL1,
        LL0,
        LL3,
        LL4,
        LL_WARN,
        Warn,
        Info = eInfo,
        INFO = eInfo,
        ERROR = Error,
        eLL_Info = eInfo,
        eLL_Debug = Debug
    }
}
