using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Controls.StepMenu;

namespace SiCommonGUI.ViewModel.SidePanel
{
    /// <summary>
    /// Positioner for the side panel for Cerec.
    /// </summary>
    public class SiCSidePanelPositionerForCerec : SiCSidePanelPositioner
    {
        #region constants

        /// <summary>
        /// Shared by the Patient centering height, floating size and max height, so all three stay
        /// equal. For example, a 1080 pixel main window gives 880.
        /// </summary>
        private const int _footerHeaderHeightPlusGap = 200;

        /// <summary>
        /// Shared by the centering height and the floating size, so the mill devices panel is
        /// centered on the same height it is drawn at.
        /// </summary>
        private static readonly int _millDevicesHeight = 250;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCSidePanelPositionerForCerec"/> class.
        /// </summary>
        /// <param name="options">The SSidePanelOptions to use for configuring the positioning of the side panel.</param>
        /// <param name="selectionTarget">The SiESelectionTarget of the side panel.</param>
        public SiCSidePanelPositionerForCerec(SiSSidePanelOptions options, SiESelectionTarget selectionTarget)
            : base(options, selectionTarget)
        {
        }

        #region properties for Evvovik specific options

        /// <summary>
        /// Returns default value for "AreSidePanelsOpen" of the options.
        /// </summary>
        /// <returns>True if side panels are by default normally open, false otherwise.</returns>
        public override bool GetDefaultIsOpen()
        {
            bool isOpen = base.GetDefaultIsOpen();

            if (SiCWFLevel1States.Instance.ActiveSubsystem == ESubsystemMap.SCAN)
            {
                // In the SCAN subsystem, only the mill device and scan mode panels open by
                // default.
                isOpen = (SelectionTarget == SiESelectionTarget.MillDevices || SelectionTarget == SiESelectionTarget.ScanMode);
            }

            // This runs after the SCAN check, so a pen or brush step overrides that result. Every
            // other step keeps the earlier value.
            switch (SiCStepMenuManager.Instance.SelectedStepMenuItem)
            {
                case SiEMenuItemFunction.DESIGN_OPERATIONS_ACTIVATE_PEN_TOOL:
                case SiEMenuItemFunction.DESIGN_OPERATIONS_ACTIVATE_PEN_TOOL_STRETCH:
                case SiEMenuItemFunction.PROCESS_OPERATIONS_ActivatePenTool:
                case SiEMenuItemFunction.PROCESS_OPERATIONS_ActivatePenToolStretch:
                case SiEMenuItemFunction.EDIT_ACTIVATE_PEN_TOOL:
                case SiEMenuItemFunction.EDIT_ACTIVATE_PEN_TOOL_STRETCH:
                    // In the pen tool steps, only the edge brush settings panel opens by default.
                    // Every other panel is closed, even in SCAN.
                    isOpen = (SelectionTarget == SiESelectionTarget.EdgeBrushSettings);
                    break;
                case SiEMenuItemFunction.DESIGN_OPERATIONS_ACTIVATE_BRUSH_TOOL:
                case SiEMenuItemFunction.ACTIVATE_BRUSH_TOOL:
                    isOpen = (SelectionTarget == SiESelectionTarget.EdgeBrushSettings || SelectionTarget == SiESelectionTarget.BrushSettings);
                    break;
            }

            return isOpen;
        }

        #endregion

        #region height

        /// <summary>
        /// Returns height of side panel.
        /// </summary>
        /// <returns>Height of the side panel.</returns>
        protected override int GetSidePanelHeightForVerticalCentering()
        {
            int height = base.GetSidePanelHeightForVerticalCentering();

            if (SelectionTarget == SiESelectionTarget.Patient)
            {
                // Without a main window, the base height is kept.
                if (Application.Current?.MainWindow != null)
                {
                    height = (int)Application.Current.MainWindow.ActualHeight - _footerHeaderHeightPlusGap;
                }
            }
            else if (SelectionTarget == SiESelectionTarget.BrushSettings)
            {
                // This dummy value is used to leave a hole in the middle of the artha window.
                height = 360;
            }
            else if (SelectionTarget == SiESelectionTarget.MillDevices)
            {
                height = _millDevicesHeight;
            }

            return height;
        }

