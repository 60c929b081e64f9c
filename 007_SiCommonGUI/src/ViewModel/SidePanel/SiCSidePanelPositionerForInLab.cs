/*
 * Side panel positioner for inLab. It decides whether a panel starts open from the name of the
 * selected step menu item and from the active subsystem. Workflow panels get a fixed centering
 * height of 600 and are left aligned.
 */
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Controls.StepMenu;

namespace SiCommonGUI.ViewModel.SidePanel
{
    public class SiCSidePanelPositionerForInLab : SiCSidePanelPositioner
    {
        public SiCSidePanelPositionerForInLab(SiSSidePanelOptions options, SiESelectionTarget selectionTarget) : base(options, selectionTarget)
        {
        }

        public override bool GetDefaultIsOpen()
        {
            bool isOpen = base.GetDefaultIsOpen();

            switch (SelectionTarget)
            {
                case SiESelectionTarget.eSiConstructProductLocal:
                    // The test is on the enum member's name text: any item whose name starts with
                    // "eMIF_Acquire" closes the local product panel, and every other item opens
                    // it. Renaming enum members changes this result.
                    isOpen = !SiCStepMenuManager.Instance.SelectedStepMenuItem.ToString().StartsWith("eMIF_Acquire");
                    break;
                case SiESelectionTarget.eSiConstructDesigner:
                    // The designer panel opens only for items whose name starts with
                    // "eMIF_Design".
                    isOpen = SiCStepMenuManager.Instance.SelectedStepMenuItem.ToString().StartsWith("eMIF_Design");
                    break;
                default:
                    // Only targets not handled above reach this check. In Mill, the listed targets
                    // open and the rest close; outside Mill, the base default stands.
                    if (SiCWFLevel1States.Instance.ActiveSubsystem == ESubsystemMap.Mill)
                    {
                        isOpen = SelectionTarget == SiESelectionTarget.eMillDeviceSelection ||
                            SelectionTarget == SiESelectionTarget.eMillDeviceSelectionForBloom ||
                            SelectionTarget == SiESelectionTarget.eSiConstructProductLocal;
                    }
                    break;
            }

            return isOpen;
        }

        protected override int GetSidePanelHeightForVerticalCentering()
        {
            int height = base.GetSidePanelHeightForVerticalCentering();

            switch (SelectionTarget)
            {
                case SiESelectionTarget.eWorkflow:
                    height = 600;
                    break;
            }

            return height;
        }

        protected override bool ShouldBeLeftAlignedByDefault()
        {
            bool isLeftAligned = base.ShouldBeLeftAlignedByDefault();

            switch (SelectionTarget)
            {
                case SiESelectionTarget.eWorkflow:
                    isLeftAligned = true;
                    break;
            }

            return isLeftAligned;
        }
    }
}
