using System.Windows;
using VelleVan.Consts;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Default Implementation for the restorations.
    /// Returns the values for the inlabstack version.
    /// </summary>
    internal class SiCRestorationsConfigurationInLabStack : SiCRestorationsConfigurationDefault
    {
        /// <inheritdoc/>
        public override bool ShowMillingProgessInToolTip => true;

        /// <inheritdoc/>
        public override bool ShowToolTipOnBlankRestoration(EBlankType blankType)
        {
            // Kidney and Octagon blanks get no tooltip; every other blank type, including values
            // added later, does.
            if (blankType == EBlankType.Kidney || blankType == EBlankType.Octagon)
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc/>
        public override Thickness DockbarRestorationSelectorMargin => new Thickness(350, -70, 350, 5);

        /// <inheritdoc/>
        public override bool SortVisibleItemsByBlankID => true;
    }
}
