/*
 * Shows the archived restorations held by the SiCStackArchiveRestorationModel singleton and drives
 * that model's device, material class and date filters from the control's template. The
 * constructor registers the control with the model and has the model fill both filter lists. Relay
 * commands and template-part events pass each filter change to the model, and the control then
 * recomputes its tri-state "select all" values and button texts from the model's filter
 * dictionaries. Template parts are looked up in OnApplyTemplate, their handlers are re-attached on
 * Loaded and detached on Unloaded, and unloading also resets every filter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SiCAMManagedStructures;
using FenraNo.Commands;
using FenraNo.CustomControls;
using FenraNo.Manager;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    /// <summary>
    /// The template must supply these named parts for list scrolling and date and material class
    /// filtering. A missing part, or one of another type, leaves the matching field null, and each
    /// use of those fields checks for null first.
    /// </summary>
    [TemplatePart(Name = TemplatePartListBox, Type = typeof(SiCListBox))]
    [TemplatePart(Name = TemplatePartDateFilter, Type = typeof(SiCFilterDateControl))]
    [TemplatePart(Name = TemplatePartMaterialClassFilter, Type = typeof(SiCFilterListControl))]
    public class SiCStackArchiveRestorationControl : Control
    {
        /// <summary>
        /// These names must match the x:Name values in the control's template, because
        /// OnApplyTemplate finds the parts by these strings.
        /// </summary>
        const string TemplatePartListBox = "PART_ArchivedRestorationsListBox";
        const string TemplatePartDateFilter = "PART_DateFilter";
        const string TemplatePartMaterialClassFilter = "PART_MaterialClassFilter";

        private SiCListBox _listBox;
        private SiCFilterDateControl _dateFilter;
        private SiCFilterListControl _materialClassFilter;

        /// <summary>
        /// These default texts are static, so every instance shares them. Each constructor call
        /// translates them again and overwrites them.
        /// </summary>
        private static string _deviceFilterDefaultText;
        private static string _materialClassFilterButtonDefaultText;
        private static string _tabHeaderDefaultText;

        #region Properties

        /// <summary>
        /// Returns the shared translated header text. It stays null until an instance has been
        /// constructed.
        /// </summary>
        public string TabHeaderDefaultText
        {
            get { return _tabHeaderDefaultText; }
        }

        private SiCRelayCommand _mouseEnterJobOfSelectedRestorationCommand;
        /// <summary>
        /// Like the other command properties, this creates the relay command on first read and
        /// caches it, so every binding gets the same instance.
        /// </summary>
        public SiCRelayCommand MouseEnterJobOfSelectedRestorationCommand
        {
            get
            {
                if (_mouseEnterJobOfSelectedRestorationCommand == null)
                {
                    _mouseEnterJobOfSelectedRestorationCommand = new SiCRelayCommand(DoMouseEnterJobOfSelectedRestorationCommand);
                }
                return _mouseEnterJobOfSelectedRestorationCommand;
            }
        }

        private SiCRelayCommand _mouseLeaveJobOfSelectedRestorationCommand;
        public SiCRelayCommand MouseLeaveJobOfSelectedRestorationCommand
        {
            get
            {
                if (_mouseLeaveJobOfSelectedRestorationCommand == null)
                {
                    _mouseLeaveJobOfSelectedRestorationCommand = new SiCRelayCommand(DoMouseLeaveJobOfSelectedRestorationCommand);
                }
                return _mouseLeaveJobOfSelectedRestorationCommand;
            }
        }

        #region DeviceFilter

        /// <summary>
        /// Holds the device filter button label, which is set only from inside the control. It
        /// starts as null and gets its translated "all devices" text in the constructor.
        /// </summary>
        public static readonly DependencyProperty DeviceFilterButtonTextProperty = DependencyProperty.Register(
            "DeviceFilterButtonText",
            typeof(string),
            typeof(SiCStackArchiveRestorationControl),
            new FrameworkPropertyMetadata(null));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Enthält den Text des DeviceFilterButtons")]
        public string DeviceFilterButtonText
        {
            get
            {
                return (string)GetValue(DeviceFilterButtonTextProperty);
            }
            private set
            {
                SetValue(DeviceFilterButtonTextProperty, value);
            }
        }

        /// <summary>
        /// This is a tri-state value. True or false means every device group has that state, and
        /// null means the groups differ. It defaults to true.
        /// </summary>
        public static readonly DependencyProperty SelectAllDevicesFilterValueProperty = DependencyProperty.Register(
            "SelectAllDevicesFilterValue",
            typeof(bool?),
            typeof(SiCStackArchiveRestorationControl),
            new FrameworkPropertyMetadata(true));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Steuert den Wert für das 'Select All' Checkbox in der DeviceFilter")]
        public bool? SelectAllDevicesFilterValue
        {
            get
            {
                return (bool?)GetValue(SelectAllDevicesFilterValueProperty);
            }
            private set
            {
                SetValue(SelectAllDevicesFilterValueProperty, value);
            }
        }

        #endregion

        #region MaterialClassFilter

        /// <summary>
        /// Holds the material class filter button label. It starts as null and gets its translated
        /// "all materials" text in the constructor.
        /// </summary>
        public static readonly DependencyProperty MaterialClassFilterButtonTextProperty = DependencyProperty.Register(
            "MaterialClassFilterButtonText",
            typeof(string),
            typeof(SiCStackArchiveRestorationControl),
            new FrameworkPropertyMetadata(null));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Enthält der Text des MaterialClassFilterButtons")]
        public string MaterialClassFilterButtonText
        {
            get
            {
                return (string)GetValue(MaterialClassFilterButtonTextProperty);
            }
            private set
            {
                SetValue(MaterialClassFilterButtonTextProperty, value);
            }
        }

        /// <summary>
        /// This is a tri-state value in the same way. True or false means every material class has
        /// that flag, and null means they are mixed.
        /// </summary>
        public static readonly DependencyProperty SelectAllMaterialClassFilterValueProperty = DependencyProperty.Register(
            "SelectAllMaterialClassFilterValue",
            typeof(bool?),
            typeof(SiCStackArchiveRestorationControl),
            new FrameworkPropertyMetadata(true));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Steuert den Wert für das 'Select All' Checkbox in der MaterialClassFilter")]
        public bool? SelectAllMaterialClassFilterValue
        {
            get
            {
                return (bool?)GetValue(SelectAllMaterialClassFilterValueProperty);
            }
            private set
            {
                SetValue(SelectAllMaterialClassFilterValueProperty, value);
            }
        }

        #endregion


        #endregion Properties

        #region Commands

        #region DeviceFilter

        private SiCRelayCommand _applyDeviceFilterCommand;
        public SiCRelayCommand ApplyDeviceFilterCommand
        {
            get
            {
                if (_applyDeviceFilterCommand == null)
                {
                    _applyDeviceFilterCommand = new SiCRelayCommand(DoApplyDeviceFilterCommand);
                }
                return _applyDeviceFilterCommand;
            }
        }

        private SiCRelayCommand _selectAllDevicesCommand;
        public SiCRelayCommand SelectAllDevicesCommand
        {
            get
            {
                if (_selectAllDevicesCommand == null)
                {
                    _selectAllDevicesCommand = new SiCRelayCommand(DoSelectAllDevices);
                }
                return _selectAllDevicesCommand;
            }
        }

        #endregion

        #region MaterialClassFilter

        private SiCRelayCommand _filterByMaterialClassCommand;
        public SiCRelayCommand FilterByMaterialClassCommand
        {
            get
            {
                if (_filterByMaterialClassCommand == null)
                {
                    _filterByMaterialClassCommand = new SiCRelayCommand(DoFilterByMaterialClass);
                }
                return _filterByMaterialClassCommand;
            }
        }

        private SiCRelayCommand _selectAllMaterialClassesCommand;
        public SiCRelayCommand SelectAllMaterialClassesCommand
        {
            get
            {
                if (_selectAllMaterialClassesCommand == null)
                {
                    _selectAllMaterialClassesCommand = new SiCRelayCommand(DoSelectAllMaterialClasses);
                }
                return _selectAllMaterialClassesCommand;
            }
        }

        #endregion
        private SiCRelayCommand _resetAllFiltersCommand;
        public SiCRelayCommand ResetAllFiltersCommand
        {
            get
            {
                if (_resetAllFiltersCommand == null)
                {
                    _resetAllFiltersCommand = new SiCRelayCommand(DoResetAllFiltersCommand);
                }
                return _resetAllFiltersCommand;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Overrides the default style key so the theme style for this type supplies the template
        /// with the named parts.
        /// </summary>
        static SiCStackArchiveRestorationControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStackArchiveRestorationControl),
                new FrameworkPropertyMetadata(typeof(SiCStackArchiveRestorationControl)));
        }

        /// <summary>
        /// Registers with the model only when the singleton exists. The defaults are then
        /// translated and assigned before the model fills its material class and device filters and
        /// updates the tab header text.
        /// </summary>
        public SiCStackArchiveRestorationControl()
            : base()
        {
            if (SiCStackArchiveRestorationModel.Instance != null)
            {
                SiCStackArchiveRestorationModel.Instance.ArchiveRestorationControl = this;
            }
            this.Unloaded += SiCStackArchiveRestorationControl_Unloaded;
            this.Loaded += SiCStackArchiveRestorationControl_Loaded;

            _deviceFilterDefaultText = SiCLanguageManager.TranslateString("IDS_AllDevices");
            DeviceFilterButtonText = _deviceFilterDefaultText;
            _materialClassFilterButtonDefaultText = SiCLanguageManager.TranslateString("IDS_AllMaterials");
            MaterialClassFilterButtonText = _materialClassFilterButtonDefaultText;
            _tabHeaderDefaultText = SiCLanguageManager.TranslateString("IDS_RestorationItems");
            SiCStackArchiveRestorationModel.Instance.FillMaterialClassFilters();
            SiCStackArchiveRestorationModel.Instance.FillDeviceFilters();
            SiCStackArchiveRestorationModel.Instance.UpdateTabHeaderText();
        }

        /// <summary>
        /// Clears the model's back-reference only when it still points to this instance. A control
        /// registered later is therefore not detached when an older one is finalized.
        /// </summary>
        ~SiCStackArchiveRestorationControl()
        {
            if (SiCStackArchiveRestorationModel.Instance != null
                && ReferenceEquals(SiCStackArchiveRestorationModel.Instance.ArchiveRestorationControl, this))
            {
                SiCStackArchiveRestorationModel.Instance.ArchiveRestorationControl = null;
            }
        }
        #endregion Constructors
        /// <summary>
        /// Attaches the filter handlers again when the control is loaded after an unload.
        /// </summary>
        private void SiCStackArchiveRestorationControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing the handler before adding it keeps exactly one subscription. This matters
            // when OnApplyTemplate has already attached it, or when Loaded fires again after an
            // Unloaded.
            if (_dateFilter != null)
            {
                _dateFilter.FilterDateRangeChanged -= DateFilter_FilterDateRangeChanged;
                _dateFilter.FilterDateRangeChanged += DateFilter_FilterDateRangeChanged;
            }
            if (_materialClassFilter != null)
            {
                _materialClassFilter.FilterListItemsChanged -= MaterialClassFilter_ItemsChanged;
                _materialClassFilter.FilterListItemsChanged += MaterialClassFilter_ItemsChanged;
            }
        }

        /// <summary>
        /// Detaches the part handlers and then resets every filter. Each time the control is
        /// unloaded, the model's filters and this control's texts go back to their defaults.
        /// </summary>
        private void SiCStackArchiveRestorationControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_dateFilter != null)
            {
                _dateFilter.FilterDateRangeChanged -= DateFilter_FilterDateRangeChanged;
            }
            if(_materialClassFilter != null)
            {
                _materialClassFilter.FilterListItemsChanged -= MaterialClassFilter_ItemsChanged;
            }
            ResetAllFilters();
        }

        #region Event Handling

        /// <summary>
        /// Event method handling date filter changes
        /// </summary>
        /// <param name="sender">Sender of the change</param>
        /// <param name="e">Notify events</param>
        private void DateFilter_FilterDateRangeChanged(object sender, EventArgs e)
        {
            // Copies the control's current range into a new list. Because that list is never null,
            // ApplyDateFilter always passes it on to the model.
            SiCFilterDateControl dateFilter = sender as SiCFilterDateControl;
            if (dateFilter != null)
            {
                ApplyDateFilter(dateFilter.FilterDateRange.ToList());
            }
        }

        private void MaterialClassFilter_ItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Recomputes the tri-state value and the button text from the model's dictionaries,
            // not from the event arguments.
            SiCFilterListControl filterListControl = sender as SiCFilterListControl;
            if (filterListControl != null)
            {
                UpdateIsSelectedAllMaterialClassValue();
                UpdateMaterialClassFilterButtonText();
            }
        }

        /// <summary>
        /// Selects and scrolls the first selected Restoration Item in the list into view
        /// </summary>
        private void scrollFirstSelectedRestorationIntoView()
        {
            // The guard skips the scroll when the control is hidden, the list part is absent, or
            // the model reports no selected restorations.
            if (IsVisible && _listBox != null && SiCStackArchiveRestorationModel.Instance.SelectedRestorationsCount > 0)
            {
                try
                {
                    // Searches in collection view order, so "first" means the first selected item
                    // as currently sorted and filtered.
                    SiCCAMArchivedRestorationInfoViewModel selectedRestoration =
                            SiCStackArchiveRestorationModel.Instance.ArchivedRestorationCollectionView.Cast<SiCCAMArchivedRestorationInfoViewModel>()
                            .First(restoration => restoration.IsSelected);

                    if (selectedRestoration != null)
                    {
                        _listBox.ScrollIntoView(selectedRestoration);
                    }
                }
                catch (Exception)
                {
                    // Uh-oh, the collection changed while we weren't looking!
                }
            }
        }



        /// <summary>
        /// The command parameter is the hovered element. Its DataContext must be a job view model
        /// for anything to happen.
        /// </summary>
        private void DoMouseEnterJobOfSelectedRestorationCommand(object obj)
        {
            FrameworkElement element = obj as FrameworkElement;
            if (element != null && element.DataContext != null)
            {
                SiCCAMJobOfArchivedRestorationInfoViewModel jobOfRestoration = element.DataContext as SiCCAMJobOfArchivedRestorationInfoViewModel;
                if (jobOfRestoration != null)
                {
                    // Points the owning restoration's preview at this job's preview identifier.
                    jobOfRestoration.ArchivedRestoration.JobPreviewGUID = jobOfRestoration.PreviewGUID;
                }
            }
        }

        private void DoMouseLeaveJobOfSelectedRestorationCommand(object obj)
        {
            FrameworkElement element = obj as FrameworkElement;
            if (element != null && element.DataContext != null)
            {
                SiCCAMJobOfArchivedRestorationInfoViewModel jobOfRestoration = element.DataContext as SiCCAMJobOfArchivedRestorationInfoViewModel;
                if (jobOfRestoration != null)
                {
                    // Clears the preview only when it still shows this job. If the enter command
                    // for job B runs before the leave command for job A, A's leave finds B's
                    // identifier and leaves it untouched.
                    if (jobOfRestoration.ArchivedRestoration.JobPreviewGUID == jobOfRestoration.PreviewGUID)
                    {
                        jobOfRestoration.ArchivedRestoration.JobPreviewGUID = null;
                    }
                }
            }
        }

        #region DeviceFilter

        /// <summary>
        /// The command parameter is the clicked check box. Its DataContext must be the device
        /// filter entry, a device group type paired with a bool collection.
        /// </summary>
        private void DoApplyDeviceFilterCommand(object obj)
        {
            SiCCheckBox checkBox = obj as SiCCheckBox;
            if (checkBox != null && checkBox.DataContext is KeyValuePair<SiEDeviceGroupType, ObservableCollection<bool>>)
            {
                var filterKeyValuePair = (KeyValuePair<SiEDeviceGroupType, ObservableCollection<bool>>)checkBox.DataContext;
                // Passes the group key and the box's new checked state to the model. The text and
                // the tri-state value are then recomputed from the model's updated dictionary.
                SiCStackArchiveRestorationModel.Instance.ApplyDeviceFilter(filterKeyValuePair.Key, checkBox.IsChecked.Value);

                UpdateDeviceFilterText();
                UpdateIsSelectedAllDevicesValue();
            }
        }

        private void DoSelectAllDevices(object obj)
        {
            // Toggles the whole set of device filters. When the value is true, false is sent and
            // every group is cleared. When it is false or null (mixed), true is sent and every
            // group is selected.
            SiCStackArchiveRestorationModel.Instance.SelectAllDeviceFilters(!(SelectAllDevicesFilterValue == true));

            UpdateIsSelectedAllDevicesValue();
            UpdateDeviceFilterText();
        }
        #endregion

        #region MaterialClassFilter

        /// <summary>
        /// Works like the device filter command, but the DataContext must pair a uint material
        /// class key with an object collection.
        /// </summary>
        private void DoFilterByMaterialClass(object obj)
        {
            SiCCheckBox checkBox = obj as SiCCheckBox;
            if (checkBox != null && checkBox.DataContext is KeyValuePair<uint, ObservableCollection<object>>)
            {
                var filterKeyValuePair = (KeyValuePair<uint, ObservableCollection<object>>)checkBox.DataContext;
                SiCStackArchiveRestorationModel.Instance.FilterByMaterialClass(filterKeyValuePair.Key, checkBox.IsChecked.Value);

                UpdateIsSelectedAllMaterialClassValue();
                UpdateMaterialClassFilterButtonText();
            }
        }

        private void DoSelectAllMaterialClasses(object obj)
        {
            // Uses the same toggle rule as the devices command. A mixed or false state selects all
            // material classes, and a true state clears them.
            SiCStackArchiveRestorationModel.Instance.SelectAllMaterialClassFilters(!(SelectAllMaterialClassFilterValue == true));
            UpdateIsSelectedAllMaterialClassValue();
            UpdateMaterialClassFilterButtonText();
        }
        #endregion

        #region ResetFilters

        private void DoResetAllFiltersCommand(object obj)
        {
            // Scrolls after the reset, so the first selected restoration is brought back into view
            // once the list is unfiltered.
            ResetAllFilters();
            scrollFirstSelectedRestorationIntoView();
        }

        private void ResetAllFilters()
        {
            // The model is reset first, because each of the following updates reads its state back
            // from the model's dictionaries.
            SiCStackArchiveRestorationModel.Instance.ResetAllFilters();
            UpdateIsSelectedAllMaterialClassValue();
            UpdateMaterialClassFilterButtonText();
            UpdateDeviceFilterText();
            UpdateIsSelectedAllDevicesValue();
            // Clears the date filter last, both in the model and in the date part.
            ResetDateFilter();
        }
        #endregion

        #region FilterControllingUpdates

        /// <summary>
        /// Element 0 of each device group's collection is treated as its selected flag. Example:
        /// with the flags true, true, false, the third group differs from the first, so the result
        /// is null. With true, true, true the result is true.
        /// </summary>
        private void UpdateIsSelectedAllDevicesValue()
        {
            var deviceGroups = SiCStackArchiveRestorationModel.Instance.DeviceFilters.Values.ToList();

            bool
                valueToCheck
                    = deviceGroups[0][0];

            // The loop bound is the dictionary's count. It matches the list built above from that
            // dictionary's values.
            for (int i = 1, ie = SiCStackArchiveRestorationModel.Instance.DeviceFilters.Count; i < ie; i++)
            {
                if (deviceGroups[i][0] != valueToCheck)
                {
                    SelectAllDevicesFilterValue = null;
                    return;
                }
            }
            SelectAllDevicesFilterValue = valueToCheck;
        }

        private void UpdateDeviceFilterText()
        {
            // Collects the keys of the device groups whose flag at index 0 is true.
            var activeFilters = SiCStackArchiveRestorationModel.Instance.DeviceFilters.Keys
            .Where(
                filterKey =>
                    SiCStackArchiveRestorationModel.Instance.DeviceFilters[filterKey][0] == true
            ).ToList();

            // Example with five groups: five active gives the default text, zero gives the
            // translated "IDS_None" string, and two gives "2 " followed by the translated devices
            // string. An empty dictionary takes the first branch, because 0 equals 0.
            if (activeFilters.Count == SiCStackArchiveRestorationModel.Instance.DeviceFilters.Count)
            {
                DeviceFilterButtonText = _deviceFilterDefaultText;
            }
            else if (activeFilters.Count == 0)
            {
                DeviceFilterButtonText = SiCLanguageManager.TranslateString("IDS_None");
            }
            else
            {
                DeviceFilterButtonText = String.Format("{0} {1}", activeFilters.Count.ToString(), SiCLanguageManager.TranslateString("IDS_Devices"));
            }
        }

        private void UpdateIsSelectedAllMaterialClassValue()
        {
            // The null-conditional chain returns null when the model or its dictionary is absent.
            List<ObservableCollection<object>> materialClasses 
                        = SiCStackArchiveRestorationModel.Instance?.MaterialClassFilters?.Values?.ToList();

            // A missing or empty dictionary sets the value to false rather than null. Otherwise
            // element 1 of each collection is read as a bool flag and compared as in the device
            // version.
            if(materialClasses != null && materialClasses.Count() > 0)
            {
                bool valueToCheck = (bool)materialClasses[0][1];
                for (int i = 1, ie = SiCStackArchiveRestorationModel.Instance.MaterialClassFilters.Count; i < ie; i++)
                {
                    if ((bool)materialClasses[i][1] != valueToCheck)
                    {
                        SelectAllMaterialClassFilterValue = null;
                        return;
                    }
                }
                SelectAllMaterialClassFilterValue = valueToCheck;
            } else
            {
                SelectAllMaterialClassFilterValue = false;
            }
        }

        private void UpdateMaterialClassFilterButtonText()
        {
            // Counts the material classes whose element 1 is true. When the model or its values
            // cannot be reached, -1 is used instead, so the comparison below short-circuits before
            // it reads Count.
            var activeFilters = SiCStackArchiveRestorationModel.Instance?.MaterialClassFilters?.Values == null ? -1 : SiCStackArchiveRestorationModel.Instance.MaterialClassFilters.Values.Where(
                (filter) => (bool)filter[1] == true
                ).Count();

            // Example with four classes: four active, or no dictionary at all, gives the default
            // text. One active gives "1 " and the translated label. Unlike the device text, zero
            // active still gives "0 " and the label, because there is no separate "none" text.
            if (activeFilters == -1 || activeFilters == SiCStackArchiveRestorationModel.Instance.MaterialClassFilters.Count)
            {
                MaterialClassFilterButtonText = _materialClassFilterButtonDefaultText;
            }
            else
            {
                MaterialClassFilterButtonText = String.Format("{0} {1}", activeFilters.ToString(), 
                    SiCLanguageManager.TranslateString("IDS_FilterMaterialClass"));
            }
        }
        #endregion

        #region DateFilter

        private void ResetDateFilter()
        {
            // Sends an empty range to the model to switch its date filter off, then clears the
            // date part's own state if the template supplied it.
            SiCStackArchiveRestorationModel.Instance.ApplyDateFilter(new List<DateTime>());
            if (_dateFilter != null)
            {
                _dateFilter.ResetDateFilter();
            }
        }
        #endregion

        #region API Methods

        /// <summary>
        /// Applies the selected Date Filter.
        /// </summary>
        /// <param name="dateRange">List of <see cref="DateTime"/> containing a valid range. List is empty to disable Filter</param>
        public void ApplyDateFilter(List<DateTime> dateRange = null)
        {
            // A null argument, including a call with no argument, changes nothing. Only a non-null
            // list reaches the model.
            if (dateRange != null)
            {
                SiCStackArchiveRestorationModel.Instance.ApplyDateFilter(dateRange);
            }
        }

        /// <summary>
        /// Event handled when SiCSearchFilterControl is cleared by pressing the clear button
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        public void OnSearchFilterClearButtonPressed(object source, RoutedEventArgs args)
        {
            // Clearing the search only brings the first selected restoration back into view. No
            // filter state is changed.
            scrollFirstSelectedRestorationIntoView();
        }

        public void OpenBlankHistoryWindow(SiCCAMBlankInfoViewModel blank)
        {
            // Gets the legend data for the blank from the stack block model singleton. Each call
            // opens a new popup.
            SiSStackLegendInfo legendInfo = SiCStackBlockModel.Instance.GetStackLegendInfo(blank);
            SiCStackLegendPopup popup = new SiCStackLegendPopup(legendInfo);
            popup.Show();
        }
        #endregion

        #endregion Commands

        #region OverriddenMethods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // These lookups run on every template application. The part fields always refer to the
            // current template's elements.
            _listBox = GetTemplateChild(TemplatePartListBox) as SiCListBox;

            _dateFilter = GetTemplateChild(TemplatePartDateFilter) as SiCFilterDateControl;
            if (_dateFilter != null)
            {
                // Handlers are attached here as soon as the parts exist. The Loaded handler later
                // re-attaches them without creating duplicates.
                _dateFilter.FilterDateRangeChanged += DateFilter_FilterDateRangeChanged;
            }

            _materialClassFilter = GetTemplateChild(TemplatePartMaterialClassFilter) as SiCFilterListControl;
            if(_materialClassFilter != null)
            {
                _materialClassFilter.FilterListItemsChanged += MaterialClassFilter_ItemsChanged;
            }
        }
        #endregion OverriddenMethods
    }
}
