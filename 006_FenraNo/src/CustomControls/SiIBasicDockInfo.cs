namespace FenraNo.CustomControls
{
    public interface SiIBasicDockInfo
    {
    }
}
