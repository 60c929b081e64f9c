/*
 * A WPF selection-list model for one mill's services that turns incoming service item records into
 * tile view models. When ServiceItems gets a new list, its change callback merges each record into
 * the ServiceItemsViewModel binding list. Records marked DELETE remove tiles with a matching
 * service, and the others update the matching tiles or add a new one. ListUpdateCompleted feeds
 * that callback by setting ServiceItems from the first selection-list item's service list. Further
 * dependency properties carry the mill data, the info params and the device type for binding.
 */
namespace SiCommonGUI.Controls.Mill
{
    using VelleVan.Consts;
    using System.Collections.Generic;
    using System.Windows;
    using System.ComponentModel;
    using FenraNo.SelectionList;
    using SiCommonGUI.Controls.SelectionList;
    using SiCommonGUI.ViewModel.Data;
    using SiCommonGUI.Controls.TilePresenter;

    class SiCMillDeviceServiceModel : SiCSelectionListModel<SiSConfigDeviceServiceInfo>, SiIMonolithicList
    {
        /// <summary>
        /// Registered with a change callback and a pass-through coerce callback. No default is
        /// given, so the value starts as null.
        /// </summary>
        public static readonly DependencyProperty ActualDataProperty = DependencyProperty.Register("ActualData", typeof(SiSMessageGUINewMillSelectionListData), typeof(SiCMillDeviceServiceModel), new FrameworkPropertyMetadata(new PropertyChangedCallback(ActualDataPropertyChanged), new CoerceValueCallback(ActualDataCoerceValue)));
        /// <summary>
        /// Part of the property system, see <see cref="http://msdn.microsoft.com/en-us/library/ms745795.aspx"/>.
        /// </summary>
        /// <value>see <see cref="ActualData"/></value>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description(@"NEWMILLSelectionListData")]
        public SiSMessageGUINewMillSelectionListData ActualData
        {
            get { return (SiSMessageGUINewMillSelectionListData)GetValue(ActualDataProperty); }
            set { SetValue(ActualDataProperty, value); }
        }

        private static void ActualDataPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCMillDeviceServiceModel model = sender as SiCMillDeviceServiceModel;

            if (model != null && args.NewValue != null)
            {
                SiSMessageGUINewMillSelectionListData d = (SiSMessageGUINewMillSelectionListData) args.NewValue;
            }
        }

        /// <summary>
        /// Returns the value unchanged, so any value that is set, null included, is accepted as it
        /// stands.
        /// </summary>
        private static object ActualDataCoerceValue(DependencyObject sender, object baseValue)
        {

            return baseValue;
        }

        /// <summary>
        /// Plain registration without metadata: the value defaults to null and no callback reacts
        /// to its changes.
        /// </summary>
        public static readonly DependencyProperty NewMillInfoProperty = DependencyProperty.Register("NewMillInfo", typeof(SiSNewMillInfoParams), typeof(SiCMillDeviceServiceModel));

        /// <summary>
        /// Part of the property system, see <see cref="http://msdn.microsoft.com/en-us/library/ms745795.aspx"/>.
        /// </summary>
        /// <value>see <see cref="NewMillInfo"/></value>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description(@"MyDescription")]
        public SiSNewMillInfoParams NewMillInfo
        {
            get { return (SiSNewMillInfoParams)GetValue(NewMillInfoProperty); }
            set { SetValue(NewMillInfoProperty, value); }
        }

        /// <summary>
        /// Defaults to SI_DEVICETYPE_UNKNOWN until a value is set or bound.
        /// </summary>
        public static readonly DependencyProperty DeviceTypeProperty = DependencyProperty.Register("DeviceType", typeof(SiEDeviceType), typeof(SiCMillDeviceServiceModel), new FrameworkPropertyMetadata(SiEDeviceType.SI_DEVICETYPE_UNKNOWN));

        /// <summary>
        /// Part of the property system, see <see cref="http://msdn.microsoft.com/en-us/library/ms745795.aspx"/>.
        /// </summary>
        /// <value>see <see cref="DeviceType"/></value>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description(@"devicetype")]
        public SiEDeviceType DeviceType
        {
            get { return (SiEDeviceType)GetValue(DeviceTypeProperty); }
            set { SetValue(DeviceTypeProperty, value); }
        }

        /// <summary>
        /// Its change callback is the only code here that builds ServiceItemsViewModel. It has no
        /// default, so it starts as null.
        /// </summary>
        public static readonly DependencyProperty ServiceItemsProperty = DependencyProperty.Register("ServiceItems", typeof(List<SiSConfigDeviceServiceItemInfo>), typeof(SiCMillDeviceServiceModel), new FrameworkPropertyMetadata(new PropertyChangedCallback(ServiceItemsPropertyChanged)));

