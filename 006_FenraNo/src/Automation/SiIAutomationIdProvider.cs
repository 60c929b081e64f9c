namespace FenraNo.Automation
{
    public interface SiIAutomationIdProvider
    {
    }
}
