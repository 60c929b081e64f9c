namespace FenraNo.Data
{
    public interface SiIItemObject
    {
    }
}
