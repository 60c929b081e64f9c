namespace FenraNo.CustomControls
{
    public class SiCFilterDateControl
    {
    }
}
