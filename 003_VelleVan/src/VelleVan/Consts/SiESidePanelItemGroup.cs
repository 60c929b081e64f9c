namespace VelleVan.Consts
{
    public enum SiESidePanelItemGroup
    {
    }
}
