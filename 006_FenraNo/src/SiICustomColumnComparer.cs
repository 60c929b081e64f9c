namespace FenraNo
{
    public interface SiICustomColumnComparer
    {
    }
}
