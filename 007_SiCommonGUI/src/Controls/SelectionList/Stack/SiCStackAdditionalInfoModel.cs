/*
 * Keeps a selection list of stack additional-info records, wraps its Items in a ListCollectionView
 * for binding, and tracks the latest added or updated record. Each add, and each non-null update,
 * replaces AdditionalInfo, which raises ItemChanged only on change. Items are matched to records
 * by order number.
 */
namespace SiCommonGUI.Controls.SelectionList.Stack
{
    using VelleVan.Consts;
    using SiCommonGUI.ViewModel.Data;
    using System;
    using System.Windows.Data;

    public class SiCStackAdditionalInfoModel : SiCSelectionListModel<SiSStackAdditionalInfo>
    {
        private ListCollectionView listView = null;
        private SiSStackAdditionalInfo _additionalInfo;

        public event EventHandler ItemChanged;

        public ListCollectionView ListView
        {
            get
            {
                return listView;
            }
            set
            {
                listView = value;
                this.OnPropertyChanged(nameof(ListView));
            }
        }

        public SiSStackAdditionalInfo AdditionalInfo
        {
            get { return _additionalInfo; }
            private set
            {
                // Assigning a value equal to the current one returns early, so ItemChanged is not
                // raised for a repeat.
                if (_additionalInfo == value)
                {
                    return;
                }

                _additionalInfo = value;

                if (ItemChanged != null)
                {
                    ItemChanged(this, EventArgs.Empty);
                }
            }
        }

        public SiCStackAdditionalInfoModel() : base()
        {
            // The view is built over the base Items collection, so it shows the same items the
            // base class manages.
            listView = new ListCollectionView(Items);
        }

        protected override void OnItemAdded(SiSStackAdditionalInfo info, FenraNo.SelectionList.SiISelectionListItem itemModel)
        {
            base.OnItemAdded(info, itemModel);
            AdditionalInfo = info;
        }

        protected override void OnItemUpdated(SiSStackAdditionalInfo info, FenraNo.SelectionList.SiISelectionListItem itemModel)
        {
            base.OnItemUpdated(info, itemModel);

            // A null update keeps the previous AdditionalInfo rather than clearing it.
            if (info != null)
            {
                AdditionalInfo = info;
            }
        }

        protected override FenraNo.SelectionList.SiISelectionListItem CreateItemModel(SiSStackAdditionalInfo info)
        {
            // The new view model is returned empty; info is not copied into it here.
            SiCStackAdditionalInfoViewModel rModel = new SiCStackAdditionalInfoViewModel();
            return rModel;
        }

        protected override FenraNo.SelectionList.SiISelectionListItem GetItemModel(SiSStackAdditionalInfo info)
        {
            foreach(SiCStackAdditionalInfoViewModel item in Items)
            {
                // Returns the first item whose OrderNr matches; null means no item has this order
                // number.
                if (info.m_sOrderNr.Equals(item.OrderNr))
                {
                    return item;
                }
            }

            return null;
        }
    }
}
