namespace VelleVan.Consts
{
    public enum SiESelectionTargetKind
    {
    }
}
