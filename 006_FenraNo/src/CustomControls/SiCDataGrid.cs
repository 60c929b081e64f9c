namespace FenraNo.CustomControls
{
    public class SiCDataGrid
    {
    }
}
