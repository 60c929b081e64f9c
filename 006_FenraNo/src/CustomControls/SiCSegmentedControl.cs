namespace FenraNo.CustomControls
{
    public class SiCSegmentedControl
    {
    }
}
