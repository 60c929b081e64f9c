using System.Windows;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// inLab specific implementation for the configuration interface for the restorations
    /// </summary>
    internal class SiCRestorationsConfigurationInLab : SiCRestorationsConfigurationDefault
    {
        /// <inheritdoc/>
        public override bool ShowMillingProgessInToolTip => true;

        /// <inheritdoc/>
        public override Thickness DockbarRestorationSelectorMargin => new Thickness(250, -70, 250, 5);
    }
}
