namespace FenraNo.CustomControls
{
    /// <summary>
    /// Describes a button that a notification bubble shows.
    /// </summary>
    public class SiCButtonDefinition : SiCControlDefinition
    {
        public bool IsDefault { get; set; }
    }
}
