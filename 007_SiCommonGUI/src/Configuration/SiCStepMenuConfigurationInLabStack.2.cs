/*
 * Trims the step menu for InLabStack: optionals cannot collapse, the statebar is forced not
 * visible, back and next labels are off, and proxy updates are aborted for the register items.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Configuration
{
    internal class SiCStepMenuConfigurationInLabStack : SiCStepMenuConfigurationDefault
    {
        public override bool CanOptionalsCollapse => false;

        public override bool ForceStatebarNotVisibile => true;

        /// <summary>
        /// In InLabStack it is not appropriate to display the next and prev labels
        /// </summary>
        public override bool ShowBackLabelsAndNextLabels => false;

        /// <summary>
        /// True only for IDM_REGISTER1, IDM_REGISTER2 and IDM_REGISTER_SAVE; for example,
        /// IDM_REGISTER2 gives true and any other value gives false.
        /// </summary>
        public override bool AbortItemProxyUpdate(SiEMenuItemFunction menuItemFunction)
        {
            return menuItemFunction.Equals(SiEMenuItemFunction.IDM_REGISTER1)
                   || menuItemFunction.Equals(SiEMenuItemFunction.IDM_REGISTER2)
                   || menuItemFunction.Equals(SiEMenuItemFunction.IDM_REGISTER_SAVE);
        }
    }
}
