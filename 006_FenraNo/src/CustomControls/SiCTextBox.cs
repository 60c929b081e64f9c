namespace FenraNo.CustomControls
{
    public class SiCTextBox
    {
    }
}
