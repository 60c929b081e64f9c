namespace FenraNo
{
    public interface SiIConfigurationHelper
    {
    }
}
