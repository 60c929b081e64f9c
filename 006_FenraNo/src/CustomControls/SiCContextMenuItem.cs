namespace FenraNo.CustomControls
{
    public class SiCContextMenuItem
    {
    }
}
