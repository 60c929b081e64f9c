namespace FenraNo.StepMenu
{
    /// <summary>
    /// How the state bar of a step menu item is shown.
    /// </summary>
    public enum SiEStatebarStates
    {
        ShowFull,
        Collapsed,
        FullScreen,
        ShowPermanently,
        Invisible,
        Grey,
        Complete,
        SiSBOff
    }
}
