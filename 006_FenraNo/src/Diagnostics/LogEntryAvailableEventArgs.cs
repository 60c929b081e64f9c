namespace FenraNo.Diagnostics
{
    public class LogEntryAvailableEventArgs
    {
    }
}
