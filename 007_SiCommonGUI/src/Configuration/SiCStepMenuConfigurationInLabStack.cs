/*
 * Changes the inLabStack step menu: optionals cannot collapse, the state bar is forced hidden,
 * back and next labels are off, and proxy updates are aborted for two menu functions.
 */
using System;
using VelleVan.Consts;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Configuration class for inlabstack.
    /// </summary>
    internal class SiCStepMenuConfigurationInLabStack : SiCStepMenuConfigurationDefault
    {
        /// <inheritdoc/>
        public override bool CanOptionalsCollapse => false;

        /// <inheritdoc/>
        public override bool ForceStatebarNotVisibile => true;

        /// <inheritdoc/>
        public override bool ShowBackLabelsAndNextLabels => false;

        /// <inheritdoc/>
        public override bool AbortItemProxyUpdate(SiEMenuItemFunction menuItemFunction)
        {
            bool result = false;

            // Only material and shading selection return true; every other function falls through
            // to the false held in result.
            if (menuItemFunction.Equals(SiEMenuItemFunction.SELECT_MATERIAL) || menuItemFunction.Equals(SiEMenuItemFunction.SELECT_SHADING))
            {
                return true;
            }

            return result;
        }
    }
}
