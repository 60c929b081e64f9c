/*
 * Side panel positioner for Cerec. Each override starts from the base default and replaces it
 * depending on the selection target, the active subsystem or the selected step menu item. Workflow
 * panels are sized from the main window's height minus a fixed header and footer allowance. Mill
 * device selection gets a fixed 280 by 250 box. Both are left aligned and use manual sizing
 * instead of sizing to content.
 */
using System.Windows;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.Managers;
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.SidePanel
{
    public class SiCSidePanelPositionerForCerec : SiCSidePanelPositioner
    {
        /// <summary>
        /// Shared by the centering height and the floating height of the mill device selection
        /// panel, so the two stay equal.
        /// </summary>
        private static readonly int _millDevicesHeight = 250;
        /// <summary>
        /// Subtracted from the main window's ActualHeight for workflow panels; a 1000 pixel high
        /// window gives 800.
        /// </summary>
        private const int _footerHeaderHeightPlusGap = 200;

        public SiCSidePanelPositionerForCerec(SiSSidePanelOptions options, SiESelectionTarget selectionTarget) : base(options, selectionTarget)
        {
        }

        public override bool GetDefaultIsOpen()
        {
            // Order matters: the step menu switch below runs after the Mill check, so for the
            // items it lists it overrides the Mill result.
            bool isOpen = base.GetDefaultIsOpen();
            if (SiCWFLevel1States.Instance.ActiveSubsystem == ESubsystemMap.Mill)
            {
                // In the Mill subsystem only the two mill device selection targets open, and every
                // other target is closed.
                isOpen = SelectionTarget == SiESelectionTarget.eMillDeviceSelection ||
                         SelectionTarget == SiESelectionTarget.eMillDeviceSelectionForBloom;
            }

            // Step menu items not listed here keep the value worked out above.
            switch (SiCStepMenuManager.Instance.SelectedStepMenuItem)
            {
                case SiEMenuItemFunction.eMIF_LibraryTeeth:
                case SiEMenuItemFunction.eMIF_LibrarySteps:
                case SiEMenuItemFunction.eMIF_ChairsideMedicalDevicesGDC:
                case SiEMenuItemFunction.eMIF_ChairsideAccessories:
                case SiEMenuItemFunction.eMIF_ChairsideConnectGDC:
                case SiEMenuItemFunction.eMIF_ChairsideBridgeLibraryConnectionFunctions:
                    {
                        isOpen = SelectionTarget == SiESelectionTarget.eSiConstructProductLocal;
                        break;
                    }
                case SiEMenuItemFunction.eMIF_LaboratoryGDC:
                case SiEMenuItemFunction.eMIF_SystemSetupSystemInfo:
                    {
                        isOpen = SelectionTarget == SiESelectionTarget.eSiConstructProductLocal ||
                            SelectionTarget == SiESelectionTarget.eSiConstructDesigner;
                        break;
                    }
            }

            return isOpen;
        }

        protected override int GetSidePanelHeightForVerticalCentering()
        {
            int height = base.GetSidePanelHeightForVerticalCentering();
            switch (SelectionTarget)
            {
                case SiESelectionTarget.eWorkflow:
                    // With no main window, the base height is kept.
                    if (Application.Current?.MainWindow != null)
                        height = (int)Application.Current.MainWindow.ActualHeight - _footerHeaderHeightPlusGap;
                    break;
                case SiESelectionTarget.eSiConstructDesigner:
                    height = 360;
                    break;
                case SiESelectionTarget.eMillDeviceSelection:
                    height = _millDevicesHeight;
                    break;
            }
            return height;
        }

        public override Size? GetDefaultFloatingSize()
        {
            Size? size = base.GetDefaultFloatingSize();
            switch (SelectionTarget)
            {
                case SiESelectionTarget.eWorkflow:
                    {
                        if (Application.Current?.MainWindow == null)
                            break;
                        // A 150 pixel high window gives -50, so the base size is kept instead of
                        // building a Size with a negative height, which WPF rejects.
                        var screenHeight = (int)Application.Current.MainWindow.ActualHeight - _footerHeaderHeightPlusGap;
                        if (screenHeight >= 0)
                            size = new Size(290, screenHeight);
                        break;
                    }
                case SiESelectionTarget.eMillDeviceSelection:
                    size = new Size(280, _millDevicesHeight);
                    break;
            }
            return size;
        }

        public override SizeToContent GetDefaultSizeToContent()
        {
            SizeToContent size = base.GetDefaultSizeToContent();
            switch (SelectionTarget)
            {
                case SiESelectionTarget.eWorkflow:
                    // Manual means the window size is not taken from its content, so the explicit
                    // sizes set above decide.
                    size = SizeToContent.Manual;
                    break;
                case SiESelectionTarget.eMillDeviceSelection:
                    size = SizeToContent.Manual;
                    break;
            }
            return size;
        }

        protected override bool ShouldBeLeftAlignedByDefault()
        {
            bool isLeftAligned = base.ShouldBeLeftAlignedByDefault();
            switch (SelectionTarget)
            {
                case SiESelectionTarget.eSiConstructDesigner:
                    // The designer panel is forced to the left only in the laboratory step; in
                    // other steps the base decision stands.
                    if (SiCStepMenuManager.Instance.SelectedStepMenuItem == SiEMenuItemFunction.eMIF_LaboratoryGDC)
                        isLeftAligned = true;
                    break;
                case SiESelectionTarget.eWorkflow:
                    isLeftAligned = true;
                    break;
                case SiESelectionTarget.eMillDeviceSelection:
                    isLeftAligned = true;
                    break;
            }
            return isLeftAligned;
        }

        public override int? GetDefaultFloatingLocationY(int lowerExtraOffset)
        {
            // The offset passed to the base is replaced: 5 for workflow panels, 45 for every other
            // target.
            switch (SelectionTarget)
            {
                case SiESelectionTarget.eWorkflow:
                    return base.GetDefaultFloatingLocationY(5);
            }
            return base.GetDefaultFloatingLocationY(45);
        }

        public override int GetDefaultMaxHeight()
        {
            // The workflow maximum follows the window height minus the allowance, the same as its
            // floating height, and eChair always gets 870.
            int maxHeight = base.GetDefaultMaxHeight();
            switch (SelectionTarget)
            {
                case SiESelectionTarget.eWorkflow:
                    maxHeight = (int)Application.Current.MainWindow.ActualHeight - _footerHeaderHeightPlusGap;
                    break;
            }
            if (SelectionTarget == SiESelectionTarget.eChair)
            {
                maxHeight = 870;
            }
            return maxHeight;
        }
    }
}
