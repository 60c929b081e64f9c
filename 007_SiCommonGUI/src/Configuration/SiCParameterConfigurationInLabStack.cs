/*
 * Overrides the default parameter configuration for inLabStack: compact parameters are allowed,
 * user presets are switched off, a fixed whitelist of eighteen parameters is visible and two of
 * them hide their expand-button text.
 */
using VelleVan.Consts;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Implementation of the parameter configuartion with specific inCam or inlabStack settings.
    /// </summary>
    internal class SiCParameterConfigurationInLabStack : SiCParameterConfigurationDefault
    {
        /// <inheritdoc/>
        public override bool CanUseCompactParameters()
        {
            return true;
        }

        /// <inheritdoc/>
        public override bool GetIsVisible(SiEConfigParameters parameter, SiEParameterGroup parameterGroup, bool isInConfig, bool hasExtendedLicense, bool isSplitted)
        {
            // Visibility depends only on the parameter; group, config state, license and split
            // flags are ignored, so a listed parameter is visible in every group.
            switch (parameter)
            {
                case SiEConfigParameters.AccuracyOption:
                case SiEConfigParameters.ModelEdgeHardness:
                case SiEConfigParameters.Easygrind:
                case SiEConfigParameters.AllowMillingWithoutContacts:
                case SiEConfigParameters.AllowMillingWithIncompatibleBlock:
                case SiEConfigParameters.AllowIncompatibleMaterials:
                case SiEConfigParameters.EdgeHardness:
                case SiEConfigParameters.MillingSolidness:
                case  SiEConfigParameters.SegmentConnectivityThickness:
                case SiEConfigParameters.CalculateGutterCoverageRuleFrequency:
                case SiEConfigParameters.ColorSchemesColorsForUndefineColorDefinition:
                case SiEConfigParameters.MaterialDefinitionOverview:
                case SiEConfigParameters.JawMotionMeasureRuleFrequencySet:
                case SiEConfigParameters.TexturizeSlicesBelow:
                case SiEConfigParameters.SprueDiameter:
                case SiEConfigParameters.SpruePosition:
                case SiEConfigParameters.MillingMode:
                case SiEConfigParameters.ProcessingMode:
                    // Each of the eighteen case labels above falls through to this single return
                    // true; adding a parameter to the whitelist means adding one case label.
                    return true;
                default:
                    // Any parameter not listed, including enum members added later, is hidden.
                    return false;
            }
        }

        /// <inheritdoc/>
        public override bool GetShowExpandButtonText(SiEConfigParameters parameter)
        {
            // Starts at true so every parameter shows its expand-button text unless matched below.
            var showText = true;
            switch (parameter)
            {
                // Both exceptions are also in the visibility whitelist, so they are the only
                // visible parameters whose expander shows no text.
                case SiEConfigParameters.SegmentConnectivityThickness:
                case SiEConfigParameters.JawMotionMeasureRuleFrequencySet:
                    showText = false;
                    break;
            }

            return showText;
        }

        /// <inheritdoc/>
        public override bool SupportsUserPresets => false;
    }
}
