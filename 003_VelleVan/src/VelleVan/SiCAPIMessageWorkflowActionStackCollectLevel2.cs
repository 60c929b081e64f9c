namespace VelleVan
{
    public class SiCAPIMessageWorkflowActionStackCollectLevel2
    {
    }
}
