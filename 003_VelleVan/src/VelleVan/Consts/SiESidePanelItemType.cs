namespace VelleVan.Consts
{
    public enum SiESidePanelItemType
    {
    }
}
