namespace FenraNo.CustomControls
{
    /// <summary>
    /// Base of the descriptions of the controls that a notification bubble shows.
    /// </summary>
    public abstract class SiCControlDefinition
    {
    }
}
