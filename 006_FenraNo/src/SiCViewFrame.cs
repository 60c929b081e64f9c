namespace FenraNo
{
    public class SiCViewFrame
    {
    }
}
