using System.Windows;
using SiCommonGUI.Controls.CrystalLayer;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Configuration implementation specific for InLabStack.
    /// </summary>
    internal class SiCHeaderBarConfigurationInLabStack : SiCHeaderBarConfigurationDefault
    {
        /// <inheritdoc/>
        public override ComponentResourceKey HeaderBarButtonStyle => HeaderBarButtonStyleManager.InLabStackHeaderBarStyle;

        /// <inheritdoc/>
        public override bool ShrinkLogoButton => true;
    }
}
