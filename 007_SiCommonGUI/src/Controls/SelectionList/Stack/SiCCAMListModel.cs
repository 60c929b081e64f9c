using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using SiCAMManagedStructures;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
  /// <summary>
  /// A list of CAM items (jobs, restorations, blanks) taken from the CAM server cache, newest first,
  /// with the date, status, device, material class and search filters of its control. The items are
  /// built again from the cache while the list is initialized; their selection is kept by GUID.
  /// </summary>
  public abstract class SiCCAMListModel<TItem> : SiCNotificationBase where TItem : class, SiIMaterialClassFilterData
  {
    private const string _dateRangeFilterName = "DateRangeFilter";
    private const string _statusFilterName = "StatusFilter";
    private const string _deviceFilterName = "DeviceFilter";
    private const string _materialClassFilterName = "MaterialClassFilter";
    private const string _searchFilterName = "SearchFilter";

    /// <summary>
    /// The device types the CAM items are made on: the machining units and the printing device.
    /// </summary>
    private static readonly SiEDeviceGroupType[] _deviceTypes =
    {
      SiEDeviceGroupType.eInLab, SiEDeviceGroupType.eMC, SiEDeviceGroupType.eMC_XL2, SiEDeviceGroupType.ePrintingDevice
    };

    private readonly Dictionary<string, Predicate<TItem>> _filters = new Dictionary<string, Predicate<TItem>>();
    private readonly Func<TItem, string> _guid;
    private readonly Func<TItem, DateTime> _date;
    private readonly Func<TItem, SiEDeviceGroupType> _deviceType;
    private readonly Func<TItem, bool> _isSelected;
    private readonly Action<TItem, bool> _select;
    private readonly Func<TItem, string> _searchText;
    private readonly Func<TItem, SiEProductionState> _productionState;
    private Dictionary<uint, ObservableCollection<object>> _materialClassFilters;
    private string _searchFilterText = string.Empty;
    private bool _isInitialized;

    protected SiCCAMListModel(Func<TItem, string> guid, Func<TItem, DateTime> date, Func<TItem, SiEDeviceGroupType> deviceType,
      Func<TItem, bool> isSelected, Action<TItem, bool> select, Func<TItem, string> searchText,
      Func<TItem, SiEProductionState> productionState = null, IEnumerable<SiEProductionState> statusFilterStates = null)
    {
      _guid = guid;
      _date = date;
      _deviceType = deviceType;
      _isSelected = isSelected;
      _select = select;
      _searchText = searchText;
      _productionState = productionState;

      StatusFilters = new Dictionary<SiEProductionState, ObservableCollection<bool>>();
      foreach (SiEProductionState state in statusFilterStates ?? Enumerable.Empty<SiEProductionState>())
      {
        StatusFilters[state] = new ObservableCollection<bool> { true };
      }
      DeviceFilters = new Dictionary<SiEDeviceGroupType, ObservableCollection<bool>>();

      Items = new ObservableCollection<TItem>();
      ItemsView = (ListCollectionView)CollectionViewSource.GetDefaultView(Items);
      ItemsView.SortDescriptions.Add(new SortDescription("GeneratedAt", ListSortDirection.Descending));
      ItemsView.Filter = item => _filters.Values.All(filter => filter((TItem)item));
      FillDeviceFilters();
    }

    public ObservableCollection<TItem> Items { get; private set; }

    /// <summary>
    /// The items the filters let through, newest first.
    /// </summary>
    public ListCollectionView ItemsView { get; private set; }

    /// <summary>
    /// Index 0 of each entry holds whether items of that production state are shown.
    /// </summary>
    public Dictionary<SiEProductionState, ObservableCollection<bool>> StatusFilters { get; private set; }

    /// <summary>
    /// Index 0 of each entry holds whether items of that device type are shown.
    /// </summary>
    public Dictionary<SiEDeviceGroupType, ObservableCollection<bool>> DeviceFilters { get; private set; }

    /// <summary>
    /// Index 1 of each entry holds whether items of that material class colour are shown.
    /// </summary>
    public Dictionary<uint, ObservableCollection<object>> MaterialClassFilters
    {
      get { return _materialClassFilters; }
      private set { SetField(ref _materialClassFilters, value); }
    }

    public int SelectedItemsCount
    {
      get { return Items.Count(_isSelected); }
    }

    /// <summary>
    /// Items whose search text holds every word of it are shown; an empty text shows all.
    /// </summary>
    public string SearchText
    {
      get { return _searchFilterText; }
      set
      {
        if (SetField(ref _searchFilterText, value ?? string.Empty))
        {
          string[] words = _searchFilterText.ToLower().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
          SetFilter(_searchFilterName, words.Length == 0 ? null : new Predicate<TItem>(item =>
            words.All(word => (_searchText(item) ?? string.Empty).ToLower().Contains(word))));
        }
      }
    }

    /// <summary>
    /// The items of the list as the CAM server cache holds them now.
    /// </summary>
    protected abstract IEnumerable<TItem> LoadItems();

    /// <summary>
    /// Fills the list from the cache; from now on changes of the cache reach it.
    /// </summary>
    public void InitializeCollections()
    {
      _isInitialized = true;
      Reload();
    }

    /// <summary>
    /// Empties the list; changes of the cache no longer reach it.
    /// </summary>
    public void ClearCollections()
    {
      _isInitialized = false;
      Items.Clear();
      OnPropertyChanged(nameof(SelectedItemsCount));
    }

    /// <summary>
    /// Called for each change of the cache's collection that the list shows; the cache posts its
    /// events to the UI thread.
    /// </summary>
    protected void OnServerCacheChanged(object sender, EventArgs e)
    {
      if (_isInitialized)
      {
        Reload();
      }
    }

    private void Reload()
    {
      List<string> selectedGUIDs = Items.Where(_isSelected).Select(_guid).ToList();
      Items.Clear();
      foreach (TItem item in LoadItems())
      {
        if (selectedGUIDs.Contains(_guid(item)))
        {
          _select(item, true);
        }
        Items.Add(item);
      }
      OnPropertyChanged(nameof(SelectedItemsCount));
    }

    public void SelectItem(TItem item, bool isSelected)
    {
      _select(item, isSelected);
      OnPropertyChanged(nameof(SelectedItemsCount));
    }

    /// <summary>
    /// Selects every item that the filters let through.
    /// </summary>
    public void OnCtrlAPressed()
    {
      foreach (TItem item in ItemsView.Cast<TItem>().ToList())
      {
        _select(item, true);
      }
      OnPropertyChanged(nameof(SelectedItemsCount));
    }

    public void OnEscPressed()
    {
      DeselectAll();
    }

    public void DeselectAll()
    {
      foreach (TItem item in Items)
      {
        _select(item, false);
      }
      OnPropertyChanged(nameof(SelectedItemsCount));
    }

    public void OnSearchFilterClearButtonPressed(object source, System.Windows.RoutedEventArgs args)
    {
      SearchText = string.Empty;
    }

    /// <summary>
    /// A list keeps the items from its earliest to the end of its latest day; an empty list
    /// removes the filter.
    /// </summary>
    public void ApplyDateFilter(List<DateTime> dateRange)
    {
      if (dateRange == null)
      {
        return;
      }
      if (dateRange.Count == 0)
      {
        SetFilter(_dateRangeFilterName, null);
        return;
      }
      DateTime minDate = dateRange.Min();
      DateTime maxDate = dateRange.Max().AddDays(1).AddMilliseconds(-1);
      SetFilter(_dateRangeFilterName, item => _date(item) >= minDate && _date(item) <= maxDate);
    }

    /// <summary>
    /// Items of states without an entry always pass.
    /// </summary>
    public void ApplyStatusFilter(SiEProductionState productionState, bool isSelected)
    {
      if (StatusFilters.ContainsKey(productionState))
      {
        StatusFilters[productionState][0] = isSelected;
        SetStatusFilter();
      }
    }

    public void SelectAllStatusFilters(bool value)
    {
      foreach (ObservableCollection<bool> filter in StatusFilters.Values)
      {
        filter[0] = value;
      }
      SetStatusFilter();
    }

    private void SetStatusFilter()
    {
      SetFilter(_statusFilterName, item => _productionState == null || !StatusFilters.ContainsKey(_productionState(item)) || StatusFilters[_productionState(item)][0]);
    }

    /// <summary>
    /// One entry for each device type, all shown.
    /// </summary>
    public void FillDeviceFilters()
    {
      DeviceFilters.Clear();
      foreach (SiEDeviceGroupType deviceType in _deviceTypes)
      {
        DeviceFilters[deviceType] = new ObservableCollection<bool> { true };
      }
      SetFilter(_deviceFilterName, null);
    }

    /// <summary>
    /// Items of device types without an entry always pass.
    /// </summary>
    public void ApplyDeviceFilter(SiEDeviceGroupType deviceType, bool isSelected)
    {
      if (DeviceFilters.ContainsKey(deviceType))
      {
        DeviceFilters[deviceType][0] = isSelected;
        SetDeviceFilter();
      }
    }

    public void SelectAllDeviceFilters(bool value)
    {
      foreach (ObservableCollection<bool> filter in DeviceFilters.Values)
      {
        filter[0] = value;
      }
      SetDeviceFilter();
    }

    private void SetDeviceFilter()
    {
      SetFilter(_deviceFilterName, item => !DeviceFilters.ContainsKey(_deviceType(item)) || DeviceFilters[_deviceType(item)][0]);
    }

    public void FillMaterialClassFilters()
    {
      MaterialClassFilters = SiCFilterListControlHelper.GetNewExpandedMaterialClassFilter(null, Items);
      SetFilter(_materialClassFilterName, null);
    }

    /// <summary>
    /// Undefined items and colours without an entry always pass.
    /// </summary>
    public void FilterByMaterialClass(uint colorID, bool isChecked)
    {
      if (MaterialClassFilters != null && MaterialClassFilters.ContainsKey(colorID))
      {
        MaterialClassFilters[colorID][1] = isChecked;
        SetMaterialClassFilter();
      }
    }

    public void SelectAllMaterialClassFilters(bool value)
    {
      if (MaterialClassFilters != null)
      {
        foreach (ObservableCollection<object> filter in MaterialClassFilters.Values)
        {
          filter[1] = value;
        }
        SetMaterialClassFilter();
      }
    }

    private void SetMaterialClassFilter()
    {
      SetFilter(_materialClassFilterName, item =>
      {
        uint color = item.GetMaterialClassGroupMPColorRGB();
        return item.GetIsUndefinedMaterial() || !MaterialClassFilters.ContainsKey(color) || (bool)MaterialClassFilters[color][1];
      });
    }

    /// <summary>
    /// Shows all states, devices and material classes again and removes the date and search filters.
    /// </summary>
    public void ResetAllFilters()
    {
      foreach (ObservableCollection<bool> filter in StatusFilters.Values.Concat(DeviceFilters.Values))
      {
        filter[0] = true;
      }
      if (MaterialClassFilters != null)
      {
        foreach (ObservableCollection<object> filter in MaterialClassFilters.Values)
        {
          filter[1] = true;
        }
      }
      _searchFilterText = string.Empty;
      OnPropertyChanged(nameof(SearchText));
      _filters.Clear();
      ItemsView.Refresh();
    }

    /// <summary>
    /// Sets the named filter (null removes it) and shows the list again.
    /// </summary>
    private void SetFilter(string name, Predicate<TItem> filter)
    {
      if (filter == null)
      {
        _filters.Remove(name);
      }
      else
      {
        _filters[name] = filter;
      }
      ItemsView.Refresh();
    }
  }
}
