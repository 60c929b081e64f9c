namespace FenraNo.CustomControls
{
    public class SiCFeatureHint
    {
    }
}
