namespace FenraNo.CustomControls
{
    public class SiCComboBoxKeyValue
    {
    }
}
