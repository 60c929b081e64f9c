namespace FenraNo.Manager
{
    public class SiCKeyPressedTimoutEventArgs
    {
    }
}
