namespace FenraNo.Diagnostics
{
    /// <summary>
    /// Writes usage records for analytics.
    /// </summary>
    public interface SiIAnalyticsLogger
    {
        /// <summary>
        /// Writes one record of <paramref name="logType"/> and <paramref name="actionType"/> with
        /// <paramref name="dataToSerialize"/> as its data.
        /// </summary>
        void LogToAnalytics(string logType, string actionType, object dataToSerialize);
    }
}
