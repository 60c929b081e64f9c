namespace VelleVan.Consts
{
    /// <summary>
    /// How the options of a GUI control group are stacked; vertical by default.
    /// </summary>
    public enum SiEGUIControlGroupStackDirection
    {
        Vertical,
        Horizontal
    }
}
