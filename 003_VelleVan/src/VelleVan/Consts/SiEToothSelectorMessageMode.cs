namespace VelleVan.Consts
{
    public enum SiEToothSelectorMessageMode
    {
    }
}
