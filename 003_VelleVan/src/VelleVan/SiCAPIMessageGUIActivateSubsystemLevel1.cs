namespace VelleVan
{
    public class SiCAPIMessageGUIActivateSubsystemLevel1
    {
    }
}
