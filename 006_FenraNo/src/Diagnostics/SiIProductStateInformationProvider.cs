namespace FenraNo.Diagnostics
{
    public interface SiIProductStateInformationProvider
    {
    }
}
