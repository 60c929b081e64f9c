namespace FenraNo.CustomControls
{
    public class SiCToggleButton
    {
    }
}