        /// <summary>
        /// Returns default value for "FloatingSize" of the options.
        /// </summary>
        /// <returns>A SSideSize struct set to ActualHeight 0 mean use Specified Height.</returns>
        public override Size? GetDefaultFloatingSize()
        {
            var floatingSize = base.GetDefaultFloatingSize();

            if (SelectionTarget == SiESelectionTarget.Patient)
            {
                if (Application.Current?.MainWindow != null)
                {
                    // The height must match the Patient value used for centering and max height,
                    // or the panel is centered on a height it does not have. Before the main window
                    // is laid out the height is negative, and the base size is kept.
                    int height = (int)Application.Current.MainWindow.ActualHeight - _footerHeaderHeightPlusGap;
                    if (height >= 0)
                    {
                        floatingSize = new Size(290, height);
                    }
                }
            }
            else if (SelectionTarget == SiESelectionTarget.MillDevices)
            {
                floatingSize = new Size(280, _millDevicesHeight);
            }

            return floatingSize;
        }

        /// <summary>
        /// Returns default value for "SizeToContent" of the options.
        /// </summary>
        /// <returns>A SizeToContent value to mean how side panels fill the window.</returns>
        public override SizeToContent GetDefaultSizeToContent()
        {
            SizeToContent sizeToContent = base.GetDefaultSizeToContent();

            if (SelectionTarget == SiESelectionTarget.Patient)
            {
                // Manual keeps the fixed floating size given for Patient instead of resizing the
                // panel to its content.
                sizeToContent = SizeToContent.Manual;
            }
            else if (SelectionTarget == SiESelectionTarget.MillDevices)
            {
                sizeToContent = SizeToContent.Manual;
            }

            return sizeToContent;
        }

        #endregion

        #region position

        /// <summary>
        /// Returns true if this side panel should be left aligned by default. False if right aligned.
        /// </summary>
        /// <returns>True if this side panel should be left aligned by default.</returns>
        protected override bool ShouldBeLeftAlignedByDefault()
        {
            var shouldBeLeftAlignedByDefault = base.ShouldBeLeftAlignedByDefault();

            if (SelectionTarget == SiESelectionTarget.BrushSettings)
            {
                // Specify explicitly which menu item will have a left aligned side panel.
                switch (SiCStepMenuManager.Instance.SelectedStepMenuItem)
                {
                    // Only this step left-aligns brush settings. Under
                    // DESIGN_OPERATIONS_ACTIVATE_BRUSH_TOOL the base alignment is kept.
                    case SiEMenuItemFunction.ACTIVATE_BRUSH_TOOL:
                        shouldBeLeftAlignedByDefault = true;
                        break;
                }
            }
            else if (SelectionTarget == SiESelectionTarget.Patient)
            {
                shouldBeLeftAlignedByDefault = true;
            }
            else if (SelectionTarget == SiESelectionTarget.MillDevices)
            {
                shouldBeLeftAlignedByDefault = true;
            }

            return shouldBeLeftAlignedByDefault;
        }

        /// <summary>
        /// Returns the default value of "FloatingLocation" of options.
        /// </summary>
        /// <param name="lowerExtraOffset">The extra offset in pixels to move the floating windows up.</param>
        /// <returns>The default value of "FloatingLocation" of options.</returns>
        public override int? GetDefaultFloatingLocationY(int lowerExtraOffset)
        {
            // The caller's offset is not used: Patient panels get 5 pixels and every other target
            // gets 45, whatever value is passed in.
            return base.GetDefaultFloatingLocationY(SelectionTarget == SiESelectionTarget.Patient ? 5 : 45);
        }

        /// <summary>
        /// Returns the max height of side panel based on selection target.
        /// </summary>
        /// <returns>The max height of side panel based on selection target.</returns>
        public override int GetDefaultMaxHeight()
        {
            int result = base.GetDefaultMaxHeight();

            if (SelectionTarget == SiESelectionTarget.Patient)
            {
                if (Application.Current?.MainWindow != null)
                {
                    result = (int)Application.Current.MainWindow.ActualHeight - _footerHeaderHeightPlusGap;
                }
            }
            // Patient and Cutback cannot both match, so this check does not undo the Patient
            // value. Cutback gets a fixed max height of 870.
            if (SelectionTarget == SiESelectionTarget.Cutback)
            {
                result = 870;
            }

            return result;
        }
        #endregion
    }
}
