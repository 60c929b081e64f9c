namespace FenraNo.CustomControls
{
    /// <summary>
    /// Describes a check box that a notification bubble shows.
    /// </summary>
    public class SiCCheckBoxDefinition : SiCToggleButtonDefinition
    {
    }
}
