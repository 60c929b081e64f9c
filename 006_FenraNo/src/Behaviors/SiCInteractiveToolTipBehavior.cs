namespace FenraNo.Behaviors
{
    public class SiCInteractiveToolTipBehavior
    {
    }
}
