namespace FenraNo
{
    public class SiCResizeBubble
    {
    }
}
