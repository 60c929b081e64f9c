namespace FenraNo
{
    public class SiCKeyGesture
    {
    }
}
