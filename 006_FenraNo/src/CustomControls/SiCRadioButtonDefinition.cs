namespace FenraNo.CustomControls
{
    /// <summary>
    /// Describes a radio button that a notification bubble shows.
    /// </summary>
    public class SiCRadioButtonDefinition : SiCToggleButtonDefinition
    {
    }
}
