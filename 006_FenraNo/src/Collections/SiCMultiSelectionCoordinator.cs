namespace FenraNo.Collections
{
    public class SiCMultiSelectionCoordinator
    {
    }
}
