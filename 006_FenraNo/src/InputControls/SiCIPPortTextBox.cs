namespace FenraNo.InputControls
{
    public class SiCIPPortTextBox
    {
    }
}
