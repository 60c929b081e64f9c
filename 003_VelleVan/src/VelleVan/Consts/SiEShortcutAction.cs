namespace VelleVan.Consts
{
    public enum SiEShortcutAction
    {
    }
}
