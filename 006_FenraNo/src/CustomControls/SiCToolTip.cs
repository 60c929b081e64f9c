namespace FenraNo.CustomControls
{
    public class SiCToolTip
    {
    }
}
