namespace FenraNo.CustomControls.ToothSelector
{
    public class SiCToothSelectorClickEventArgs
    {
    }
}
