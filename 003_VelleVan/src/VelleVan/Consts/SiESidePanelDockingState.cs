namespace VelleVan.Consts
{
    public enum SiESidePanelDockingState
    {
    }
}
