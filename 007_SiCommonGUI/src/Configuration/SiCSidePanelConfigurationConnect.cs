namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Default Implementation for the sidepanel.
    /// Returns the values for the connect product
    /// </summary>
    internal class SiCSidePanelConfigurationConnect : SiCSidePanelConfigurationDefault
    {
        /// <inheritdoc/>
        public override bool UseCollapsingGroupsInIndications => true;
    }
}
