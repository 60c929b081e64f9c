namespace FenraNo.Markup
{
    public class SiCResourceSelectorConverter
    {
    }
}
