/*
 * Holds the restoration elements of a multi-layer bridge as view models and exposes them through a
 * grouped collection view for the control. Existing view models are looked up with a comparer
 * chosen per element. After each list update, the view gets its grouping and a change
 * notification.
 */
using SiCommonGUI.Controls.CrystalLayer;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Model;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Base;
using FenraNo.SelectionList;
using System.ComponentModel;
using System.Windows.Data;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCMultiLayerBridgeDefinitionModel : SiCSelectionListModel<VelleVan.Consts.SiSRestorationElementSelectorInfo>, SiIMonolithicList
    {
        /// <summary>
        /// Created once over Items, so it follows the list's changes. Bindings that need grouping
        /// go through this view, not through Items.
        /// </summary>
        private readonly ListCollectionView _viewCollection;

        public ListCollectionView ViewCollection
        {
            get { return _viewCollection; }
        }

        public SiCMultiLayerBridgeDefinitionModel()
        {
            _viewCollection = new ListCollectionView(this.Items);
        }


        protected override SiISelectionListItem CreateItemModel(VelleVan.Consts.SiSRestorationElementSelectorInfo info)
        {
            SiISelectionListItem itemModel = new SiCRestorationElementSelectorInfoViewModel();
            return itemModel;
        }

        /// <summary>
        /// A comparer is built for the incoming element; if the factory returns none, or no view
        /// model matches, null is returned.
        /// </summary>
        protected override SiISelectionListItem GetItemModel(VelleVan.Consts.SiSRestorationElementSelectorInfo info)
        {
            SiISelectionListItemViewModelComparer viewModelComparer = SiCItemViewModelComparerFactory.CreateComparer(info);
            if (viewModelComparer == null)
                return null;

            foreach (SiCommonGUI.ViewModel.Data.SiCRestorationElementSelectorInfoViewModel item in Items)
            {
                if (viewModelComparer.Compare(item, info))
                    return item;
            }

            return null;
        }

        public override bool ShowOnCrystalLayer()
        {
            return false;
        }

        protected override void OnSortDirectionChanged(ListSortDirection sortDirection)
        {
            base.OnSortDirectionChanged(sortDirection);
        }

        public void ListUpdateStarted()
        {

        }

        /// <summary>
        /// The grouping is added only on the first completed update, because the count check stops
        /// repeated updates from stacking group descriptions. The notification then makes bindings
        /// reread the view.
        /// </summary>
        public void ListUpdateCompleted()
        {
            if(ViewCollection.GroupDescriptions.Count == 0)
            {
                SiCMultiLayerDefinitionGroupDescription description = new SiCMultiLayerDefinitionGroupDescription();
                ViewCollection.GroupDescriptions.Add(description);
            }

            OnPropertyChanged("ViewCollection");
        }
    }
}
