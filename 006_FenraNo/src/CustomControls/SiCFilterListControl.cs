namespace FenraNo.CustomControls
{
    public class SiCFilterListControl
    {
    }
}
