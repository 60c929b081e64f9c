using VelleVan.Consts;
using FenraNo.SelectionList;
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace SiCommonGUI.ViewModel.Help
{
    /// <summary>
    /// SelectionList content, to extend controls with help bar content.
    /// </summary>
    public class SiCHelpBarContentViewModel : SiCViewModelBase, SiISelectionList<SiCHelpBarItemViewModel, SiESelectionListType>
    {
        // ---- private variables --------------------------------
        private SiESelectionListType _selectionListType;
        private bool _isVisible;
        private bool _isEnabled;

        private ObservableCollection<SiCHelpBarItemViewModel> _items;
        private ICollectionView _helpItemsView;
        private SiCHelpBarItemViewModel _selectedItem;
        private string _selectedID;

        // ---- public variable --------------------------------

        public ICollectionView HelpItemsView { get { return _helpItemsView; } }
        /// <summary>
        /// The setter always raises PropertyChanged, even when the same item is set again.
        /// </summary>
        public SiCHelpBarItemViewModel SelectedItem { get { return _selectedItem; } set { _selectedItem = value; OnPropertyChanged("SelectedItem"); } }

        // ---- construktor --------------------------------

        /// <summary>
        /// Constructor
        /// </summary>
        public SiCHelpBarContentViewModel()
        {
            _items = new ObservableCollection<SiCHelpBarItemViewModel>();
            // The default view is shared with any other binding to _items; ListUpdateCompleted
            // moves its current item.
            _helpItemsView = CollectionViewSource.GetDefaultView(_items);
        }

        // ---- public methods -----------------------------------

        /// <summary>
        /// Get a help bar item model by id
        /// </summary>
        /// <param name="sID">ID</param>
        /// <returns>HelpBarItemModel</returns>
        private SiCHelpBarItemViewModel GetHelpBarItemModelByID(string sID)
        {
            // Equals is called on the stored item's ItemID, so a stored item with a null ItemID
            // throws; a null sID matches nothing.
            return _items.FirstOrDefault(item => item != null && item.ItemID.Equals(sID));
        }

        /// <summary>
        /// Set the new ID, which is selected by the ui
        /// </summary>
        /// <param name="item">HelpbarItem</param>
        private void SetSelectedID(SiCHelpBarItemViewModel item)
        {
            // Deselecting an item clears _selectedID only when it is the selected one, so
            // deselecting another item leaves the selection alone.
            if (item.IsSelected)
            {
                _selectedID = item.ItemID;
            }
            else
            {
                if (_selectedID == item.ItemID)
                {
                    _selectedID = string.Empty;
                }
            }
        }

        /// <summary>
        /// Method for star updating list
        /// </summary>
        public void ListUpdateStarted()
        { }

        /// <summary>
        /// Method for end updating list
        /// </summary>
        public void ListUpdateCompleted()
        {
            // The selection is restored by id, not by reference, so it survives items being
            // replaced during the update; if the id is gone, SelectedItem becomes null.
            SelectedItem = GetHelpBarItemModelByID(_selectedID);
            _helpItemsView.MoveCurrentTo(SelectedItem);
        }

        /// <summary>
        /// Add a item to the item model collection and check is selected
        /// </summary>
        /// <param name="item">HelpbarItem</param>
        public void AddItem(SiCHelpBarItemViewModel item)
        {
            if (item != null)
            {
                SiCHelpBarItemViewModel mItem;

                // Items are keyed by ItemID: adding an id that is already present updates the
                // stored item instead of adding a duplicate.
                mItem = GetHelpBarItemModelByID(item.ItemID);

                // check is id exists
                if (mItem == null)
                {
                    _items.Add(item);
                    SetSelectedID(item);
                }
                else
                {
                    // else update item
                    UpdateItem(item);
                }
            }
        }

        /// <summary>
        /// Add a range of items
        /// </summary>
        /// <param name="list">items list</param>
        public void AddRange(IList list)
        {
            // Elements that are not SiCHelpBarItemViewModel become null and are ignored by
            // AddItem.
            foreach (var item in list)
            {
                AddItem(item as SiCHelpBarItemViewModel);
            }
        }

        /// <summary>
        /// Update a range of items
        /// </summary>
        /// <param name="list">items list</param>
        public void UpdateRange(IList list)
        {
            foreach (var item in list)
            {
                UpdateItem(item as SiCHelpBarItemViewModel);
            }
        }

        /// <summary>
        /// Function to update a collection item
        /// </summary>
        /// <param name="item">item view model</param>
        /// <returns>If update is successfull</returns>
        public bool UpdateItem(SiCHelpBarItemViewModel item)
        {
            if (item == null)
            {
                return false;
            }

            SiCHelpBarItemViewModel mItem = GetHelpBarItemModelByID(item.ItemID);

            if (mItem == null)
            {
                return false;
            }

            // The stored model is kept and its values copied from the incoming one, so references
            // held by the view stay valid; the selection is then read from the incoming item.
            mItem.Update(item);
            SetSelectedID(item);
            return true;
        }

        /// <summary>
        /// Command function to inform that a help bar item is not available
        /// </summary>
        /// <param name="list">HelpBarItemModels</param>
        public void RemoveRange(IList list)
        {
            foreach (object item in list)
            {
                RemoveItem(item as SiCHelpBarItemViewModel);
            }
        }

        /// <summary>
        /// Remove item from list
        /// </summary>
        /// <param name="item">HelpbarItemModel</param>
        public bool RemoveItem(SiCHelpBarItemViewModel item)
        {
            if (item == null)
            {
                return false;
            }

            SiCHelpBarItemViewModel mItem = GetHelpBarItemModelByID(item.ItemID);

            if (mItem == null)
            {
                return false;
            }

            // Removing the selected item clears both the id and SelectedItem, so the selection
            // never points to a removed item.
            if (mItem.ItemID == _selectedID)
            {
                _selectedID = string.Empty;
                SelectedItem = null;
            }

            return _items.Remove(mItem);
        }

        /// <summary>
        /// Function to clear all items
        /// </summary>
        public void ClearItems()
        {
            _items.Clear();
            // The field is set directly, so no PropertyChanged is raised for SelectedItem here,
            // unlike RemoveSelection.
            _selectedItem = null;
            _selectedID = string.Empty;
        }

        /// <summary>
        /// Set selection by item id
        /// </summary>
        /// <param name="sID">The item id to select</param>
        public void SetSelectionByID(string sID)
        {
            // A null, empty or unknown id leaves the current selection unchanged.
            if (!string.IsNullOrEmpty(sID))
            {
                SiCHelpBarItemViewModel item = GetHelpBarItemModelByID(sID);
                if (item != null)
                {
                    _selectedID = sID;
                    SelectedItem = item;
                }
            }
        }

        /// <summary>
        /// Get selected item id
        /// </summary>
        /// <returns>The id of the selected item</returns>
        public string GetSelectedItemID()
        {
            return _selectedID;
        }

        /// <summary>
        /// Check if content is available via item id
        /// </summary>
        /// <param name="sID">The item id</param>
        /// <returns>True, when exactly one item with this id exists</returns>
        public bool IsContentAvailable(string sID)
        {
            // Returns false both when the id is missing and when it appears more than once.
            if (_items.Where(x => x.ItemID.Equals(sID)).Count() == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Remove current selection
        /// </summary>
        public void RemoveSelection()
        {
            _selectedID = string.Empty;
            SelectedItem = null;
        }

        public Type ContainerType
        {
            get { return null; }
        }

        public SiESelectionListType SelectionListType
        {
            get { return _selectionListType; }
            set
            {
                SetField(ref _selectionListType, value);
            }
        }

        public virtual bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                SetField(ref _isVisible, value);
            }
        }

        public virtual bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                SetField(ref _isEnabled, value);
            }
        }

        public bool ShowOnCrystalLayer()
        {
            return false;
        }

        public object GetSelectedItem()
        {
            return SelectedItem;
        }
    }
}
