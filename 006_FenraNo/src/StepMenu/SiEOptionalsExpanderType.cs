namespace FenraNo.StepMenu
{
    /// <summary>
    /// How a step menu shows the control that expands or collapses its optional items.
    /// </summary>
    public enum SiEOptionalsExpanderType
    {
        Standard,
        Hyperlink,
        Bullets,
        MinimizedButton
    }
}
