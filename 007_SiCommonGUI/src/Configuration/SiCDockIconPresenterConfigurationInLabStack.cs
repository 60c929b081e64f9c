namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Configuration class for inlabstack.
    /// </summary>
    internal class SiCDockIconPresenterConfigurationInLabStack : SiCDockIconPresenterConfigurationDefault
    {
        /// <inheritdoc/>
        public override bool HideIconOnConfigDeviceSelected => true;
    }
}
