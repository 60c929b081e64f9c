namespace FenraNo.StepMenu
{
    /// <summary>
    /// Which confirmation a step menu item shows.
    /// </summary>
    public enum SiEConfirmType
    {
        Confirmation,
        Default
    }
}