        /// <summary>
        /// Part of the property system, see <see cref="http://msdn.microsoft.com/en-us/library/ms745795.aspx"/>.
        /// </summary>
        /// <value>see <see cref="ServiceItems"/></value>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description(@"Enthält die Service die für eine bestimmte Maschine zu verfügung stehen")]
        public List<SiSConfigDeviceServiceItemInfo> ServiceItems
        {
            get { return (List<SiSConfigDeviceServiceItemInfo>)GetValue(ServiceItemsProperty); }
            set { SetValue(ServiceItemsProperty, value); }
        }

        /// <summary>
        /// Written by ServiceItemsPropertyChanged; holds the tile view models built from the
        /// service records.
        /// </summary>
        public static readonly DependencyProperty ServiceItemsViewModelProperty = DependencyProperty.Register("ServiceItemsViewModel", typeof(BindingList<SiCTilePresenterDeviceServiceItem>), typeof(SiCMillDeviceServiceModel));

        /// <summary>
        /// Part of the property system, see <see cref="http://msdn.microsoft.com/en-us/library/ms745795.aspx"/>.
        /// </summary>
        /// <value>see <see cref="ServiceItemsViewModel"/></value>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description(@"Enthält die Service die für eine bestimmte Maschine zu verfügung stehen")]
        public BindingList<SiCTilePresenterDeviceServiceItem> ServiceItemsViewModel
        {
            get { return (BindingList<SiCTilePresenterDeviceServiceItem>)GetValue(ServiceItemsViewModelProperty); }
            set { SetValue(ServiceItemsViewModelProperty, value); }
        }
        /// <summary>
        /// Merges the new list into the existing tiles rather than replacing them: it reuses the
        /// current ServiceItemsViewModel when there is one, else a fresh BindingList, then
        /// processes the records in list order. A null new value leaves the tiles unchanged. When a
        /// list already existed, the same instance is written back, so bindings see the edits
        /// through the BindingList's own events rather than a property change.
        /// </summary>
        private static void ServiceItemsPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCMillDeviceServiceModel model = sender as SiCMillDeviceServiceModel;

