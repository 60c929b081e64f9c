/*
 * Side-panel settings for PrepCheck that make the Prepcheck legend appearance the default; all
 * other side-panel settings are inherited.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Configuration
{
    internal class SiCSidePanelConfigurationPrepCheck : SiCSidePanelConfigurationDefault
    {
        public override SiELegendAppearance DefaultLegendAppearance
        {
            get
            {
                return SiELegendAppearance.Prepcheck;
            }
        }
    }
}
