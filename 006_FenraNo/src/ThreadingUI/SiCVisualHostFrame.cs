namespace FenraNo.ThreadingUI
{
    public class SiCVisualHostFrame
    {
    }
}
