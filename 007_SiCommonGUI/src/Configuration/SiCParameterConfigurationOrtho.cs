/*
 * Ortho parameter rules: compact parameters are always allowed, and a parameter is visible only if
 * it is one of seven fixed parameters and belongs to the acquire control group.
 */
using VelleVan.Consts;
using VelleVan.Consts.EnumConstants;

namespace SiCommonGUI.Configuration
{
    public class SiCParameterConfigurationOrtho : SiCParameterConfigurationDefault
    {
        public override bool CanUseCompactParameters()
        {
            return true;
        }

        public override bool GetIsVisible(SiEConfigParameters parameter, SiEParameterGroup parameterGroup, bool isInConfig, bool hasExtendedLicense, bool isSplitted)
        {
            // Only parameter and parameterGroup decide the result; isInConfig, hasExtendedLicense
            // and isSplitted are ignored. For example, siPsOci is visible in AcquireControl and
            // hidden in every other group.
            bool isStandardParameter =
                parameter == SiEConfigParameters.siPsBsd ||
                parameter == SiEConfigParameters.siPsBps ||
                parameter == SiEConfigParameters.siPsGlo ||
                parameter == SiEConfigParameters.siPsGps ||
                parameter == SiEConfigParameters.siPsGlf ||
                parameter == SiEConfigParameters.siPsGpf ||
                parameter == SiEConfigParameters.siPsOci;

            return isStandardParameter && parameterGroup == SiEParameterGroup.AcquireControl;
        }
    }
}
