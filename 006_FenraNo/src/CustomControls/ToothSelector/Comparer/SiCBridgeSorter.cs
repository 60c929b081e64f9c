namespace FenraNo.CustomControls.ToothSelector.Comparer
{
    public class SiCBridgeSorter
    {
    }
}
