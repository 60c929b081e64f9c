namespace VelleVan.Interface
{
    public interface SiISelectionList
    {
    }
}
