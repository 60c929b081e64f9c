namespace FenraNo
{
    /// <summary>
    /// Reads and writes the user's settings.
    /// </summary>
    public interface SiIConfigurationHelper
    {
    }
}
