namespace FenraNo
{
    public class SiCScrollViewerBase
    {
    }
}
