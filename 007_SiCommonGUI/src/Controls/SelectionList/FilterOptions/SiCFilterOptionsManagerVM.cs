/*
 * Keeps a list of filter-option items for a WPF view and exposes them through a ListCollectionView
 * and a Selection dependency property. The base selection list's add and update callbacks both go
 * through the update path. That path pushes any checked item into Selection with SetCurrentValue.
 * When Selection changes to an item that is not checked, the change callback does not check it
 * locally. It builds a selection message asking for that option to be checked and sends it through
 * the selection list manager. ListUpdateCompleted re-announces CollectionView so bindings refresh
 * after a batch of changes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Base;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.FilterOptions {
    public class SiCFilterOptionsManagerVM : SiCSelectionListModel<SiSFilterOptionsItemInfo>, SiIMonolithicList {
        #region Properties
        /// <summary>
        /// Built once in the constructor over Items and has no setter, so the same view lives as
        /// long as this model; ListUpdateCompleted only re-raises its change notice.
        /// </summary>
        private ListCollectionView _collectionView;
        public ListCollectionView CollectionView {
            get {
                return _collectionView;
            }

        }
        #endregion
        #region Constructor
        public SiCFilterOptionsManagerVM() {
            _collectionView = new ListCollectionView(Items);
        }

        /// <summary>
        /// Determines whether this model should represented on the crystal layer.
        /// </summary>
        /// <returns>True if the crystal layer is used, false otherwise.</returns>
        public override bool ShowOnCrystalLayer() {
            return false;
        }

        protected override void OnSortDirectionChanged(ListSortDirection sortDirection) {
            base.OnSortDirectionChanged(sortDirection);
        }

        protected override void OnItemAdded(SiSFilterOptionsItemInfo info, SiISelectionListItem itemModel) {
            base.OnItemAdded(info, itemModel);
            // Adding also runs the update path, so a newly added item that is already checked
            // becomes the Selection straight away.
            OnItemUpdated(info, itemModel);
        }

        protected override void OnItemUpdated(SiSFilterOptionsItemInfo info, SiISelectionListItem itemModel) {
            base.OnItemUpdated(info, itemModel);
            var v = itemModel as SiCFilterOptionsItemInfoViewModel;
            // SetCurrentValue changes the value without replacing a binding on Selection. Because
            // the item is checked, the change callback sends no message, so this sync does not
            // loop back to the manager. Unchecked items leave Selection as it is.
            if(v != null && v.Checked) {
                SetCurrentValue(SelectionProperty, v);
            }
        }

        #endregion

        #region Selektion
        public static readonly DependencyProperty SelectionProperty =
            DependencyProperty.Register(
             "Selection", typeof(SiCFilterOptionsItemInfoViewModel), typeof(SiCFilterOptionsManagerVM),
                   new FrameworkPropertyMetadata(SelectionPropertyChanged, new CoerceValueCallback(SelectionCoerceValue)));

        /// <summary>
        /// Sets or returns the selected item based on SiSFilterOptionsItemInfo.
        /// </summary> 
        [Browsable(true), Category("Evvovik"), Description("das selektierte Item")]
        public SiCFilterOptionsItemInfoViewModel Selection {
            get { return (SiCFilterOptionsItemInfoViewModel)GetValue(SelectionProperty); }
            set { SetValue(SelectionProperty, value); }
        }

        /// <summary>
        /// WPF runs this only when the effective value changes, so picking the current Selection
        /// again sends nothing; a null new value, a cleared selection, is ignored.
        /// </summary>
        private static void SelectionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            SiCFilterOptionsManagerVM mc = sender as SiCFilterOptionsManagerVM;
            if(mc != null && args.NewValue != null) {
                SiCFilterOptionsItemInfoViewModel checkItem = args.NewValue as SiCFilterOptionsItemInfoViewModel;
                if(!checkItem.Checked) {
                    mc.SendMessage(checkItem);
                }                
            }
        }

        private void SendMessage(SiCFilterOptionsItemInfoViewModel data) {
            SiSMessageWFASelectionListData msg = new SiSMessageWFASelectionListData {
                selectionListKey = GuiElementKey,
                selectionClickType = SiESelectionClickType.BGJ_SELECTION
            };

            SiSFilterOptionsItemInfo info = new SiSFilterOptionsItemInfo();
            info.m_eFilterOption = data.FilterOption;
            // Inverts the current state: an unchecked item, the only kind that reaches here from
            // the change callback, produces a request with m_tsChecked true.
            info.m_tsChecked = !data.Checked;
            msg.m_FilterOptionItemInfo = info;

            SiCSelectionListManager.Instance.Send(msg);
        }

        /// <summary>
        /// Pass-through coercion: whatever value is set is kept unchanged.
        /// </summary>
        private static object SelectionCoerceValue(DependencyObject sender, object baseValue) {
            return baseValue;
        }

        public void ListUpdateStarted() {
            
        }

        public void ListUpdateCompleted() {
            OnPropertyChanged("CollectionView");
        }
        /// <summary>
        /// The new view model is returned empty; info is not read here.
        /// </summary>
        protected override SiISelectionListItem CreateItemModel(SiSFilterOptionsItemInfo info) {
            SiCFilterOptionsItemInfoViewModel itemModel = new SiCFilterOptionsItemInfoViewModel();
            return itemModel;
        }

        /// <summary>
        /// Linear search matching on FilterOption; returns null when no item matches. Every entry
        /// in Items must be a SiCFilterOptionsItemInfoViewModel, since the foreach casts each one.
        /// </summary>
        protected override SiISelectionListItem GetItemModel(SiSFilterOptionsItemInfo info) {
            foreach(SiCFilterOptionsItemInfoViewModel fCVM in Items) {
                if(fCVM.FilterOption == info.m_eFilterOption) {
                    return fCVM;
                }
            }
            return null;
        }
        #endregion
    }
}
