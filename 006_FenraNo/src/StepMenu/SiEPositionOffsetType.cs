namespace FenraNo.StepMenu
{
    /// <summary>
    /// Which offset a step menu takes from its place; Sample menus follow the dock bar.
    /// </summary>
    public enum SiEPositionOffsetType
    {
        Default,
        Sample
    }
}
