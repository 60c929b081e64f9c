/*
 * A dock ListViewItem that serves as a drag-and-drop target and registers itself as an anchor for
 * placing step menus. When its DataContext becomes a SiCDockIconPresenterViewModel, the dock icon
 * id selects which SiCStepMenuPositionKey is registered with SiCPositionAnchor, or marks the item
 * as trash or shredder. Drops are accepted only for dragged models flagged IsDragableDelete, and
 * entering or leaving a drag toggles IsDragOverDockIcon. Being a ListViewItem, it also receives
 * the class-wide single-click command binding registered by SiCDockIconPresenterItemsControl.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.ViewModel.Data;
using FenraNo.DragDrop;
using FenraNo.Position;

namespace SiCommonGUI.Controls.SelectionList.DockIconPresenter
{
    using Consts = VelleVan.Consts;

    /// <summary>
    /// Both flags are dependency properties defaulting to false, so they can serve as style or
    /// trigger sources.
    /// </summary>
    public class SiCDockListViewItem : ListViewItem, SiIDragDropTarget
    {
        #region DependencyProperty

        // Using a DependencyProperty as the backing store for IsDragOverDockIcon.
        public static readonly DependencyProperty IsDragOverDockIconProperty =
            DependencyProperty.Register(nameof(IsDragOverDockIcon), typeof(bool), typeof(SiCDockListViewItem));

        // Using a DependencyProperty as the backing store for IsTrashShredderIcon.
        public static readonly DependencyProperty IsTrashShredderIconProperty =
            DependencyProperty.Register(nameof(IsTrashShredderIcon), typeof(bool), typeof(SiCDockListViewItem));

        #endregion

        /// <summary>
        /// Subscribing in the constructor means the anchor keys are set on the first DataContext
        /// assignment and again on each later change.
        /// </summary>
        public SiCDockListViewItem()
        {
            DataContextChanged += DockListViewItem_DataContextChanged;
        }

        #region Public

        #region SiIDragDropTarget methods

        /// <inheritdoc />
        public bool CanDrop(object dragData)
        {
            // Starts false, so null data or data that is not an SiIDragableItemModel is refused.
            var canDrop = false;

            var item = dragData as SiIDragableItemModel;

            if (item != null)
            {
                // Only the model's own IsDragableDelete flag decides; the item's icon, trash or
                // otherwise, is not checked.
                canDrop = item.IsDragableDelete;
            }

            return canDrop;
        }

        #region IsDragOverDockIcon

        /// <summary>
        /// Determines the value for IsDragOverDockIcon Property.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt, ob der Button ein DragDropTarget ist")]
        public bool IsDragOverDockIcon
        {
            get => (bool)GetValue(IsDragOverDockIconProperty);
            set => SetValue(IsDragOverDockIconProperty, value);
        }

        #endregion

        #region IsTrashShredderIcon

        /// <summary>
        /// Determines the value for IsTrashShredderIcon Property.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt, ob das aktuelle DockIcon Element der Papierkorb ist.")]
        public bool IsTrashShredderIcon
        {
            // Only the DataContext handler writes this flag, and only to true; nothing in this
            // class sets it back to false once it is set.
            get => (bool)GetValue(IsTrashShredderIconProperty);
            set => SetValue(IsTrashShredderIconProperty, value);
        }

        #endregion

        /// <inheritdoc />
        public void OnDragEnter()
        {
            // Paired with OnDragLeave; the flag stays true until leave is called.
            IsDragOverDockIcon = true;
        }

        /// <inheritdoc />
        public void OnDragLeave()
        {
            IsDragOverDockIcon = false;
        }

        #endregion

        #endregion

        #region Private

        private void DockListViewItem_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Guard.
            var dockListViewItem = sender as SiCDockListViewItem;
            // The handler is attached to this item itself, so the sender is this instance whenever
            // the cast succeeds.
            if (dockListViewItem == null) return;

            // A null DataContext leaves previously registered keys and the trash flag as they
            // were.
            if (e.NewValue != null)
            {
                var model = e.NewValue as SiCDockIconPresenterViewModel;
                if (model != null)
                {
                    // Icons without a case here, WORKFLOW among them, register no anchor key and
                    // set no flag.
                    var dockIconId = model.DockIcon;
                    switch (dockIconId)
                    {
                        // Register the position key used to place
                        // the step menu at the dock icon.
                        case Consts.SiEDockIcon.CEREC_ASSISTANT:
                        // These six icons all share the YAG_BOTTOM_BOX target, so a step menu for
                        // that target can anchor at any of them.
                        case Consts.SiEDockIcon.WORKFLOWLIGHT_LIB:
                        case Consts.SiEDockIcon.HELP:
                        case Consts.SiEDockIcon.COMMUNICATION:
                        case Consts.SiEDockIcon.PATIENT:
                        case Consts.SiEDockIcon.CASE_MANAGER:
                            // Each case calls SetKey once with DockIcon as the kind; only PLANNING
                            // and LAB_TOOL also add a second key.
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_BOTTOM_BOX, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        case Consts.SiEDockIcon.SETTINGS:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_SYSTEM, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        case Consts.SiEDockIcon.PLANNING:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_BOTTOM_PREPARATION, Consts.SiEMenuTargetKind.DockIcon));
                            // PLANNING also gets a RIC_MODES key of kind YAG through AddKey, so it
                            // anchors two menu targets.
                            SiCPositionAnchor.AddKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.RIC_MODES, Consts.SiEMenuTargetKind.YAG), false);
                            break;

                        case Consts.SiEDockIcon.GRAPHICS_PROCESSING:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_GRAPHICS_PROCESSING, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        case Consts.SiEDockIcon.DOCUMENTATION:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_DOCUMENTATION, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        case Consts.SiEDockIcon.DATA_TRANSFER:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_DATA_TRANSFER, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        case Consts.SiEDockIcon.DOWNLOAD:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_DOWNLOAD, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        case Consts.SiEDockIcon.CERDOCS:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_CERDOCS, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        case Consts.SiEDockIcon.SYNCUBE:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_SYNCUBE, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        case Consts.SiEDockIcon.GALILEOS:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_GALILEOS, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        case Consts.SiEDockIcon.PRIMESCAN:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_PRIMESCAN, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        case Consts.SiEDockIcon.BLUECAM:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_BLUECAM, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        case Consts.SiEDockIcon.INFCAM:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_INFCAM, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        case Consts.SiEDockIcon.BLUECAM_SOLO:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_BLUECAM_SOLO, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        case Consts.SiEDockIcon.INFCAM_SOLO:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_INFCAM_SOLO, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        case Consts.SiEDockIcon.TIMECURE:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_TIMECURE, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        case Consts.SiEDockIcon.OMNICAM:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_OMNICAM, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        case Consts.SiEDockIcon.SIDEXIS:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_SIDEXIS, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        case Consts.SiEDockIcon.INTRAORAL_DUO:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_INTRAORALDUO, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        // The entries of the connect menu are identified by the dock icon name.
                        case Consts.SiEDockIcon.EVVOVIK_CONNECT:
                            // The entry id is the enum member name, so renaming EVVOVIK_CONNECT,
                            // DMC_BOX or SMILECLOUD changes the string the connect menu entries
                            // are matched by.
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_EVVOVIK_CONNECT, Consts.SiEMenuTargetKind.DockIconEntry, Consts.SiEDockIcon.EVVOVIK_CONNECT.ToString()));
                            break;

                        case Consts.SiEDockIcon.DMC_BOX:
                            // DMC_BOX and SMILECLOUD share the YAG_EVVOVIK_CONNECT target with
                            // EVVOVIK_CONNECT and differ only by their entry name.
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_EVVOVIK_CONNECT, Consts.SiEMenuTargetKind.DockIconEntry, Consts.SiEDockIcon.DMC_BOX.ToString()));
                            break;

                        case Consts.SiEDockIcon.SMILECLOUD:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_EVVOVIK_CONNECT, Consts.SiEMenuTargetKind.DockIconEntry, Consts.SiEDockIcon.SMILECLOUD.ToString()));
                            break;

                        case Consts.SiEDockIcon.CEREC_CONNECTION:
                            // CEREC_CONNECTION maps to YAG_CONNECTION with DockIcon kind, not to
                            // the connect-menu target used by the three cases above.
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_CONNECTION, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        case Consts.SiEDockIcon.CERABILITY:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_CERABILITY, Consts.SiEMenuTargetKind.DockIcon));
                            break;

                        case Consts.SiEDockIcon.LAB_TOOL:
                            SiCPositionAnchor.SetKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.YAG_LABTOOL, Consts.SiEMenuTargetKind.DockIcon));
                            // LAB_TOOL adds the same RIC_MODES target as PLANNING but with the
                            // LABTOOL kind, which keeps the two anchors apart.
                            SiCPositionAnchor.AddKey(this, new StepMenu.SiCStepMenuPositionKey(Consts.SiEMenuTarget.RIC_MODES, Consts.SiEMenuTargetKind.LABTOOL), false);
                            break;

                        // Mark TRASH and SHREDDER.
                        case Consts.SiEDockIcon.TRASH:
                        case Consts.SiEDockIcon.SHREDDER:
                            // TRASH and SHREDDER register no position key; they only set the flag,
                            // and SHREDDER clicks stay blocked by CanDoClickCommand unless
                            // configuration forces them.
                            IsTrashShredderIcon = true;
                            break;
                    }
                }
            }
        }

        #endregion
    }
}
