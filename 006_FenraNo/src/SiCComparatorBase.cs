namespace FenraNo
{
    public abstract class SiCComparatorBase
    {
    }
}
