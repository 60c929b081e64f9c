/*
 * Presents the stack order list as a WPF ItemsControl that meets the selection list interfaces by
 * forwarding its members to the SiCStackOrderModel singleton, so every instance reads and changes
 * the same model state. Items arrive as the base list item type and are narrowed with an as-cast
 * before forwarding. OrderThumbnail is a plain property holder that pairs a stack order id with a
 * preview image and its identifiers.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using VelleVan;
using VelleVan.Consts;
using VelleVan.Interface;
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.Converter;
using SiCommonGUI.Helpers;
using FenraNo.Common;
using System.Windows.Media;
using FenraNo.Base;
using FenraNo.Manager;
using SiCommonAssert = VelleVan.Diagnostics.SiCAssert;
using System.Collections.Generic;
using System.Windows.Media.Effects;
using SiCommonSysResources.Factory;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    /// <summary>
    /// Holds no list state of its own; GuiElementKey, SelectionListType, IsVisible and
    /// ContainerType are read from and written to the shared model.
    /// </summary>
    public class SiCStackOrderControl : ItemsControl, SiCommonGUI.Controls.SelectionList.SiISelectionList, FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>, SiIMonolithicList
    {
        #region static members

        static SiCStackOrderControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStackOrderControl), new FrameworkPropertyMetadata(typeof(SiCStackOrderControl)));
        }

        #endregion
        #region public members - VelleVan.Interface.SiISelectionList

        public SiCSelectionListKey GuiElementKey
        {
            get { return SiCStackOrderModel.Instance.GuiElementKey; }
            set { SiCStackOrderModel.Instance.GuiElementKey = value; }
        }

        public void AddRange(IList list)
        {
            SiCStackOrderModel.Instance.AddRange(list);
        }

        /// <summary>
        /// An item that is not a SiSStackOrderInfo reaches the model as null because of the
        /// as-cast.
        /// </summary>
        public void AddItem(SiSListItemInfoBase info)
        {
            SiSStackOrderInfo siStackOrderInfo = info as SiSStackOrderInfo;
            SiCStackOrderModel.Instance.AddItem(siStackOrderInfo);
        }

        /// <summary>
        /// Returns true whatever the model did with the item.
        /// </summary>
        public bool UpdateItem(SiSListItemInfoBase info)
        {
            SiSStackOrderInfo siStackOrderInfo = info as SiSStackOrderInfo;
            SiCStackOrderModel.Instance.UpdateItem(siStackOrderInfo);
            return true;
        }

        public bool RemoveItem(SiSListItemInfoBase info)
        {
            SiSStackOrderInfo siStackOrderInfo = info as SiSStackOrderInfo;
            SiCStackOrderModel.Instance.RemoveItem(siStackOrderInfo);
            return true;
        }

        public void ClearItems()
        {
            SiCStackOrderModel.Instance.ClearItems();
        }

        public SiESelectionListType SelectionListType
        {
            get { return SiCStackOrderModel.Instance.SelectionListType; }
            set { SiCStackOrderModel.Instance.SelectionListType = value; }
        }

        public bool IsVisible
        {
            get { return SiCStackOrderModel.Instance.IsVisible; }
            set { SiCStackOrderModel.Instance.IsVisible = value; }
        }

        /// <summary>
        /// Reports unconditionally that this list is shown on the crystal layer.
        /// </summary>
        public bool ShowOnCrystalLayer()
        {
            return true;
        }

        public Type ContainerType
        {
            get { return SiCStackOrderModel.Instance.ContainerType; }
        }

        public object GetSelectedItem()
        {
            return SiCStackOrderModel.Instance.GetSelectedItem();
        }

        #endregion

        /// <summary>
        /// Marks the start of a batch of changes; both batch calls are forwarded to the model
        /// unchanged.
        /// </summary>
        public void ListUpdateStarted()
        {
            SiCStackOrderModel.Instance.ListUpdateStarted();
        }

        public void ListUpdateCompleted()
        {
            SiCStackOrderModel.Instance.ListUpdateCompleted();
        }

        /// <summary>
        /// Explicit, set-only implementation: setting it through the generic interface changes the
        /// control's own IsEnabled, not the model.
        /// </summary>
        bool FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>.IsEnabled
        {
            set { this.IsEnabled = value; }
        }
    }

    /// <summary>
    /// PreviewThumbnail and PreviewGUID carry a default-value attribute of null that designers and
    /// serializers can read; the attribute does not assign the value.
    /// </summary>
    public class OrderThumbnail
    {
        public string StackOrderId { get; set; }
        [System.ComponentModel.DefaultValue(null)]
        public ImageSource PreviewThumbnail { get; set; }
        public string ThumbnailID { get; set; }
        [System.ComponentModel.DefaultValue(null)]
        public string PreviewGUID { get; set; }
    }
}
