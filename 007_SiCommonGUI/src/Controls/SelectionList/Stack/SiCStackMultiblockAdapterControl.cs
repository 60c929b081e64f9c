/*
 * A WPF control that offers the selection list interface for a multiblock adapter but keeps no
 * list state of its own. Key, type, visibility, items and selection all sit in the one model
 * created with it, so callers change that model through these members while the template reads it
 * through bindings.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    /// <summary>
    /// Shows the slots of a multiblock adapter. Every list member forwards to the control's own
    /// model, which is also its DataContext.
    /// </summary>
    public class SiCStackMultiblockAdapterControl : Control, SiISelectionList
    {
        /// <summary>
        /// Readonly and made once per control, so the DataContext set in the constructor never
        /// points to a stale model.
        /// </summary>
        private readonly SiCStackMultiblockAdapterModel _model = new SiCStackMultiblockAdapterModel();

        static SiCStackMultiblockAdapterControl()
        {
            // Makes WPF look up the default style keyed by this type in the theme resources.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStackMultiblockAdapterControl), new FrameworkPropertyMetadata(typeof(SiCStackMultiblockAdapterControl)));
        }

        public SiCStackMultiblockAdapterControl()
        {
            DataContext = _model;
        }

        public SiCSelectionListKey GuiElementKey
        {
            get { return _model.GuiElementKey; }
            set { _model.GuiElementKey = value; }
        }

        public SiESelectionListType SelectionListType
        {
            get { return _model.SelectionListType; }
            set { _model.SelectionListType = value; }
        }

        /// <summary>
        /// Implemented explicitly so it does not hide UIElement.IsVisible; only callers using the
        /// interface reach the model's flag.
        /// </summary>
        bool FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>.IsVisible
        {
            get { return _model.IsVisible; }
            set { _model.IsVisible = value; }
        }

        public Type ContainerType
        {
            get { return _model.ContainerType; }
        }

        /// <summary>
        /// Called through SiISelectionList, as in UpdateItem and RemoveItem, so the interface
        /// member that takes the base info type is the one used.
        /// </summary>
        public void AddItem(SiSListItemInfoBase info)
        {
            ((SiISelectionList)_model).AddItem(info);
        }

        public void AddRange(IList list)
        {
            _model.AddRange(list);
        }

        public bool UpdateItem(SiSListItemInfoBase info)
        {
            return ((SiISelectionList)_model).UpdateItem(info);
        }

        public bool RemoveItem(SiSListItemInfoBase info)
        {
            return ((SiISelectionList)_model).RemoveItem(info);
        }

        public void ClearItems()
        {
            _model.ClearItems();
        }

        public bool ShowOnCrystalLayer()
        {
            return _model.ShowOnCrystalLayer();
        }

        public object GetSelectedItem()
        {
            return _model.GetSelectedItem();
        }
    }
}
