namespace VelleVan
{
    public class SiCAPIMessageGUIEnableWindowCAMLevel2
    {
    }
}
