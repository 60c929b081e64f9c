/*
 * Adjusts the step menu for the premium stack variant: optional items cannot collapse, the state
 * bar is forced hidden, and back and next labels are not shown.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Configuration
{
    internal class SiCStepMenuConfigurationPremiumStack : SiCStepMenuConfigurationDefault
    {
        #region Properties

        public override bool CanOptionalsCollapse
        {
            get { return false; }
        }
        /// <summary>
        /// Returns true for exactly three menu item functions: the encrypt case, the decrypt case
        /// and the single manual CAM case collection. Every other function returns false.
        /// </summary>
        public override bool AbortItemProxyUpdate(SiEMenuItemFunction menuItemFunction)
        {
            return menuItemFunction.Equals(SiEMenuItemFunction.EncryptCaseDuomoMillbox) ||
                    menuItemFunction.Equals(SiEMenuItemFunction.DecryptCaseDuomoMillbox) ||
                    menuItemFunction.Equals(SiEMenuItemFunction.CaseCollectionDuoMoMillBoxSingleManualCAM);
        }

        public override bool ForceStatebarNotVisibile
        {
            get { return true; }
        }
        public override bool ShowBackLabelsAndNextLabels
        {
            get { return false; }
        }
        #endregion Properties
    }
}
