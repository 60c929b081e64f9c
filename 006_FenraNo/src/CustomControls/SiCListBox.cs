namespace FenraNo.CustomControls
{
    public class SiCListBox
    {
    }
}
