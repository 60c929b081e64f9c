/*
 * Step-menu settings for InLab: optional steps cannot collapse, the state bar is forced not
 * visible, back and next labels are off, and item proxy updates are aborted for two missing-data
 * menu functions.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Configuration
{
    internal class SiCStepMenuConfigurationInLab : SiCStepMenuConfigurationDefault
    {
        public override bool CanOptionalsCollapse
        {
            get
            {
                return false;
            }
        }
        public override bool ForceStatebarNotVisibile
        {
            get 
            { 
                return true; 
            }
        }

        public override bool ShowBackLabelsAndNextLabels 
        {
            get 
            { 
                return false; 
            }
        }

        /// <summary>
        /// True for MISSING_PATIENT_DATA and MISSING_TOOTH_DATA, false for every other function.
        /// </summary>
        public override bool AbortItemProxyUpdate( SiEMenuItemFunction menuItemFunction )
        {
            return menuItemFunction.Equals( SiEMenuItemFunction.MISSING_PATIENT_DATA ) || menuItemFunction.Equals( SiEMenuItemFunction.MISSING_TOOTH_DATA );
        }
    }
}
