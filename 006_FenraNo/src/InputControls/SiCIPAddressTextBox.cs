namespace FenraNo.InputControls
{
    public class SiCIPAddressTextBox
    {
    }
}
