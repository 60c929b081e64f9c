namespace VelleVan
{
    public class SiCAPIMessageGUIEnableWindowRestorationLevel3
    {
    }
}
