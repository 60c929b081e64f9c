/*
 * Makes each entry of a dock icon list act as a drop target and links the entry to step-menu
 * positions. The drag-drop side is stateless apart from IsDragOverDockIcon: CanDrop accepts any
 * dragged item model flagged as deletable, and OnDragEnter and OnDragLeave switch the flag on and
 * off. The positioning side runs whenever the DataContext changes. If the new context is a dock
 * icon presenter view model, its DockIcon value chooses which step-menu position keys are attached
 * to this item through SiCPositionAnchor, or marks the item as the trash icon instead.
 */
using FenraNo.DragDrop;
using FenraNo.Position;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.DockIconPresenter
{
    /// <summary>
    ///  Button für die DockIcon Steuerelemente
    /// </summary>
    public class SiCDockListViewItem : ListViewItem, SiIDragDropTarget
    {
        /// <summary>
        /// Only wires the DataContext handler; no keys or flags are set until a context arrives.
        /// </summary>
        public SiCDockListViewItem()
        {
            // Subscribing in the constructor means the first DataContext assigned to this
            // container, and every later one, runs the icon-to-menu mapping below.
            DataContextChanged += DockListViewItem_DataContextChanged;
        }

        /// <summary>
        ///  IsDragOverDockIcon-Dependency-Property
        /// </summary>
        public static readonly DependencyProperty IsDragOverDockIconProperty =
            DependencyProperty.Register(
                "IsDragOverDockIcon",
                typeof(bool),
                typeof(SiCDockListViewItem));

        /// <summary>
        ///  IsTrashShredderIcon-Dependency-Property
        /// </summary>
        public static readonly DependencyProperty IsTrashShredderIconProperty =
            DependencyProperty.Register(
                "IsTrashShredderIcon",
                typeof(bool),
                typeof(SiCDockListViewItem));

        /// <summary>
        /// Prüft, ob das aktuelle Element das angegebene Element empfangen kann.
        /// </summary>	
        public bool CanDrop(object dragData)
        {
            // Starting from false means any payload that is not a draggable item model is refused.
            // For example, a null or a plain string returns false.
            var value = false;
            // The type pattern tests type and non-null in one step, so no separate null check is
            // needed.
            if (dragData is SiIDragableItemModel dragItem)
            {
                // Acceptance depends only on the dragged item's IsDragableDelete flag and not on
                // which icon this entry shows. Every dock entry therefore answers the same for the
                // same item.
                value = dragItem.IsDragableDelete;
            }
            return value;
        }

        /// <summary>
        ///  Gibt zurück oder setzt, ob der Button ein DragDropTarget ist
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt, ob der Button ein DragDropTarget ist")]
        public bool IsDragOverDockIcon
        {
            // The unboxing cast cannot fail on a missing value because the property defaults to
            // false rather than null.
            get { return (bool)GetValue(IsDragOverDockIconProperty); }
            set { SetValue(IsDragOverDockIconProperty, value); }
        }

        /// <summary>
        ///  Gibt zurück oder setzt, ob das aktuelle DockIcon Element der Papierkorb ist.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt, ob das aktuelle DockIcon Element der Papierkorb ist.")]
        public bool IsTrashShredderIcon
        {
            get { return (bool)GetValue(IsTrashShredderIconProperty); }
            set { SetValue(IsTrashShredderIconProperty, value); }
        }

        /// <summary>
        /// Ereignismethode zur Behandlung des 'DragEnter'-Ereignisses
        /// </summary>
        public void OnDragEnter()
        {
            // Part of the SiIDragDropTarget contract. It only raises the flag, and OnDragLeave
            // must be called to lower it again.
            IsDragOverDockIcon = true;
        }

        /// <summary>
        /// Ereignismethode zur Behandlung des 'DragLeave'-Ereignisses
        /// </summary>
        public void OnDragLeave()
        {
            // Restores the default so the item no longer reports a drag hovering over it.
            IsDragOverDockIcon = false;
        }
        /// <summary>
        /// Translates the new data context's DockIcon into position-anchor keys, so that step-menu
        /// entries for that target can locate this dock item.
        /// </summary>
        private void DockListViewItem_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A guard that returns when the sender is not a dock list view item. The work below
            // acts on this instance directly.
            if (!(sender is SiCDockListViewItem dockListViewItem))
            {
                return;
            }

            // When the context is cleared to null, nothing is removed. Keys and the trash flag set
            // for an earlier context stay in place.
            if (e.NewValue != null)
            {
                // Contexts of any other type are ignored entirely.
                if (e.NewValue is SiCDockIconPresenterViewModel model)
                {
                    switch (model.DockIcon)
                    {
                        // The scan and clinical mode icons fall through to a bare break, so they
                        // get no anchor key and leave the trash flag unchanged.
                        case VelleVan.Consts.SiEDockIcon.ScanControl:
                        case VelleVan.Consts.SiEDockIcon.ScanControlUnilateral:
                        case VelleVan.Consts.SiEDockIcon.FastScan:
                        case VelleVan.Consts.SiEDockIcon.ClinicalMode:
                        case VelleVan.Consts.SiEDockIcon.TimeAxialTheraMaps:
                            break;
                        // These seven archive and processing icons all share a single target. Each
                        // one anchors to the Archive menu position.
                        case VelleVan.Consts.SiEDockIcon.PatientArchive:
                        case VelleVan.Consts.SiEDockIcon.FolderProcessing:
                        case VelleVan.Consts.SiEDockIcon.AcquisitionProcessingRegistration:
                        case VelleVan.Consts.SiEDockIcon.AcquisitionProcessing:
                        case VelleVan.Consts.SiEDockIcon.Data3dQaLib:
                        case VelleVan.Consts.SiEDockIcon.CadCaManualCad:
                        case VelleVan.Consts.SiEDockIcon.ProductionQualityControl:
                            // SetKey is used for the single primary key of an icon. The cases that
                            // need a second key add it afterwards with AddKey.
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.Archive));
                            break;
                        case VelleVan.Consts.SiEDockIcon.Viewer3d:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.Viewer3d));
                            break;
                        case VelleVan.Consts.SiEDockIcon.SmileDesignDialog:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.SmileDesign));
                            // The smile design icon carries two keys: its main SmileDesign target
                            // plus a MenuPartActions target of kind Activity. The extra key is
                            // added after SetKey.
                            SiCPositionAnchor.AddKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.MenuPartActions, VelleVan.Consts.SiEMenuTargetKind.Activity), false);
                            break;
                        case VelleVan.Consts.SiEDockIcon.ConstructionAnalysis:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.FaceMotionVideoDialog));
                            break;
                        case VelleVan.Consts.SiEDockIcon.DesignCad:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.Visualization));
                            break;
                        case VelleVan.Consts.SiEDockIcon.Cbvt:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.PmdCad));
                            break;
                        case VelleVan.Consts.SiEDockIcon.Cbct:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.CrossSectionViewDialog));
                            break;
                        case VelleVan.Consts.SiEDockIcon.ExportStlSctrl3Shape:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.Virtuo));
                            break;
                        case VelleVan.Consts.SiEDockIcon.ExportVtkSctrl3:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.Cerec));
                            break;
                        case VelleVan.Consts.SiEDockIcon.BoardingCommon:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.Boarding));
                            break;
                        case VelleVan.Consts.SiEDockIcon.MaintenancePortal:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.MaintenancePortal));
                            break;
                        case VelleVan.Consts.SiEDockIcon.EmployeeExpiresWarning:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.UserManagementRoot));
                            break;
                        case VelleVan.Consts.SiEDockIcon.SetupProffix:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.SystemConfigManagementSetupProffix));
                            break;
                        case VelleVan.Consts.SiEDockIcon.Contacts:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.Contacts));
                            break;
                        case VelleVan.Consts.SiEDockIcon.SetupManagement:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.SystemConfigManagementRoot));
                            break;
                        case VelleVan.Consts.SiEDockIcon.RoomPlanPreview:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.OperatorRemote));
                            break;
                        case VelleVan.Consts.SiEDockIcon.CadCaMobilNangle:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.MobilComponentConstruction));
                            break;
                        case VelleVan.Consts.SiEDockIcon.CriticalFilesSendPortal:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.TherapyCentre));
                            break;
                        case VelleVan.Consts.SiEDockIcon.LicensesManagement:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.Licenses));
                            break;
                        case VelleVan.Consts.SiEDockIcon.EvvoVikAppSetupManagement:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.MenuPartSetupManagement));
                            break;
                        case VelleVan.Consts.SiEDockIcon.EvvoVikUserManagement:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.MenuPartUserManagement));
                            break;
                        case VelleVan.Consts.SiEDockIcon.DownloadPhysio:
                            // The three download icons share the Download target and Download
                            // kind. They differ only in the third argument, which is the enum
                            // member's name, for example "DownloadPhysio".
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.Download, VelleVan.Consts.SiEMenuTargetKind.Download, VelleVan.Consts.SiEDockIcon.DownloadPhysio.ToString()));
                            break;
                        case VelleVan.Consts.SiEDockIcon.DownloadGeneralTerms:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.Download, VelleVan.Consts.SiEMenuTargetKind.Download, VelleVan.Consts.SiEDockIcon.DownloadGeneralTerms.ToString()));
                            break;
                        case VelleVan.Consts.SiEDockIcon.DownloadBiogenerics:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.Download, VelleVan.Consts.SiEMenuTargetKind.Download, VelleVan.Consts.SiEDockIcon.DownloadBiogenerics.ToString()));
                            break;
                        case VelleVan.Consts.SiEDockIcon.OrderCheck:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.OrderCheck));
                            break;
                        case VelleVan.Consts.SiEDockIcon.DataAPI:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.DataAPI));
                            break;
                        case VelleVan.Consts.SiEDockIcon.SystemCheck:
                            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.MenuPartSummary));
                            // Like the smile design case, system check gets a second key through
                            // AddKey. Its main MenuPartSummary key is paired with MenuPartActions,
                            // but this time of kind Deactivation.
                            SiCPositionAnchor.AddKey(this, new SiCStepMenuPositionKey(VelleVan.Consts.SiEMenuTarget.MenuPartActions, VelleVan.Consts.SiEMenuTargetKind.Deactivation), false);
                            break;
                        // Both folder media icons become trash icons, and no position key is set
                        // for them.
                        case VelleVan.Consts.SiEDockIcon.FolderMedia:
                        case VelleVan.Consts.SiEDockIcon.FolderMediaUnregistered:
                            IsTrashShredderIcon = true;
                            break;
                        // Any dock icon not listed leaves this item unchanged.
                        default:
                            break;
                    }
                    
                }
            }
        }
    }
}
