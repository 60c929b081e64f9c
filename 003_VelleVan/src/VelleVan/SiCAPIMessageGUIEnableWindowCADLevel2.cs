namespace VelleVan
{
    public class SiCAPIMessageGUIEnableWindowCADLevel2
    {
    }
}
