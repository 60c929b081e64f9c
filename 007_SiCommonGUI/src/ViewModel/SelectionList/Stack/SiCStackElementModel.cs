/*
 * Keeps the stack-job list as one lazily created view model, sorted by ExportDate with the newest
 * first. It finds existing item models by StackJobID and records when an item changes a property
 * the view is sorted on. It then re-sorts once when a list update completes, rather than on each
 * change.
 */
using System.ComponentModel;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo;
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.ViewModel.SelectionList.Stack
{
    public class SiCStackElementModel : SiCExtendedSelectionListViewModel<Data.SiCStackJobInfoViewModel, SiSStackJobInfo>, SiIMonolithicList
    {
        private bool _sortedPropertyChanged;
        
        private static SiCStackElementModel _instance;

        public static SiCStackElementModel Instance
        {
            get
            {
                InitInstance();
                return _instance;
            }
        }

        public static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCStackElementModel();
            }
        }

        private SiCStackElementModel()
        {
            this.ItemsView.SortDescriptions.Add(new SortDescription("ExportDate", ListSortDirection.Descending));
        }

        protected override Data.SiCStackJobInfoViewModel CreateItemModel(SiSStackJobInfo info)
        {
            Data.SiCStackJobInfoViewModel viewModel = new Data.SiCStackJobInfoViewModel();
            viewModel.Update(info, true);
            return viewModel;
        }
        
        /// <summary>
        /// Linear search by StackJobID; returns null when no item model has that ID.
        /// </summary>
        protected override Data.SiCStackJobInfoViewModel GetItemModel(SiSStackJobInfo info)
        {
            foreach (var itemModel in ItemsCollection)
            {
                if (info.m_sStackJobID.Equals(itemModel.StackJobID))
                {
                    return itemModel;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets the flag when the changed property is one of the sort descriptions' properties.
        /// When there are no sort descriptions, it sets the flag when the property matches a
        /// SiICustomColumnComparer's SortMemberPath. For example, a changed ExportDate sets it
        /// under the default sort.
        /// </summary>
        protected override void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnItemPropertyChanged(sender, e);
            if (this.ItemsView.SortDescriptions.Count > 0)
            {
                foreach (SortDescription sd in ItemsView.SortDescriptions)
                {
                    if (sd.PropertyName == e.PropertyName)
                    {
                        _sortedPropertyChanged = true;
                    }
                }
            }
            else if (this.ItemsView.CustomSort is SiICustomColumnComparer)
            {
                SiICustomColumnComparer comparer = this.ItemsView.CustomSort as SiICustomColumnComparer;
                if (comparer.SortMemberPath.Equals(e.PropertyName))
                {
                    _sortedPropertyChanged = true;
                }
            }
        }

        public void ListUpdateStarted()
        {
        }

        /// <summary>
        /// Clears the flag and refreshes the view at most once per update, so many item changes in
        /// one batch cost a single re-sort.
        /// </summary>
        public void ListUpdateCompleted()
        {
            if (_sortedPropertyChanged)
            {
                _sortedPropertyChanged = false;
                ItemsView.Refresh();
            }
        }
    }
}
