namespace FenraNo.CustomControls
{
    public class SiCTextBlock
    {
    }
}
