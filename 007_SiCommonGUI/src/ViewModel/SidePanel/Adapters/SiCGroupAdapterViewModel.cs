/*
 * Turns a collection of side panel item view models into one group entry whose identity, header,
 * visibility, sort position and orientation all come from its members. SetItems stores the
 * collection and builds a deferred LINQ query over it that skips dummy and invisible members.
 * Because the query runs again on each read, the derived properties follow the current collection
 * contents without any cached state. Collection changes raise notifications for IsVisible and
 * GroupOrientation only. Most properties read the first remaining member, so member order decides
 * the group's id and header.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Collections.Specialized;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Items;
using FenraNo.Manager;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCGroupAdapterViewModel :
        SiCDummyItemAdapterViewModel
    {
        private ObservableCollection<SiCSidePanelItemViewModel> _items = null;
        private IEnumerable<SiCSidePanelItemViewModel> _itemsWithoutDummy = null;
        private bool _showGroupItems = true;
        public SiCGroupAdapterViewModel()
            : base (null, null, null, 0)
        {
        }

        public void SetItems(ObservableCollection<SiCSidePanelItemViewModel> items)
        {
            _items = items;
            if(_items != null) 
            {
                // Removing before adding keeps a repeated SetItems call with the same collection
                // from attaching the handler twice.
                _items.CollectionChanged -= OnItemsCollectionChanged;
                _items.CollectionChanged += OnItemsCollectionChanged;
                // A deferred query: it is evaluated on each use, so later additions, removals or
                // visibility changes are picked up.
                _itemsWithoutDummy = _items.Where(itemVM => !(itemVM is SiCDummyItemViewModel) && itemVM.Adapter.IsVisible);
            }
            else
            {
                _itemsWithoutDummy = null;
            }
        }

        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnPropertyChanged(nameof(this.IsVisible));
            this.OnPropertyChanged(nameof(this.GroupOrientation));
        }

        public override object Identifier
        {
            get
            {
                if (_itemsWithoutDummy != null && _itemsWithoutDummy.Any())
                {
                    // The group's identifier is the GroupId of its first visible non-dummy member,
                    // or null when there is none.
                    return _itemsWithoutDummy.First().Adapter.GroupId;
                }
                return null;
            }
        }

        public override string GroupId => _itemsWithoutDummy?.FirstOrDefault()?.Adapter.GroupId;
        public override string HorizontalGroupID => _itemsWithoutDummy?.FirstOrDefault()?.Adapter.HorizontalGroupID;
        /// <summary>
        /// A header shows only when the first member is marked as first in its group and the header
        /// text is non-empty.
        /// </summary>
        public bool ShowGroupHeader => _itemsWithoutDummy?.FirstOrDefault()?.IsFirstItemInGroup == true && !string.IsNullOrEmpty(this.SidePanelItemGroupHeader);
        public string SidePanelItemGroupHeader
        {
            get
            {
                SiESidePanelItemGroup tsGroup = SiESidePanelItemGroup.NONE;
                var firstItemAdapter = _itemsWithoutDummy?.FirstOrDefault()?.Adapter;
                if (firstItemAdapter != null)
                {
                    tsGroup = firstItemAdapter.SidePanelItemGroup;
                }

                if(tsGroup == SiESidePanelItemGroup.NONE)
                {
                    return string.Empty;
                }

                // A group value G is looked up as IDS_SidePanel_G, with an empty string passed as
                // the default.
                return SiCLanguageManager.TranslateString($"IDS_SidePanel_{tsGroup}", "");
            }
        }

        public bool ShowGroupItems
        {
            get
            {
                return _showGroupItems;
            }

            set
            {
                this.SetField(ref _showGroupItems, value);
            }
        }

        public override bool IsVisible
        {
            get
            {
                // The query already filters on IsVisible, so this is true exactly when the query
                // yields any member.
                return _itemsWithoutDummy?.Any(itemVM => itemVM.Adapter.IsVisible) ?? false;
            }
        }

        public override bool IsVisibleInCompactView
        {
            get
            {
                return _itemsWithoutDummy?.Any(itemVM => itemVM.Adapter.IsVisibleInCompactView) ?? false;
            }
        }

        public override bool IsEnabled => true;

        public override ulong SortIndex
        {
            get
            {
                // An empty or unset group sorts at 0. Otherwise the group takes its smallest
                // member SortIndex, so members at 30 and 10 give 10.
                if(_itemsWithoutDummy == null || _itemsWithoutDummy.Count() <= 0)
                {
                    return 0;
                }
                return _itemsWithoutDummy.Min(itemVM => itemVM.Adapter.SortIndex);
            }
        }

        public override bool IsHeaderGroup
        {
            // The group kind is decided by the prefix of the identifier string; for example, an
            // identifier HEADER_x makes a header group, and the two properties below work the same
            // way.
            get => Identifier != null && Identifier.ToString().StartsWith("HEADER");
        }

        public override bool IsBottomGroup
        {
            get => Identifier != null && Identifier.ToString().StartsWith("BOTTOM");
        }

        public override bool IsFooterGroup
        {
            get => Identifier != null && Identifier.ToString().StartsWith("FOOTER");
        }

        public override Orientation GroupOrientation
        {
            get
            {
                // Reads _items rather than the filtered query, so a dummy or invisible first entry
                // still sets the orientation; with no items the result is Vertical.
                return _items?.FirstOrDefault()?.Adapter.GroupOrientation ?? Orientation.Vertical;
            }
        }
    }
}
