namespace VelleVan
{
    public class SiCAPIResourceManager
    {
    }
}
