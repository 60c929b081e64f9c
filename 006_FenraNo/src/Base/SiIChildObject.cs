namespace FenraNo.Base
{
    public interface SiIChildObject
    {
    }
}
