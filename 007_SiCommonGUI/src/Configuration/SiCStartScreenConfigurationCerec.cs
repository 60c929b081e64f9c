namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// cerec specific implementation for the configuration interface for the start screen
    /// </summary>
    internal class SiCStartScreenConfigurationCerec : SiCStartScreenConfigurationDefault
    {
        /// <inheritdoc/>
        public override bool IsHyperlinkVisible => true;
    }
}
