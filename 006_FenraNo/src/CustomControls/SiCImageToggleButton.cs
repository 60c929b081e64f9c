namespace FenraNo.CustomControls
{
    public class SiCImageToggleButton
    {
    }
}
