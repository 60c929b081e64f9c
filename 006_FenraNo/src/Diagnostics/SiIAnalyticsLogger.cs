namespace FenraNo.Diagnostics
{
    public interface SiIAnalyticsLogger
    {
    }
}
