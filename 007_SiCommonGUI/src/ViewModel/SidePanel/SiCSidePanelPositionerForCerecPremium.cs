/*
 * Side panel positioner for the premium variant. It changes the base defaults only for mill device
 * selection: that panel gets a fixed 280 by 250 floating size, manual sizing, left alignment and a
 * centering height of 250. In the Mill subsystem it is also the only target opened by default.
 * Every other target keeps the base behaviour, except that in Mill it starts closed.
 */
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Commands.WorkflowMessage.Level1;

namespace SiCommonGUI.ViewModel.SidePanel
{
    public class SiCSidePanelPositionerForCerecPremium : SiCSidePanelPositioner
    {
        /// <summary>
        /// Used for both the centering height and the floating height, so the two always match.
        /// </summary>
        private static readonly int _millDevicesHeight = 250;

        public SiCSidePanelPositionerForCerecPremium(SiSSidePanelOptions options, SiESelectionTarget selectionTarget) : base(options, selectionTarget)
        {
        }

        public override bool GetDefaultIsOpen()
        {
            bool isOpen = base.GetDefaultIsOpen();

            // Outside the Mill subsystem, the base decision is returned unchanged.
            if (SiCWFLevel1States.Instance.ActiveSubsystem == ESubsystemMap.Mill)
            {
                isOpen = SelectionTarget == SiESelectionTarget.eMillDeviceSelection;
            }

            return isOpen;
        }

        protected override int GetSidePanelHeightForVerticalCentering()
        {
            int height = base.GetSidePanelHeightForVerticalCentering();

            switch (SelectionTarget)
            {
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
                case SiESelectionTarget.eMillDeviceSelection:
                    // Manual sizing keeps the content from resizing the panel away from the fixed
                    // size set in GetDefaultFloatingSize.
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
                case SiESelectionTarget.eMillDeviceSelection:
                    isLeftAligned = true;
                    break;
            }

            return isLeftAligned;
        }
    }
}
