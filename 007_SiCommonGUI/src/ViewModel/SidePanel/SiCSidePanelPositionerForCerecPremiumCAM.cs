/*
 * Side panel positioner for the CAM variant that changes only the default open state: the CAM
 * product construction panel starts open, and every other target keeps the base default.
 */
using VelleVan.Consts;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Managers;

namespace SiCommonGUI.ViewModel.SidePanel
{
    public class SiCSidePanelPositionerForCerecPremiumCAM : SiCSidePanelPositioner
    {
        public SiCSidePanelPositionerForCerecPremiumCAM(SiSSidePanelOptions options, SiESelectionTarget selectionTarget) : base(options, selectionTarget)
        {
        }
        public override bool GetDefaultIsOpen()
        {
            bool isOpen = base.GetDefaultIsOpen();

            switch (SelectionTarget)
            {
                case SiESelectionTarget.eSiConstructProductCAM:
                    isOpen = true;
                    break;
            }

            return isOpen;
        }
    }
}
