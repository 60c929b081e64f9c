/*
 * View model for a machine property shown as a combo box: it builds list item view models from the
 * property's m_ListItems and exposes them through a typed collection view. Updates add, update or
 * remove list items by m_MachinePropertyListItemID according to each entry's message action, then
 * move the view's current item to the selected one. When an item becomes selected, a message
 * carrying a copy of the property and that item's id is posted at render priority. Collection
 * changes keep the IsFirst and IsLast flags in step with item positions.
 */
namespace SiCommonGUI.ViewModel
{
    using VelleVan;
    using VelleVan.Consts;
    using SiCommonGUI.Helpers;
    using FenraNo.Collection;
    using FenraNo.Collections;
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Threading;

    public class SiCMachinePropertyEditorItemComboBoxViewModel : SiCMachinePropertyEditorItemViewModel
    {
        #region Private members

        /// <summary>
        /// The backing list for Items is created on the first OnUpdate and stays null until then.
        /// </summary>
        private SiCObservableCollection<SiCMachinePropertyEditorItemListItemViewModel> _itemsVM;

        #endregion

        #region Public members

        public SiCTypedCollectionViewSource<SiCMachinePropertyEditorItemListItemViewModel> Items { get; private set; }

        #endregion

        #region Constructors

        public SiCMachinePropertyEditorItemComboBoxViewModel() : this(null)
        {
        }

        public SiCMachinePropertyEditorItemComboBoxViewModel(SiSMachinePropertyInfo originalValue) : base(originalValue)
        {
        }

        #endregion

        #region Overrides

        protected override void OnOriginalValueChanged(SiSMachinePropertyInfo oldValue, SiSMachinePropertyInfo newValue)
        {
            base.OnOriginalValueChanged(oldValue, newValue);
        }

        protected override void OnUpdate(SiSMachinePropertyInfo updateValue)
        {
            base.OnUpdate(updateValue);

            // The collection, its change handler and the Items view are created once, on the first
            // update, so Items is null before any update.
            if (_itemsVM is null)
            {
                _itemsVM = new SiCObservableCollection<SiCMachinePropertyEditorItemListItemViewModel>();
                _itemsVM.CollectionChanged += ItemsVM_CollectionChanged;
                Items = new SiCTypedCollectionViewSource<SiCMachinePropertyEditorItemListItemViewModel>(_itemsVM);
            }

            if (updateValue is not null && updateValue.m_ListItems is not null)
            {
                foreach (var rangeInfo in updateValue.m_ListItems)
                {
                    // New entries are appended without checking for an existing ID, and each gets
                    // both change handlers attached.
                    if (rangeInfo.eMsgAction == SiEMessageAction.eMessageAction_New)
                    {
                        SiCMachinePropertyEditorItemListItemViewModel rangesVM = null;
                        if (rangeInfo is not null)
                        {
                            rangesVM = new SiCMachinePropertyEditorItemListItemViewModel(rangeInfo);
                            rangesVM.DependencyPropertyChanged += ListItem_DependencyPropertyChanged;
                            rangesVM.PropertyChanged += ListItem_PropertyChanged;
                            _itemsVM.Add(rangesVM);
                        }
                    }
                    else
                    {
                        // The scan runs backwards so RemoveAt keeps the remaining indexes valid.
                        // Non-delete actions update every item with the matching ID.
                        for (var j = _itemsVM.Count - 1; j >= 0; j--)
                        {
                            var rangesVM = _itemsVM[j] as SiCMachinePropertyEditorItemListItemViewModel;
                            if (rangesVM.OriginalValue.m_MachinePropertyListItemID == rangeInfo.m_MachinePropertyListItemID)
                            {
                                if (rangeInfo.eMsgAction == SiEMessageAction.eMessageAction_Delete) // item deleted
                                {
                                    _itemsVM.RemoveAt(j);
                                    rangesVM.DependencyPropertyChanged -= ListItem_DependencyPropertyChanged;
                                    rangesVM.PropertyChanged -= ListItem_PropertyChanged;
                                    break;
                                }
                                rangesVM.Update(rangeInfo, true);
                            }
                        }
                    }
                }
                if (Items is not null && Items.View is not null)
                {
                    SiCMachinePropertyEditorItemListItemViewModel currentListItem = null;
                    // If several items report IsSelected, the last one in view order becomes
                    // current. If none does, the current item is moved to null.
                    foreach (SiCMachinePropertyEditorItemListItemViewModel item in Items.View)
                    {
                        if (item.IsSelected)
                        {
                            currentListItem = item;
                        }
                    }
                    Items.View.MoveCurrentTo(currentListItem);
                }
            }
        }

        /// <summary>
        /// Reacts only when IsSelected itself changes and the item is now selected, so deselection
        /// sends nothing.
        /// </summary>
        private void ListItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is SiCMachinePropertyEditorItemListItemViewModel itemViewModel &&
                itemViewModel.IsSelected &&
                e.PropertyName == nameof(itemViewModel.IsSelected))
            {
                // Sending is queued on the dispatcher at Render priority instead of running inside
                // the property change notification.
                Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        SendCurrentState(itemViewModel.Id);
                    }), DispatcherPriority.Render);
            }
        }

        private void SendCurrentState(int listItemId)
        {
            var wfaselectionListData = new SiSMessageWFASelectionListData();
            // A deep copy of the property is sent with its list items cleared and only the chosen
            // list item id set.
            wfaselectionListData.m_MachinePropertyInfo = OriginalValue.DeepCopy();
            wfaselectionListData.m_MachinePropertyInfo.m_ListItems = null;
            wfaselectionListData.m_MachinePropertyInfo.m_ListItemID = listItemId;
            wfaselectionListData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.SELECTION_TARGET_GENERIC_MACHINE);
            new SiCAPIMessageWFASelectionListLevel2(wfaselectionListData).Post();
        }

        protected override void OnUpdateOriginalValue(SiSMachinePropertyInfo updateValue)
        {
            base.OnUpdateOriginalValue(updateValue);
        }

        private void ListItem_DependencyPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }


        #endregion

        #region Events

        private void ItemsVM_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add ||
                e.Action == NotifyCollectionChangedAction.Remove ||
                e.Action == NotifyCollectionChangedAction.Reset)
            {
                // For example, with three items index 0 is first, index 2 is last and index 1 is
                // neither. A single item is both first and last, an empty list changes nothing,
                // and Move and Replace actions are ignored.
                if (_itemsVM.Count > 1)
                {
                    for (var i = 0; i < _itemsVM.Count; i++)
                    {
                        var item = _itemsVM[i];
                        if (i == 0)
                        {
                            item.IsFirst = true;
                            item.IsLast = false;
                        }
                        else if (i == _itemsVM.Count - 1)
                        {
                            item.IsFirst = false;
                            item.IsLast = true;
                        }
                        else
                        {
                            item.IsFirst = false;
                            item.IsLast = false;
                        }
                    }
                }
                else if (_itemsVM.Count == 1)
                {
                    _itemsVM[0].IsLast = true;
                    _itemsVM[0].IsFirst = true;
                }
            }
        }


        #endregion
    }
}
