namespace VelleVan.Consts
{
    public enum SiEToothSelectorElementSelectionMode
    {
    }
}
