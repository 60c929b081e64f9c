namespace FenraNo.CustomControls
{
    public class SiCScrollViewer
    {
    }
}
