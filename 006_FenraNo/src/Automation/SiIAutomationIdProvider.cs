namespace FenraNo.Automation
{
    /// <summary>
    /// Gives the ID that UI automation finds an item by.
    /// </summary>
    public interface SiIAutomationIdProvider
    {
        string AutomationId { get; }
    }
}
