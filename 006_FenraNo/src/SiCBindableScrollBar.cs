namespace FenraNo
{
    public class SiCBindableScrollBar
    {
    }
}
