/*
 * Keeps the block shade color entries of a selection list and exposes them through a
 * ListCollectionView built over the inherited Items collection. Every add, update, remove or clear
 * first runs the base handling and then raises InfoChanged naming CollectionView, so listeners see
 * the list as it is after the change. Existing view models are found by asking a comparer factory
 * for a comparer that fits the incoming info and then scanning Items for the first entry it
 * accepts.
 */
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.DentinCore
{

    public class SiCDentineCoreBlockShadeColorModel : SiCSelectionListModel<SiSBlockShadeColorInfo>, INotifyPropertyChanged
    {
        private readonly ListCollectionView _collectionView;

        /// <summary>
        /// Gets the collection view.
        /// </summary>
        public ListCollectionView CollectionView => _collectionView;

        public SiCDentineCoreBlockShadeColorModel()
        {
            // The view wraps Items itself, so it follows changes the base class makes to that
            // list; because the field is readonly, it can only be assigned here.
            _collectionView = new ListCollectionView(Items);
        }

        protected override void OnItemAdded(SiSBlockShadeColorInfo info, SiISelectionListItem itemModel)
        {
            base.OnItemAdded(info, itemModel);
            // Raised after the base call so handlers already see the added entry.
            InvokePropertyChanged(new PropertyChangedEventArgs(nameof(CollectionView)));

        }

        protected override void OnItemUpdated(SiSBlockShadeColorInfo info, SiISelectionListItem itemModel)
        {
            base.OnItemUpdated(info, itemModel);
            InvokePropertyChanged(new PropertyChangedEventArgs(nameof(CollectionView)));
        }

        protected override void OnItemRemoved(SiSBlockShadeColorInfo info, SiISelectionListItem itemModel)
        {
            base.OnItemRemoved(info, itemModel);
            InvokePropertyChanged(new PropertyChangedEventArgs(nameof(CollectionView)));
        }

        protected override void OnItemsCleared()
        {
            base.OnItemsCleared();
            InvokePropertyChanged(new PropertyChangedEventArgs(nameof(CollectionView)));
        }

        /// <summary>
        /// InvokePropertyChanged raises this event and does nothing when no handler is attached.
        /// </summary>
        public event PropertyChangedEventHandler InfoChanged;

        public void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            InfoChanged?.Invoke(this, e);
        }

        protected override SiISelectionListItem CreateItemModel(SiSBlockShadeColorInfo info)
        {
            var iListItem = new SiCBlockShadeColorInfoViewModel();
            return iListItem;
        }

        protected override SiISelectionListItem GetItemModel(SiSBlockShadeColorInfo info)
        {
            // When the factory gives no comparer, null is returned. Items is cast to
            // SiCBlockShadeColorInfoViewModel, so every item must be of that type, as the models
            // from CreateItemModel are.
            var comparer = SiCItemViewModelComparerFactory.CreateComparer(info);
            if (comparer == null)
            {
                return null;
            }

            return Items.Cast<SiCBlockShadeColorInfoViewModel>().FirstOrDefault(i => comparer.Compare(i, info));
        }

        public override bool ShowOnCrystalLayer() => false;

        protected override void OnSortDirectionChanged(ListSortDirection sortDirection)
        {

            base.OnSortDirectionChanged(sortDirection);

        }


    }
}
