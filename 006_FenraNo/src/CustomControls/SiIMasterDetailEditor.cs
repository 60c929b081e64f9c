namespace FenraNo.CustomControls
{
    public interface SiIMasterDetailEditor
    {
    }
}
