namespace FenraNo.CustomControls
{
    public class SiCPatientDataInputCardTextBox
    {
    }
}
