using System.Windows;
using SiCommonGUI.Controls.CrystalLayer;
using SiCommonGUI.Controls;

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
