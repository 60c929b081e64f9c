/*
 * Opens the side panel by default when the selection target is teeth selection; every other
 * target, and all position, size and docking defaults, come unchanged from the base positioner.
 */
using System.Windows;
using VelleVan.Consts;
using FenraNo.Helpers;
using SiEffects;

namespace SiCommonGUI.ViewModel.SidePanel
{
    public class SiCSidePanelPositionerForInLabCAM : SiCSidePanelPositioner
    {
        public SiCSidePanelPositionerForInLabCAM(SiSSidePanelOptions options, SiESelectionTarget selectionTarget) : base(options, selectionTarget)
        {
        }

        public override bool GetDefaultIsOpen()
        {
            // Starting from the base value means targets not listed below keep the base default,
            // which is false.
            var result = base.GetDefaultIsOpen();
            switch (SelectionTarget)
            {
                case SiESelectionTarget.TeethSelection:
                    result = true;
                    break;
            }
            return result;
        }
    }
}
