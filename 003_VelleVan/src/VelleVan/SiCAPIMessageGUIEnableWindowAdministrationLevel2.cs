namespace VelleVan
{
    public class SiCAPIMessageGUIEnableWindowAdministrationLevel2
    {
    }
}
