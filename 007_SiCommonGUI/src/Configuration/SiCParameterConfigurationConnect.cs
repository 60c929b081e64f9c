/*
 * Overrides the default parameter configuration for Connect: three margin-thickness style keys
 * point at CEREC-specific parameter groups, compact parameters are allowed, and the visibility
 * check shows only two preview parameters.
 */
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.ViewModel;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Implementation of the parameter configuartion with specific connect configurations.
    /// </summary>
    internal class SiCParameterConfigurationConnect : SiCParameterConfigurationDefault
    {
        /// <inheritdoc/>
        public override ComponentResourceKey CrownAnatomic_MarginThickness_StyleResourceKey => new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginThicknessCEREC);

        /// <inheritdoc/>
        public override ComponentResourceKey Inlay_MarginThickness_StyleResourceKey => new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayMarginThicknessCEREC);

        /// <inheritdoc/>
        public override ComponentResourceKey Veneer_MarginThickness_StyleResourceKey => new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerMarginThicknessCEREC);

        /// <inheritdoc/>
        public override bool GetIsVisible(SiEConfigParameters parameter, SiEParameterGroup parameterGroup, bool isInConfig, bool hasExtendedLicense, bool isSplitted)
        {
            // The isInConfig, hasExtendedLicense and isSplitted arguments are ignored; only the
            // parameter and its group decide the result.
            switch (parameter)
            {
                case SiEConfigParameters.EVPModelSkullBreadthPreview:
                case SiEConfigParameters.EVPModelSkullHeightPreview:
                    // Both skull preview parameters are visible only inside MODEL_GENERATION; the
                    // same parameter in any other group gives false.
                    if (parameterGroup == SiEParameterGroup.MODEL_GENERATION)
                    {
                        return true;
                    }

                    return false;
                // Every other parameter is hidden whatever its group, e.g.
                // EVPModelSkullHeightPreview in MODEL_GENERATION gives true, while any other
                // parameter in that group gives false.
                default:
                    return false;
            }
        }

        /// <inheritdoc/>
        public override bool CanUseCompactParameters()
        {
            return true;
        }
    }
}
