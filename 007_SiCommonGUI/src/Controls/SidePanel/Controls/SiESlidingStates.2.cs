namespace SiCommonGUI.Controls.SidePanel.Controls
{
    #region Enumerations

    /// <summary>
    /// Defines the different states the Sliding Buttons can get.
    /// </summary>
    public enum SiESlidingStates
    {
        // No Sliding is supported ! Just a normal Expandable Button
        NotSupported,
        // The associated Sliding-Container is disabled ! Button can't be enabled because it is a END-WORKFLOW designer
        Disabled,
        // The associated Sliding-Container is enabled and can be opened !
        Enabled,
        // The associated Sliding-Container is enabled, open and is visible right now !
        Sliding
    }
    #endregion
}