            if (model != null && args.NewValue != null)
            {
                List<SiSConfigDeviceServiceItemInfo> infos = args.NewValue as List<SiSConfigDeviceServiceItemInfo>;
                BindingList<SiCTilePresenterDeviceServiceItem> viewModels = new BindingList<SiCTilePresenterDeviceServiceItem>();
                
                if (model.ServiceItemsViewModel != null)
                {
                    viewModels = model.ServiceItemsViewModel;
                }

                // Records apply in order, so a later record for a service overrides an earlier
                // one, and a DELETE after an add removes the tile again.
                foreach (SiSConfigDeviceServiceItemInfo info in infos)
                {
                    bool serviceExist = false;

                    if (info.eMsgAction != SiEMessageAction.DELETE)
                    {
                        foreach (SiCTilePresenterDeviceServiceItem vm in viewModels)
                        {
                            // Services match by their enum names, compared case-insensitively.
                            // Every tile with that name is updated, not only the first one.
                            if (string.Compare(info.m_eService.ToString(), vm.Service.ToString(), true) == 0)
                            {
                                serviceExist = true;

                                // A description that is empty or that SiSStringTemplates.IsIgnore
                                // flags keeps the tile's current text, so a record can change
                                // flags without clearing descriptions.
                                if (!string.IsNullOrEmpty(info.m_sDescription) && !SiSStringTemplates.IsIgnore(info.m_sDescription))
                                {
                                    vm.Description = info.m_sDescription;
                                }
                                if (!string.IsNullOrEmpty(info.m_sDescriptionSpindle) && !SiSStringTemplates.IsIgnore(info.m_sDescriptionSpindle))
                                {
                                    vm.DescriptionSpindle = info.m_sDescriptionSpindle;
                                }
                                // The nullable flags follow the same rule: null leaves the tile's
                                // value as it is, and only flags that have a value overwrite it.
                                if (info.m_tsToggle.HasValue)
                                {
                                    vm.IsToggle = (bool)info.m_tsToggle;
                                }
                                if (info.isSelected.HasValue)
                                {
                                    vm.IsSelected = (bool)info.isSelected;
                                }
                                if (info.isVisible.HasValue)
                                {
                                    vm.IsVisible = (bool)info.isVisible;
                                }
                                if (info.isEnabled.HasValue)
                                {
                                    vm.IsEnabled = (bool)info.isEnabled;
                                }
                                // ServiceType has no null or ignore check and is copied onto every
                                // matching tile.
                                vm.ServiceType = info.m_eServiceType;
                            }
                        }
                        // No tile matched, so a new one is built with the same skip rules and
                        // appended at the end. A new tile keeps its own defaults for any field
                        // that was skipped.
                        if (!serviceExist)
                        {
                            SiCTilePresenterDeviceServiceItem vm = new SiCTilePresenterDeviceServiceItem();

                            if (!string.IsNullOrEmpty(info.m_sDescription) && !SiSStringTemplates.IsIgnore(info.m_sDescription))
                            {
                                vm.Description = info.m_sDescription;
                            }
                            if (!string.IsNullOrEmpty(info.m_sDescriptionSpindle) && !SiSStringTemplates.IsIgnore(info.m_sDescriptionSpindle))
                            {
                                vm.DescriptionSpindle = info.m_sDescriptionSpindle;
                            }
                            if (info.m_tsToggle.HasValue)
                            {
                                vm.IsToggle = (bool)info.m_tsToggle;
                            }
                            if (info.isSelected.HasValue)
                            {
                                vm.IsSelected = (bool)info.isSelected;
                            }
                            if (info.isVisible.HasValue)
                            {
                                vm.IsVisible = (bool)info.isVisible;
                            }
                            if (info.isEnabled.HasValue)
                            {
                                vm.IsEnabled = (bool)info.isEnabled;
                            }
                            // Service is set only on new tiles, because matching tiles already
                            // carry the same service name.
                            vm.Service = info.m_eService;
                            vm.ServiceType = info.m_eServiceType;
                            viewModels.Add(vm);
                        }
                    }
                    // This is a separate check rather than an else. DELETE removes every tile
                    // whose service name matches, and a DELETE for a service with no tile does
                    // nothing.
                    if (info.eMsgAction == SiEMessageAction.DELETE)
                    {
                        // Iterates backward so that RemoveAt does not shift the indices still to
                        // be checked. For example, with tiles [A, B, A] and DELETE A: i=2 removes
                        // the last A, i=1 keeps B, i=0 removes the first A, leaving [B].
                        for (int i = viewModels.Count - 1; i >= 0; i--)
                        {
                            if (string.Compare(info.m_eService.ToString(), viewModels[i].Service.ToString(), true) == 0)
                            {
                                viewModels.RemoveAt(i);
                            }
                        }
                    }
                }
                // Writes the list back; when the list was newly created, this raises the property
                // change that bindings need.
                model.ServiceItemsViewModel = viewModels;
            }
        }
    #region SiCSelectionListModel members

    /// <summary>
    /// Returns a new SiCConfigDeviceServiceInfoViewModel in its default state.
    /// </summary>
    protected override SiISelectionListItem CreateItemModel(SiSConfigDeviceServiceInfo info)
    {
      var result = new SiCConfigDeviceServiceInfoViewModel();
      return result;
    }

    /// <summary>
    /// Finds the existing item for info with SiCItemViewModelComparerDeviceService and returns the
    /// first item the comparer reports as matching, or null when none match.
    /// </summary>
    protected override SiISelectionListItem GetItemModel(SiSConfigDeviceServiceInfo info)
    {
      var comparer = new SiCItemViewModelComparerDeviceService();
      if (comparer == null)
      {
        return null;
      }

      foreach (SiCConfigDeviceServiceInfoViewModel vm in Items)
      {
        if (comparer.Compare(vm, info))
        {
          return vm;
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

    #endregion SiCSelectionListModel members

    #region Carousel

    /// <summary>
    /// Update starts. Not needed here
    /// </summary>
    public void ListUpdateStarted()
    {
    }

    /// <summary>
    /// Update competed. Not needed here. Perform nevertheless.
    /// </summary>
    public void ListUpdateCompleted()
    {
      // An empty Items list leaves ServiceItems as it is; otherwise the first item must be a
      // SiCConfigDeviceServiceInfoViewModel. Only the
      // first item's service list is used. SetCurrentValue keeps any binding on ServiceItems in
      // place. The merge above runs only if ServiceListe is a different instance from the current
      // value.
      if (Items.Count == 0)
      {
        return;
      }
      SiCConfigDeviceServiceInfoViewModel info = Items[0] as SiCConfigDeviceServiceInfoViewModel;
      this.SetCurrentValue(ServiceItemsProperty, info.ServiceListe);
    }

    #endregion Carousel
  }
}
