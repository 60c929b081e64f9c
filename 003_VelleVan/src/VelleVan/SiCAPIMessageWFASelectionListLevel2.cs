namespace VelleVan
{
    public class SiCAPIMessageWFASelectionListLevel2
    {
    }
}
