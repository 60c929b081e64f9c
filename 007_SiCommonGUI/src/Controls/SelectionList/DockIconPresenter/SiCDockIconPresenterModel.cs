/*
 * A single shared selection-list model for dock icons keeps every item model in the base
 * collection and also sorts it into left, center or right lists by its dock position, so views can
 * bind each dock area separately. It overrides the base class's add, update and remove hooks to
 * keep those three lists in step: add places an item, update moves it, and remove takes it out of
 * whichever list holds it. Item models are created as SiCDockIconPresenterTextUpdateViewModel and
 * found again by matching the dock icon value. A ListCollectionView over the base Items is also
 * exposed for binding.
 */
using System.Collections.ObjectModel;
using System.Windows.Data;
using VelleVan.Consts;
using VelleVan.Interfaces;
using FenraNo.Base;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.DockIconPresenter
{
    public class SiCDockIconPresenterModel : SiCSelectionListModel<SiSDockIconPresenter>
    {
        #region model singleton

        /// <summary>
        /// The instance is created eagerly when the type initializes. Because the constructor is
        /// private, Instance is the only way to obtain it.
        /// </summary>
        private static readonly SiCDockIconPresenterModel _instance = new SiCDockIconPresenterModel();

        private SiCDockIconPresenterModel()
        {
            // The view is built once over the base Items list at construction. Assigning
            // CollectionView later replaces it and notifies bindings.
            _collectionView = new ListCollectionView(Items);
        }

        /// <summary>Model for the SELECTION LIST</summary>
        public static SiCDockIconPresenterModel Instance
        {
            get { return _instance; }
        }

        #endregion

        #region inherited Member

        /// <summary>
        /// Add ItemModel to Collectionview of model.
        /// </summary>
        protected override void OnItemAdded(SiSDockIconPresenter info, SiISelectionListItem itemModel)
        {
            // The base class records the item before it is sorted into a position list.
            base.OnItemAdded(info, itemModel);
            // The Contains checks stop a model from appearing twice in one list if it is added
            // again. ERROR is treated like CENTER, so an item with an error position still shows
            // in the center. A position with no case here is placed in no list.
            switch (info.m_eDockItemPosition)
            {
                case SiEDockItemPosition.CENTER:
                    if (!CenterItems.Contains(itemModel))
                    {
                        CenterItems.Add(itemModel);
                    }
                    break;
                case SiEDockItemPosition.LEFT:
                    if (!LeftItems.Contains(itemModel))
                    {
                        LeftItems.Add(itemModel);
                    }
                    break;
                case SiEDockItemPosition.RIGHT:
                    if (!RightItems.Contains(itemModel))
                    {
                        RightItems.Add(itemModel);
                    }
                    break;
                case SiEDockItemPosition.ERROR:
                    if (!CenterItems.Contains(itemModel))
                    {
                        CenterItems.Add(itemModel);
                    }
                    break;
            }
        }

        /// <summary>
        /// ON update an Item is moved to other List
        /// </summary>
        protected override void OnItemUpdated(SiSDockIconPresenter info, SiISelectionListItem itemModel)
        {
            base.OnItemUpdated(info, itemModel);
            // A move happens only when the item is not already in its target list. The item is
            // added to the target and then removed from the other two lists. For example, an item
            // in LeftItems updated to RIGHT is added to RightItems and dropped from LeftItems.
            // ERROR has no case here, so an item updated to ERROR stays where it was, unlike on
            // add.
            switch (info.m_eDockItemPosition)
            {
                case SiEDockItemPosition.CENTER:
                    if (!CenterItems.Contains(itemModel))
                    {
                        CenterItems.Add(itemModel);
                        if (LeftItems.Contains(itemModel))
                        {
                            LeftItems.Remove(itemModel);
                        }
                        if (RightItems.Contains(itemModel))
                        {
                            RightItems.Remove(itemModel);
                        }
                    }
                    break;
                case SiEDockItemPosition.LEFT:
                    if (!LeftItems.Contains(itemModel))
                    {
                        LeftItems.Add(itemModel);
                        if (CenterItems.Contains(itemModel))
                        {
                            CenterItems.Remove(itemModel);
                        }
                        if (RightItems.Contains(itemModel))
                        {
                            RightItems.Remove(itemModel);
                        }
                    }
                    break;
                case SiEDockItemPosition.RIGHT:
                    if (!RightItems.Contains(itemModel))
                    {
                        RightItems.Add(itemModel);
                        if (LeftItems.Contains(itemModel))
                        {
                            LeftItems.Remove(itemModel);
                        }
                        if (CenterItems.Contains(itemModel))
                        {
                            CenterItems.Remove(itemModel);
                        }
                    }
                    break;
            }
        }

        protected override void OnItemRemoved(SiSDockIconPresenter info, SiISelectionListItem itemModel)
        {
            base.OnItemRemoved(info, itemModel);

            // All three lists are checked instead of only the one named by info's position. This
            // way the item is removed even if it sits in a different list than info describes.
            if (CenterItems.Contains(itemModel))
            {
                CenterItems.Remove(itemModel);
            }
            if (RightItems.Contains(itemModel))
            {
                RightItems.Remove(itemModel);
            }
            if (LeftItems.Contains(itemModel))
            {
                LeftItems.Remove(itemModel);
            }
        }

        /// <summary>
        /// Clear all Lists
        /// </summary>
        public override void ClearItems()
        {
            // The base collection is cleared first, then the three position lists, so that no list
            // still holds a model the base collection has dropped.
            base.ClearItems();
            CenterItems.Clear();
            LeftItems.Clear();
            RightItems.Clear();
        }

        protected override FenraNo.SelectionList.SiISelectionListItem CreateItemModel(VelleVan.Consts.SiSDockIconPresenter info)
        {
            // The info argument is not read here.
            var itemModel = new SiCDockIconPresenterTextUpdateViewModel();
            return itemModel;
        }

        protected override FenraNo.SelectionList.SiISelectionListItem GetItemModel(VelleVan.Consts.SiSDockIconPresenter info)
        {
            // Linear search over Items, returning the first model whose DockIcon matches, or null
            // if none does. The cast requires every entry in Items to be a
            // SiCDockIconPresenterTextUpdateViewModel, which is the type CreateItemModel returns.
            // An entry of any other type would throw InvalidCastException.
            foreach (var item in Items)
            {
                var model = (SiCDockIconPresenterTextUpdateViewModel)item;
                if (info.m_eDockIcon == model.DockIcon)
                {
                    return model;
                }
            }

            return null;
        }

        #endregion

        #region Member

        private ListCollectionView _collectionView;

        public ListCollectionView CollectionView
        {
            get
            {
                return _collectionView;
            }
            set
            {
                this._collectionView = value;
                this.OnPropertyChanged("CollectionView");
            }
        }

        #endregion

        #region Left/Center/Right Lists

        /// <summary>
        /// Each list starts empty. The hooks above reach the lists through the properties, so a
        /// list assigned through a setter receives later adds and moves. Each setter raises change
        /// notification so bound views switch to the new collection.
        /// </summary>
        protected ObservableCollection<SiISelectionListItem> _leftItems = new ObservableCollection<SiISelectionListItem>();
        protected ObservableCollection<SiISelectionListItem> _rightItems = new ObservableCollection<SiISelectionListItem>();
        protected ObservableCollection<SiISelectionListItem> _centerItems = new ObservableCollection<SiISelectionListItem>();

        public ObservableCollection<SiISelectionListItem> LeftItems
        {
            get => _leftItems;
            set
            {
                _leftItems = value;
                this.OnPropertyChanged("LeftItems");
            }
        }

        public ObservableCollection<SiISelectionListItem> RightItems
        {
            get => _rightItems;
            set
            {
                _rightItems = value;
                this.OnPropertyChanged("RightItems");
            }
        }

        public ObservableCollection<SiISelectionListItem> CenterItems
        {
            get => _centerItems;
            set
            {
                _centerItems = value;
                this.OnPropertyChanged("CenterItems");
            }
        }

        #endregion
    }
}
