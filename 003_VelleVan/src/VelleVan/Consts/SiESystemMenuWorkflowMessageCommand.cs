namespace VelleVan.Consts
{
    public enum SiESystemMenuWorkflowMessageCommand
    {
    }
}
