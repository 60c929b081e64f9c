namespace FenraNo.CustomControls
{
    public class SiCSeparator
    {
    }
}
