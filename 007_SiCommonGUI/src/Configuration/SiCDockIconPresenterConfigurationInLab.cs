namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// inLab specific implementation for the configuration interface for the DockIconPresenter
    /// </summary>
    internal class SiCDockIconPresenterConfigurationInLab : SiCDockIconPresenterConfigurationDefault
    {
        /// <inheritdoc/>
        public override bool DisableOnActivePortalClient => true;
    }
}
