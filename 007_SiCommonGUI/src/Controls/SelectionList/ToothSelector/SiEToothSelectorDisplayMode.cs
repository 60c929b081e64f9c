namespace SiCommonGUI.Controls.SelectionList.ToothSelector
{
    /// <summary>
    /// How the tooth selector shows connectors: Cerec shows the unavailable variants, the lab mode
    /// the available ones.
    /// </summary>
    public enum SiEToothSelectorDisplayMode
    {
        Cerec,
        LabModeSinglePage
    }
}
