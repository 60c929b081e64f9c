namespace VelleVan
{
    public class SiCAPIMessageWorkflowActionLevel1
    {
    }
}
