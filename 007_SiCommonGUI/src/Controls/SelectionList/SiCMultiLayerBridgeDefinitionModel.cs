/*
 * A selection list model for the restoration elements of a multi-layer bridge, exposing its items
 * through a grouped ListCollectionView. Incoming infos are matched to existing view models by a
 * comparer that SiCItemViewModelComparerFactory picks for each info; new ones start as empty
 * SiCRestorationElementSelectorInfoViewModel objects. When a bulk update finishes,
 * ListUpdateCompleted adds the grouping once and raises a ViewCollection change so bound views
 * refresh.
 */
using VelleVan.Consts;
using FenraNo.SelectionList;
using SiCommonGUI.ViewModel.Data;
using System.ComponentModel;
using System.Windows.Data;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Model;
using FenraNo.Base;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCMultiLayerBridgeDefinitionModel : SiCSelectionListModel<SiSRestorationElementSelectorInfo>, SiIMonolithicList
    {
        private readonly ListCollectionView _viewCollection;
        public ListCollectionView ViewCollection
        {
            get
            { 
                return _viewCollection; 
            }
        }

        public SiCMultiLayerBridgeDefinitionModel()
        {
            // The view is built over Items once and is read-only, so it follows every later change
            // to the collection.
            _viewCollection = new ListCollectionView(Items);
        }

        protected override SiISelectionListItem CreateItemModel(SiSRestorationElementSelectorInfo info)
        {
            SiCRestorationElementSelectorInfoViewModel model = new SiCRestorationElementSelectorInfoViewModel();
            
            return model;
        }

        /// <summary>
        /// If the factory has no comparer for this info, null is returned, meaning no existing
        /// model. The cast in the loop throws if Items holds any other type.
        /// </summary>
        protected override SiISelectionListItem GetItemModel(SiSRestorationElementSelectorInfo info)
        {
            SiISelectionListItemViewModelComparer comparer;

            comparer = SiCItemViewModelComparerFactory.CreateComparer((SiSListItemInfoBase)info);

            if (comparer == null)
            {
                return null;
            }

            foreach (SiCRestorationElementSelectorInfoViewModel model in Items)
            {
                if (comparer.Compare(model, info))
                {
                    return model;
                }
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

        #region SiIMonolithicList Members

        public void ListUpdateStarted()
        {

        }

        /// <summary>
        /// The count check keeps a single group description across repeated updates, while the
        /// ViewCollection notification is raised after every update.
        /// </summary>
        public void ListUpdateCompleted()
        {
            if (ViewCollection.GroupDescriptions.Count == 0)
            {
                SiCMultiLayerDefinitionGroupDescription description = new SiCMultiLayerDefinitionGroupDescription();
                ViewCollection.GroupDescriptions.Add(description);
            }
            OnPropertyChanged("ViewCollection");
        }


        #endregion
    }
}
