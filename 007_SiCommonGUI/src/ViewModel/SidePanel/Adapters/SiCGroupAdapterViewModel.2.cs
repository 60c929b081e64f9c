using SiCommonGUI.ViewModel.SidePanel.Items;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
  /// <summary>
  /// helper class representing a group of items, which can be used as an item for a keyboardnavigableListbox
  /// </summary>
  public class SiCGroupAdapterViewModel : SiCDummyItemAdapterViewModel
  {
    /// <summary>
    /// _itemsWithoutDummy is a lazy query over _items, so every property below re-reads the current
    /// collection.
    /// </summary>
    private ObservableCollection<SiCSidePanelItemViewModel> _items;
    private IEnumerable<SiCSidePanelItemViewModel> _itemsWithoutDummy;

    public override object Identifier
    {
      get
      {
        // A group takes the GroupId of its first real item; placeholder items never define the
        // group.
        if ((_itemsWithoutDummy != null) && (_itemsWithoutDummy.Any()))
          return _itemsWithoutDummy.First().Adapter.GroupId;

        return null;
      }
    }

    public override string GroupId
    {
      get { return _itemsWithoutDummy?.FirstOrDefault()?.Adapter.GroupId; }
    }

    public override bool IsVisible
    {
      get
      {
        if (_itemsWithoutDummy != null)
          return _itemsWithoutDummy.Any(itemVM => itemVM.Adapter.IsVisible);

        return false;
      }
    }

    public override bool IsVisibleInCompactView
    {
      get
      {
        if (_itemsWithoutDummy != null)
          return _itemsWithoutDummy.Any(itemVM => itemVM.Adapter.IsVisibleInCompactView);

        return false;
      }
    }

    public override bool IsEnabled
    {
      get { return true; }
    }

    public override ulong SortIndex
    {
      get
      {
        if ((_itemsWithoutDummy == null) || (!_itemsWithoutDummy.Any()))
          return 0;

        // The group sorts at its lowest member's index, e.g. members at 7 and 3 give 3. A group
        // without real items sorts at 0.
        return _itemsWithoutDummy.Min(itemVM => itemVM.Adapter.SortIndex);
      }
    }

    public override bool IsHeaderGroup
    {
      // Header, bottom and footer placement is read from the "HEADER", "BOTTOM" or "FOOTER" prefix
      // of the GroupId.
      get { return (Identifier != null) ? Identifier.ToString().StartsWith("HEADER") : false; }
    }

    public override bool IsBottomGroup
    {
      get { return (Identifier != null) ? Identifier.ToString().StartsWith("BOTTOM") : false; }
    }

    public override bool IsFooterGroup
    {
      get { return (Identifier != null) ? Identifier.ToString().StartsWith("FOOTER") : false; }
    }

    /// <summary>
    /// the orientation of the group
    /// we take the first item, because a group should have only one orientation
    /// </summary>
    public override Orientation GroupOrientation
    {
      // Unlike the other properties this reads _items, so a leading placeholder decides the
      // orientation; an empty or unset list gives Vertical.
      get { return _items?.FirstOrDefault()?.Adapter.GroupOrientation ?? Orientation.Vertical; }
    }

    public SiCGroupAdapterViewModel()
      : base(null, null, null, 0)
    {
    }

    /// <summary>
    /// A handler is added on every call and never removed, so a list passed in again raises its
    /// notifications more than once.
    /// </summary>
    public void SetItems(ObservableCollection<SiCSidePanelItemViewModel> items)
    {
      _items = items;
      if (_items != null)
      {
        _items.CollectionChanged += (s, e) => {
          OnPropertyChanged("IsVisible");
          OnPropertyChanged("GroupOrientation");
        };

        _itemsWithoutDummy = _items.Where(itemVM => !(itemVM is SiCDummyItemViewModel));
      }
      else
      {
        _itemsWithoutDummy = null;
      }
    }
  }
}
