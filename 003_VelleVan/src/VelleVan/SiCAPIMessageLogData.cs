namespace VelleVan
{
    public class SiCAPIMessageLogData
    {
    }
}
