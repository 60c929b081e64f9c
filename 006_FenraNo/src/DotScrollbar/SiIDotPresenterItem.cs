namespace FenraNo.DotScrollbar
{
    public interface SiIDotPresenterItem
    {
    }
}
