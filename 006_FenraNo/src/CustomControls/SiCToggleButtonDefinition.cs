namespace FenraNo.CustomControls
{
    /// <summary>
    /// Describes a control of a notification bubble that can be checked.
    /// </summary>
    public abstract class SiCToggleButtonDefinition : SiCControlDefinition
    {
        public bool IsChecked { get; set; }
    }
}
