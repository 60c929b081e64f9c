namespace FenraNo.Base
{
    public interface SiIDataMerger
    {
    }
}
