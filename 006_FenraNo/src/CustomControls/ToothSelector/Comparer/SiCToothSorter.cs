namespace FenraNo.CustomControls.ToothSelector.Comparer
{
    public class SiCToothSorter
    {
    }
}
