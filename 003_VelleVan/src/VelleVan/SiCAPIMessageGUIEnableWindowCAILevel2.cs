namespace VelleVan
{
    public class SiCAPIMessageGUIEnableWindowCAILevel2
    {
    }
}
