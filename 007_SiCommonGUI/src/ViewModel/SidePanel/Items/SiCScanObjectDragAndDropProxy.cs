/*
 * Drag-and-drop proxy button for scan object and scan object sub-item view models, which it
 * reaches through its DataContext. On load it installs a custom adorner made of a container image
 * plus the dragged item's drag icon, and it loads two cursors from embedded resources. CanDrop
 * accepts a drop onto the item itself or onto a target that the dragged view model allows. When a
 * drop completes on the source proxy, the target's view model receives the source id and switches
 * its context menu to the drag-and-drop menu with a swap flag, and that menu opens. Drag enter and
 * leave toggle IsDragMouseOver on the view model under this proxy.
 */
using System.ComponentModel;
using System.IO;
using System.Reflection;
using VelleVan;
using SiCommonGUI.ViewModel.SidePanel.Content;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using FenraNo.DragDrop;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    class SiCScanObjectDragAndDropProxy : SiCDragDropProxyButton
    {
        #region dependency property 
        /// <summary>
        /// Dependency property for UseDragAndDropList
        /// </summary>
        public static readonly DependencyProperty UseDragAndDropListProperty =
            DependencyProperty.Register("UseDragAndDropList", typeof(bool), typeof(SiCScanObjectDragAndDropProxy),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Registered with false as its default; the description says it tells whether a list of
        /// allowed drop targets must be defined for the button.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück ob eine Liste von erlaubten Drop-Targets für das Button definiert werden muss.")]
        public bool UseDragAndDropList
        {
            get { return (bool)this.GetValue(UseDragAndDropListProperty); }
            set { this.SetValue(UseDragAndDropListProperty, value); }
        }
        #endregion

        #region Fields
        /// <summary>
        /// The cursors stay null until Loaded runs; until then the cursor getters fall back to the
        /// base cursors.
        /// </summary>
        private Cursor _dropAllowedCursor;
        private Cursor _dropNotAllowedCursor;
        private Cursor _dropSelfCursor;
        #endregion

        #region Constructor

        public SiCScanObjectDragAndDropProxy()
        {
            // The adorner is built on Loaded from the DataContext present at that moment. WPF can
            // raise Loaded more than once, and each time rebuilds the adorner and reloads the
            // cursors.
            this.Loaded += (sender, e) =>
            {
                Grid container = this.CreateCustomDragAndDropAdorner();
                // 70 by 70 matches the grid size set in CreateCustomDragAndDropAdorner.
                Size size = new Size(70, 70);
                SiCDefaultDragDropAdorner adorner = new SiCDefaultDragDropAdorner(this, false, 1.0, container, size);
                SiCDragDropHelper.SetCustomDragDropControl(this, adorner);

                // Both cursor files are read from this assembly's embedded resources by their
                // manifest names.
                Assembly assembly = Assembly.GetExecutingAssembly();
                Stream stream =
                    assembly.GetManifestResourceStream("SiCommonGUI.Resources.Cursors.SiRSCSwapDrop.cur");
                _dropAllowedCursor = new Cursor(stream);
                Stream stream2 =
                    assembly.GetManifestResourceStream("SiCommonGUI.Resources.Cursors.SiRSCSwapForbidden.cur");
                _dropNotAllowedCursor = new Cursor(stream2);
                // Dropping onto itself uses the standard hand cursor rather than a resource file.
                _dropSelfCursor = Cursors.Hand;
            };
        }

        #endregion

        #region Override Methods

        protected override void DragDropHelper_ItemDropped(object sender, SiCDragDropEventArgs e)
        {
            // Base handling runs before the scan-object-specific menu handling.
            base.DragDropHelper_ItemDropped(sender, e);

            //Drag out items
            SiCScanObjectSubItemViewModel draggedSubScanObjectVM = e.DragData as SiCScanObjectSubItemViewModel;
            SiCScanObjectViewModel draggedScanObjectVM = e.DragData as SiCScanObjectViewModel;

            // Only the proxy whose DataContext is the dragged view model, which is the drag
            // source, goes on to prepare the target.
            if (draggedSubScanObjectVM != null && draggedSubScanObjectVM == this.DataContext as SiCScanObjectSubItemViewModel)
            {
                // If the drop did not land on another proxy of this type, nothing further happens.
                SiCScanObjectDragAndDropProxy dropTarget = e.DragTarget as SiCScanObjectDragAndDropProxy;

                //Drop target data context is a reference SubItem - ScanObject 
                if (dropTarget != null)
                {
                    SiCScanObjectSubItemViewModel vmDataContext = dropTarget.DataContext as SiCScanObjectSubItemViewModel;
                    SiCScanObjectViewModel refScanObjectVM = dropTarget.DataContext as SiCScanObjectViewModel;

                    // A sub item is identified by ItemID, while a whole scan object target is
                    // identified by its adapter identifier read as a string.
                    string sDragedItemId = draggedSubScanObjectVM.ItemID;
                    bool isSwapAllowed;
                    if (vmDataContext != null)
                    {
                        vmDataContext.SetDragAndDropSourceId(sDragedItemId);
                        // The swap permission is checked against the target's id and handed to the
                        // menu switch; the menu opens and the target stays marked as hovered
                        // whether or not swapping is allowed.
                        isSwapAllowed = draggedSubScanObjectVM.IsSwapTargetAllowed(vmDataContext.ItemID);
                        vmDataContext.SwitchContextMenuToDragAndDropMenu(isSwapAllowed);
                        dropTarget.ContextMenu.IsOpen = true;
                        vmDataContext.IsDragMouseOver = true;
                    }
                    else if (refScanObjectVM != null)
                    {
                        refScanObjectVM.SetDragAndDropSourceId(sDragedItemId);
                        isSwapAllowed = draggedSubScanObjectVM.IsSwapTargetAllowed(refScanObjectVM.Adapter.Identifier as string);
                        refScanObjectVM.SwitchContextMenuToDragAndDropMenu(isSwapAllowed);
                        dropTarget.ContextMenu.IsOpen = true;
                        refScanObjectVM.IsDragMouseOver = true;
                    }
                }
            }
            else if (draggedScanObjectVM != null && draggedScanObjectVM == this.DataContext as SiCScanObjectViewModel)
            {
                // Same flow for a dragged whole scan object, whose id comes from its adapter
                // identifier; this branch also requires the target to have a context menu.
                SiCScanObjectDragAndDropProxy dropTarget = e.DragTarget as SiCScanObjectDragAndDropProxy;
                if (dropTarget != null && dropTarget.ContextMenu != null)
                {
                    //Drop target data context is a reference SubItem - ScanObject 
                    SiCScanObjectSubItemViewModel vmDataContext = dropTarget.DataContext as SiCScanObjectSubItemViewModel;
                    SiCScanObjectViewModel refScanObjectVM = dropTarget.DataContext as SiCScanObjectViewModel;

                    string sDragedItemId = draggedScanObjectVM.Adapter.Identifier as string;
                    bool isSwapAllowed;
                    if (vmDataContext != null)
                    {
                        vmDataContext.SetDragAndDropSourceId(sDragedItemId);
                        isSwapAllowed = draggedScanObjectVM.IsSwapTargetAllowed(vmDataContext.ItemID);
                        vmDataContext.SwitchContextMenuToDragAndDropMenu(isSwapAllowed);
                        dropTarget.ContextMenu.IsOpen = true;
                        vmDataContext.IsDragMouseOver = true;
                    }
                    else if (refScanObjectVM != null)
                    {
                        refScanObjectVM.SetDragAndDropSourceId(sDragedItemId);
                        isSwapAllowed = draggedScanObjectVM.IsSwapTargetAllowed(refScanObjectVM.Adapter.Identifier as string);
                        refScanObjectVM.SwitchContextMenuToDragAndDropMenu(isSwapAllowed);
                        dropTarget.ContextMenu.IsOpen = true;
                        refScanObjectVM.IsDragMouseOver = true;
                    }
                }

            }
        }

        public override bool CanDrop(object dragData)
        {
            SiCScanObjectSubItemViewModel draggedSubScanObjectVM = dragData as SiCScanObjectSubItemViewModel;
            SiCScanObjectViewModel draggedScanObjectVM = dragData as SiCScanObjectViewModel;
            SiCScanObjectSubItemViewModel itemVM = this.DataContext as SiCScanObjectSubItemViewModel;
            SiCScanObjectViewModel refVM = this.DataContext as SiCScanObjectViewModel;
            string sDragedItemId;
            // If this proxy's DataContext is neither view model type, the target id keeps this
            // initial value and the result rests on the equality test and IsDropTargetAllowed.
            string sDropTargetId = string.Empty;
            if (draggedSubScanObjectVM != null)
            {
                //For lower and upper ScanObject Drop
                sDragedItemId = draggedSubScanObjectVM.ItemID;
                if (itemVM != null)
                {
                    sDropTargetId = itemVM.ItemID;
                }
                else if (refVM != null)
                {
                    sDropTargetId = refVM.Adapter.Identifier as string;
                }

                // Matching ids count as dropping onto itself and are accepted without asking
                // IsDropTargetAllowed; for example, dragging item "A" over its own proxy gives "A"
                // == "A", so the result is true.
                return sDragedItemId == sDropTargetId || draggedSubScanObjectVM.IsDropTargetAllowed(sDropTargetId);
            }
            else if (draggedScanObjectVM != null)
            {
                //For reference ScanObject Drop
                sDragedItemId = draggedScanObjectVM.Adapter.Identifier as string;
                if (itemVM != null)
                {
                    sDropTargetId = itemVM.ItemID;
                }
                else if (refVM != null)
                {
                    sDropTargetId = refVM.Adapter.Identifier as string;
                }

                return sDragedItemId == sDropTargetId || draggedScanObjectVM.IsDropTargetAllowed(sDropTargetId);
            }
            // Drag data of any other type is never accepted.
            return false;
        }

        public override Cursor GetDropAllowedCursor()
        {
            // The base cursor is used until Loaded has set the custom one.
            return _dropAllowedCursor != null ? _dropAllowedCursor : base.GetDropAllowedCursor();
        }

        public override Cursor GetDropNotAllowedCursor()
        {
            return _dropNotAllowedCursor != null ? _dropNotAllowedCursor : base.GetDropNotAllowedCursor();
        }

        public override Cursor GetDropSelfCursor()
        {
            return _dropSelfCursor != null ? _dropSelfCursor : base.GetDropSelfCursor();
        }

        /// <summary>
        /// Marks the view model under this proxy as hovered so its look can change during a drag.
        /// </summary>
        public override void OnDragEnter()
        {
            SiCScanObjectSubItemViewModel vmDataContext = this.DataContext as SiCScanObjectSubItemViewModel;
            SiCScanObjectViewModel refScanObjectVM = this.DataContext as SiCScanObjectViewModel;

            if (vmDataContext != null)
            {
                vmDataContext.IsDragMouseOver = true;
            }
            else if (refScanObjectVM != null)
            {
                refScanObjectVM.IsDragMouseOver = true;
            }
        }

        public override void OnDragLeave()
        {
            SiCScanObjectSubItemViewModel vmDataContext = this.DataContext as SiCScanObjectSubItemViewModel;
            SiCScanObjectViewModel refScanObjectVM = this.DataContext as SiCScanObjectViewModel;
            if (vmDataContext != null)
            {
                vmDataContext.IsDragMouseOver = false;
            }
            else if (refScanObjectVM != null)
            {
                refScanObjectVM.IsDragMouseOver = false;
            }
        }


        #endregion

        #region Public Methods

        /// <summary>
        /// Create a grid that contains a container displays a scanobject button
        /// </summary>
        /// <returns>Return a grid add to the drag adorners</returns>
        public Grid CreateCustomDragAndDropAdorner()
        {
            //Create a grid
            Grid grid = new Grid();
            // The size matches the 70 by 70 adorner created on Loaded.
            grid.Height = 70;
            grid.Width = 70;

            //Create a image as container
            Image container = new Image();
            container.Source = SiCSidePanelHelper.GetApplicationImageResource("IDI_DragAndDrop_Container");

            //Add container to grid
            Grid.SetRow(container, 0);
            // With no row or column definitions the grid has a single cell, so the drag icon is
            // placed over the container image.
            Grid.SetColumn(container, 0);
            grid.Children.Add(container);

            SiCScanObjectSubItemViewModel vmDataContext = this.DataContext as SiCScanObjectSubItemViewModel;
            SiCScanObjectViewModel refScanObjectVM = this.DataContext as SiCScanObjectViewModel;
            //Create a image of item that is being dragged
            Image dragItem = new Image();
            // If the DataContext is neither view model type, the drag image is left without a
            // source.
            if (vmDataContext != null)
            {
                dragItem.Source = vmDataContext.DragIcon;
            }
            else if(refScanObjectVM != null)
            {
                dragItem.Source = refScanObjectVM.DragIcon;
            }
            // A margin of 10 on each side leaves the icon 50 by 50 inside the 70 by 70 grid.
            dragItem.Margin = new Thickness(10, 10, 10, 10);

            //Add dragged item to grid
            Grid.SetRow(dragItem, 0);
            Grid.SetColumn(dragItem, 0);
            grid.Children.Add(dragItem);

            return grid;
        }

        #endregion
    }


}
