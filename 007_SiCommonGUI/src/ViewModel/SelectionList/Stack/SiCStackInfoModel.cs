/*
 * Holds the stack order selection list and reports changes to the current order info.
 * OnItemUpdated stores each non-null update in OrderInfo, whose setter raises ItemChanged only
 * when the value differs. The controller listens to that event and to SelectedItems. Index0
 * exposes the first selected item, and its change notification is raised whenever SelectedItems
 * changes.
 */
using System;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using System.Collections.Specialized;
using System.Windows.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.ViewModel.SelectionList.Stack
{
    public class SiCStackInfoModel : SiCSelectionListModel<SiSStackOrderInfo>
    {
        private ListCollectionView listView ;

        public ListCollectionView ListView
        {
            get
            {
                return listView;
            }
            set
            {
                listView = value;
                OnPropertyChanged("ListView");
            }
        }
        
        private SiSStackOrderInfo _orderInfo;

        /// <summary>
        /// Null when SelectedItems is null or empty; otherwise the entry at index 0.
        /// </summary>
        public SiISelectionListItem Index0
        {
            get
            {
                SiISelectionListItem item = null;
                if (this.SelectedItems != null)
                {
                    if (this.SelectedItems.Count > 0)
                    {
                        item = this.SelectedItems[0];
                    }    
                }
                return item;
            }
        }

        public event EventHandler ItemChanged;

        public SiSStackOrderInfo OrderInfo
        {
            get { return _orderInfo; }
            // Compares with ==, so setting the same value again raises nothing.
            private set
            {
                if (_orderInfo == value)
                {
                    return;
                }
                _orderInfo = value;
                if (this.ItemChanged != null)
                {
                    ItemChanged(this, EventArgs.Empty);
                }
            }
        }

        public SiCStackInfoModel()
        {
            // The view wraps Items, so it presents the same items the base list holds.
            listView = new ListCollectionView(Items);
            if (this.SelectedItems != null)
            {
                // Subscribed only if SelectedItems already exists when this constructor runs.
                this.SelectedItems.CollectionChanged += delegate(object sender, NotifyCollectionChangedEventArgs args)
                {
                    OnPropertyChanged("Index0");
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
            if (info != null)
            {
                OrderInfo = info;
            }
        }
        
        /// <summary>
        /// Returns an empty view model; info is not applied here.
        /// </summary>
        protected override SiISelectionListItem CreateItemModel(SiSStackOrderInfo info)
        {
            Data.SiCStackOrderInfoViewModel viewModel = new Data.SiCStackOrderInfoViewModel();
            return viewModel;
        }

        /// <summary>
        /// The foreach casts every item to SiCStackOrderInfoViewModel, so every item must be of
        /// that type, which is the type CreateItemModel makes. Returns null when no StackOrderID
        /// matches.
        /// </summary>
        protected override SiISelectionListItem GetItemModel(SiSStackOrderInfo info)
        {
            foreach (Data.SiCStackOrderInfoViewModel itemModel in Items)
            {
                if (info.m_sStackOrderID.Equals(itemModel.StackOrderID))
                {
                    return itemModel;
                }
            }
            return null;
        }

        private void OnSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            OnPropertyChanged("Index0");
        }
    }
}
