/*
 * Keeps a selectable list of stack order view models, exposes it through a WPF ListCollectionView,
 * and remembers the last order info passed to item creation or update. The base list model calls
 * the overridden hooks: it looks up an existing row by stack order ID, creates a row when none
 * matches, and reports updates, each of which may replace OrderInfo and raise ItemChanged. Index0
 * exposes the first selected row, and any change to the selection collection re-announces it for
 * bindings.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Base;
using FenraNo.SelectionList;
using System;
using System.Collections.Generic;
using System.Windows.Data;
using SiCommonGUI.Controls.SelectionList.Stack;

namespace ElteLix.Controls.SelectionList.Stack
{
    public class SiCStackInfoModel : SiCSelectionListModel<SiSStackOrderInfo>
    {
        /// <summary>
        /// Built over Items itself, so the view shows the same rows the base model holds rather
        /// than a copy.
        /// </summary>
        private ListCollectionView listView;

        public ListCollectionView ListView
        {
            get { return listView; }
            set
            {
                listView = value;
                OnPropertyChanged(nameof(ListView));
            }
        }

        SiSStackOrderInfo _orderInfo = null;
        public SiSStackOrderInfo OrderInfo
        {
            get { return _orderInfo; }
            private set
            {
                // Reference comparison: assigning the same object again raises no ItemChanged.
                if (this._orderInfo == value) return;
                _orderInfo = value;
                if (ItemChanged != null) ItemChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler ItemChanged;

        public SiCStackInfoModel()
        {
            listView = new ListCollectionView(this.Items);

            if (SelectedItems != null)
            {
                // Without this, bindings to Index0 would keep showing the previous first
                // selection.
                SelectedItems.CollectionChanged += (sender, args) =>
                {
                    OnPropertyChanged(nameof(Index0));
                };
            }
        }

        protected override void OnIsSelectedChanged(EventArgs e)
        {
            base.OnIsSelectedChanged(e);
        }

        protected override void OnItemUpdated(SiSStackOrderInfo info, SiISelectionListItem itemModel)
        {
            base.OnItemUpdated(info, itemModel);
            // A null info leaves the last OrderInfo in place.
            if (info != null) OrderInfo = info;
        }

        protected override SiISelectionListItem CreateItemModel(SiSStackOrderInfo info)
        {
            if (info != null)
                OrderInfo = info;
            // The new row is returned unfilled; info is used here only to update OrderInfo.
            SiCStackOrderInfoViewModel model = new SiCStackOrderInfoViewModel();
            return model;
        }

        protected override SiISelectionListItem GetItemModel(SiSStackOrderInfo info)
        {
            // Linear scan comparing stack order IDs; the first match is returned and no match
            // yields null.
            foreach (SiCStackOrderInfoViewModel item in this.Items)
            {
                if (info.m_sStackOrderID.Equals(item.StackOrderID))
                    return item;
            }
            return null;
        }

        void model_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            OnPropertyChanged(nameof(Index0));
        }

        public SiISelectionListItem Index0
        {
            get
            {
                SiISelectionListItem scale = null;
                if (SelectedItems != null && SelectedItems.Count > 0)
                {
                    // Only the first selected item is exposed; with several selected, the rest are
                    // ignored here.
                    scale = SelectedItems[0];
                }
                return scale;
            }
        }
    }
}
