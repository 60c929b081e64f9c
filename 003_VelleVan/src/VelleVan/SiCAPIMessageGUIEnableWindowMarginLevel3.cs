namespace VelleVan
{
    public class SiCAPIMessageGUIEnableWindowMarginLevel3
    {
    }
}
