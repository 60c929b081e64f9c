namespace FenraNo.CustomControls
{
    public class SiCPriorityStackPanel
    {
    }
}
