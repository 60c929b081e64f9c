/*
 * Presents the CAM blank administration screen as a templated WPF control that works on the shared
 * SiCCAMBlankAdministrationModel.Instance and registers itself as that model's Control. Template
 * parts (data grid, date filter, material class filter) are fetched in OnApplyTemplate, Loaded
 * adds command bindings and event subscriptions, and Unloaded detaches the event subscriptions and
 * resets every filter. Each filter command first updates the model, then recomputes that filter's
 * tri-state "select all" value and its button caption from the model's filter dictionaries.
 * Storage server items arriving through AddRange go to the model, while export and scan requests
 * leave as messages sent through SiCSelectionListManager.
 */
using VelleVan.Consts;
using FenraNo.CustomControls;
using FenraNo.SelectionList;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    /// <summary>
    /// Named template parts looked up in OnApplyTemplate; every lookup uses "as" followed by a null
    /// check, so a template that lacks a part leaves the matching field null.
    /// </summary>
    [TemplatePart(Name = TemplatePartDateFilter, Type = typeof(SiCFilterDateControl))]
    [TemplatePart(Name = TemplatePartDataGrid, Type = typeof(SiCDataGrid))]
    [TemplatePart(Name = TemplatePartMaterialClassFilter, Type = typeof(SiCFilterListControl))]
    public class SiCCAMBlankAdministrationControl : Control, SiISelectionList, FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>, INotifyPropertyChanged
    {
        #region TEMPLATES
        private const string TemplatePartDateFilter = "PART_DateFilter";
        private const string TemplatePartDataGrid = "PART_BlankAdministrationDataGrid";
        private const string TemplatePartMaterialClassFilter = "PART_MaterialClassFilter";

        /// <summary>
        /// Template part references, null until OnApplyTemplate runs and null whenever the template
        /// does not supply the part; every use checks for null first.
        /// </summary>
        private SiCFilterDateControl _dateFilter;
        private SiCDataGrid _dataGrid;
        private SiCFilterListControl _materialClassFilter;
        #endregion

        #region DEPENDENCY PROPERTIES
        /// <summary>
        /// Static, so one value is shared by all instances, and each constructor call overwrites it
        /// with a fresh translation; the Update...FilterButtonText methods restore these captions
        /// when every option of a filter is active.
        /// </summary>
        private static string _materialClassFilterButtonDefaultText;
        private static string _machineTypeFilterButtonDefaultText;
        private static string _statusFilterButtonDefaultText;

        /// <summary>
        /// Tri-state value for the material class "select all" box: true or false when every entry
        /// agrees, null when entries differ. The default of true matches a start in which nothing
        /// is filtered out.
        /// </summary>
        public static readonly DependencyProperty SelectAllMaterialClassFilterValueProperty = DependencyProperty.Register(
            nameof(SelectAllMaterialClassFilterValue), typeof(bool?), typeof(SiCCAMBlankAdministrationControl), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Steuert den Wert für die 'Select All'-Checkbox des MaterialClassFilters
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Steuert den Wert für die 'Select All'-Checkbox des MaterialClassFilters")]
        public bool? SelectAllMaterialClassFilterValue
        {
            get => (bool?)GetValue(SelectAllMaterialClassFilterValueProperty);
            set => SetValue(SelectAllMaterialClassFilterValueProperty, value);
        }

        /// <summary>
        /// Starts as null and is replaced in the constructor by the translated "all" caption, after
        /// which UpdateMaterialClassFilterButtonText rewrites it on every filter change.
        /// </summary>
        public static readonly DependencyProperty MaterialClassFilterButtonTextProperty = DependencyProperty.Register(
            nameof(MaterialClassFilterButtonText), typeof(string), typeof(SiCCAMBlankAdministrationControl), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Text des MaterialClassFilterButtons
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Text des MaterialClassFilterButtons")]
        public string MaterialClassFilterButtonText
        {
            get => (string)GetValue(MaterialClassFilterButtonTextProperty);
            set => SetValue(MaterialClassFilterButtonTextProperty, value);
        }

        /// <summary>
        /// Same tri-state meaning as the material class value, derived by
        /// UpdateIsSelectedAllMachineTypeValue from element 0 of each machine type entry.
        /// </summary>
        public static readonly DependencyProperty SelectAllMachineTypeFilterValueProperty = DependencyProperty.Register(
            nameof(SelectAllMachineTypeFilterValue), typeof(bool?), typeof(SiCCAMBlankAdministrationControl), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Steuert den Wert für die 'Select All'-Checkbox des MachineTypeFilters.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Steuert den Wert für die 'Select All'-Checkbox des MachineTypeFilters.")]
        public bool? SelectAllMachineTypeFilterValue
        {
            get => (bool?)GetValue(SelectAllMachineTypeFilterValueProperty);
            set => SetValue(SelectAllMachineTypeFilterValueProperty, value);
        }

        public static readonly DependencyProperty MachineTypeFilterButtonTextProperty = DependencyProperty.Register(
            nameof(MachineTypeFilterButtonText), typeof(string), typeof(SiCCAMBlankAdministrationControl), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Text des MachineTypeFilterButtons
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Text des MachineTypeFilterButtons")]
        public string MachineTypeFilterButtonText
        {
            get => (string)GetValue(MachineTypeFilterButtonTextProperty);
            set => SetValue(MachineTypeFilterButtonTextProperty, value);
        }

        /// <summary>
        /// Same tri-state meaning, derived by UpdateIsSelectedAllStatusValue from element 0 of each
        /// status entry.
        /// </summary>
        public static readonly DependencyProperty SelectAllStatusFilterValueProperty = DependencyProperty.Register(
            nameof(SelectAllStatusFilterValue), typeof(bool?), typeof(SiCCAMBlankAdministrationControl), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Steuert den Wert für die 'Select All'-Checkbox des StatusFilters.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Steuert den Wert für die 'Select All'-Checkbox des StatusFilters.")]
        public bool? SelectAllStatusFilterValue
        {
            get => (bool?)GetValue(SelectAllStatusFilterValueProperty);
            set => SetValue(SelectAllStatusFilterValueProperty, value);
        }

        public static readonly DependencyProperty StatusFilterButtonTextProperty = DependencyProperty.Register(
            nameof(StatusFilterButtonText), typeof(string), typeof(SiCCAMBlankAdministrationControl), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Text des StatusFilterButtons
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Text des StatusFilterButtons")]
        public string StatusFilterButtonText
        {
            get => (string)GetValue(StatusFilterButtonTextProperty);
            set => SetValue(StatusFilterButtonTextProperty, value);
        }
        #endregion

        #region ROUTED UI COMMANDS

        /// <summary>
        /// Instance fields rather than static commands, so each control owns its own command
        /// objects, and the handlers take effect only through the CommandBindings that Loaded adds
        /// to this control.
        /// </summary>
        private readonly RoutedUICommand _actionButtonClickCommand = new RoutedUICommand(nameof(ActionButtonClickCommand), nameof(ActionButtonClickCommand), typeof(SiCCAMBlankAdministrationControl));
        /// <summary>
        /// Gibt das RoutedUICommand ActionButtonClickCommand zurück.
        /// </summary>
        public RoutedUICommand ActionButtonClickCommand
        {
            get { return _actionButtonClickCommand; }
        }

        private readonly RoutedUICommand _buttonEditClickCommand = new RoutedUICommand(nameof(ButtonEditClickCommand), nameof(ButtonEditClickCommand), typeof(SiCCAMBlankAdministrationControl));
        /// <summary>
        /// Gibt das RoutedUICommand ButtonEditClickCommand zurück.
        /// </summary>
        public RoutedUICommand ButtonEditClickCommand
        {
            get { return _buttonEditClickCommand; }
        }

        private readonly RoutedUICommand _buttonShowHistoryClickCommand = new RoutedUICommand(nameof(ButtonShowHistoryClickCommand), nameof(ButtonShowHistoryClickCommand), typeof(SiCCAMBlankAdministrationControl));
        /// <summary>
        /// Gibt das RoutedUICommand ButtonShowHistoryClickCommand zurück.
        /// </summary>
        public RoutedUICommand ButtonShowHistoryClickCommand
        {
            get { return _buttonShowHistoryClickCommand; }
        }

        private readonly RoutedUICommand _buttonExportClickCommand = new RoutedUICommand(nameof(ButtonExportClickCommand), nameof(ButtonExportClickCommand), typeof(SiCCAMBlankAdministrationControl));
        /// <summary>
        /// Gibt das RoutedUICommand ButtonExportClickCommand zurück.
        /// </summary>
        public RoutedUICommand ButtonExportClickCommand
        {
            get { return _buttonExportClickCommand; }
        }
        #endregion

        #region COMMANDS

        private FenraNo.Commands.SiCRelayCommand _filterByMachineTypeCommand;
        /// <summary>
        /// Gibt das SiCRelayCommand FilterByMachineTypeCommand zurück.
        /// </summary>
        public FenraNo.Commands.SiCRelayCommand FilterByMachineTypeCommand
        {
            get
            {
                // Created on first access and cached afterwards, so every binding that reads the
                // property receives the same command instance.
                _filterByMachineTypeCommand ??= new(DoFilterByMachineType, null);
                return _filterByMachineTypeCommand;
            }
        }

        private FenraNo.Commands.SiCRelayCommand _selectAllMachineTypesCommand;
        /// <summary>
        /// Gibt das SiCRelayCommand SelectAllMachineTypesCommand zurück.
        /// </summary>
        public FenraNo.Commands.SiCRelayCommand SelectAllMachineTypesCommand
        {
            get
            {
                _selectAllMachineTypesCommand ??= new(DoSelectAllMachineTypes, null);
                return _selectAllMachineTypesCommand;
            }
        }

        private FenraNo.Commands.SiCRelayCommand _filterByStatusCommand;
        /// <summary>
        /// Gibt das SiCRelayCommand FilterByStatusCommand zurück.
        /// </summary>
        public FenraNo.Commands.SiCRelayCommand FilterByStatusCommand
        {
            get
            {
                _filterByStatusCommand ??= new(DoFilterByStatus, null);
                return _filterByStatusCommand;
            }
        }

        private FenraNo.Commands.SiCRelayCommand _selectAllStatusCommand;
        /// <summary>
        /// Gibt das SiCRelayCommand SelectAllStatusCommand zurück.
        /// </summary>
        public FenraNo.Commands.SiCRelayCommand SelectAllStatusCommand
        {
            get
            {
                _selectAllStatusCommand ??= new(DoSelectAllStatus, null);
                return _selectAllStatusCommand;
            }
        }

        private FenraNo.Commands.SiCRelayCommand _filterByMaterialClassCommand;
        /// <summary>
        /// Gibt das SiCRelayCommand FilterByMaterialClassCommand zurück.
        /// </summary>
        public FenraNo.Commands.SiCRelayCommand FilterByMaterialClassCommand
        {
            get
            {
                _filterByMaterialClassCommand ??= new(DoFilterByMaterialClass, null);
                return _filterByMaterialClassCommand;
            }
        }

        private FenraNo.Commands.SiCRelayCommand _selectAllMaterialClassesCommand;
        /// <summary>
        /// Gibt das SiCRelayCommand SelectAllMaterialClassesCommand zurück.
        /// </summary>
        public FenraNo.Commands.SiCRelayCommand SelectAllMaterialClassesCommand
        {
            get
            {
                _selectAllMaterialClassesCommand ??= new(DoSelectAllMaterialClasses, null);
                return _selectAllMaterialClassesCommand;
            }
        }

        private FenraNo.Commands.SiCRelayCommand _resetAllFiltersCommand;
        /// <summary>
        /// Gibt das SiCRelayCommand ResetAllFiltersCommand zurück.
        /// </summary>
        public FenraNo.Commands.SiCRelayCommand ResetAllFiltersCommand
        {
            get
            {
                _resetAllFiltersCommand ??= new(DoResetAllFiltersCommand, null);
                return _resetAllFiltersCommand;
            }
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Registered without metadata, so the value is null until the constructor assigns the
        /// singleton; the setter is private, so outside code cannot replace the model.
        /// </summary>
        public static readonly DependencyProperty CAMBlankAdministrationModelProperty = DependencyProperty.Register("CAMBlankAdministrationModel", typeof(SiCCAMBlankAdministrationModel), typeof(SiCCAMBlankAdministrationControl));

        public SiCCAMBlankAdministrationModel CAMBlankAdministrationModel
        {
            get { return (SiCCAMBlankAdministrationModel)this.GetValue(CAMBlankAdministrationModelProperty); }
            private set { SetValue(CAMBlankAdministrationModelProperty, value); }
        }
        #endregion

        /// <summary>
        /// Points the default style key at this type, so WPF looks up the theme style and template
        /// keyed by this class; without it the base Control style would apply and no template parts
        /// would exist.
        /// </summary>
        static SiCCAMBlankAdministrationControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCCAMBlankAdministrationControl), new FrameworkPropertyMetadata(typeof(SiCCAMBlankAdministrationControl)));
        }

        public SiCCAMBlankAdministrationControl()
        {
            // Every instance binds to the same singleton model, so filter state lives in the model
            // and outlasts any single control.
            this.CAMBlankAdministrationModel = SiCCAMBlankAdministrationModel.Instance;

            Loaded += SiCCAMBlankAdministrationControl_Loaded;
            Unloaded += SiCCAMBlankAdministrationControl_Unloaded;

            // Subscribes as early as possible when a main window already exists; Loaded removes
            // and adds the handler again, so it stays attached only once.
            if (Application.Current?.MainWindow != null)
                Application.Current.MainWindow.PreviewKeyDown += OnPreviewKeyDown;

            // Gives the model a back reference to this control; the finalizer clears it only if it
            // still points here.
            if (SiCCAMBlankAdministrationModel.Instance != null)
                SiCCAMBlankAdministrationModel.Instance.Control = this;

            SiCCAMBlankAdministrationModel.Instance.ResetBlankProperties();

            // Each default caption is cached before it is assigned, so the later caption updates
            // can return to exactly this text.
            _materialClassFilterButtonDefaultText = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_AllMaterials");
            MaterialClassFilterButtonText = _materialClassFilterButtonDefaultText;

            _machineTypeFilterButtonDefaultText = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_AllDevices");
            MachineTypeFilterButtonText = _machineTypeFilterButtonDefaultText;

            _statusFilterButtonDefaultText = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_AllStatus");
            StatusFilterButtonText = _statusFilterButtonDefaultText;

            // The material class and machine type filter collections are filled on construction,
            // before any template part exists, so the filter lists have entries to show once the
            // template is applied.
            SiCCAMBlankAdministrationModel.Instance.FillMaterialClassFilters();
            SiCCAMBlankAdministrationModel.Instance.FillMachineTypeFilters();
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes this instance. The ReferenceEquals check
        /// keeps a newer control that has since registered itself with the model from being
        /// detached.
        /// </summary>
        ~SiCCAMBlankAdministrationControl()
        {
            if (SiCCAMBlankAdministrationModel.Instance != null && ReferenceEquals(SiCCAMBlankAdministrationModel.Instance.Control, this))
                SiCCAMBlankAdministrationModel.Instance.Control = null;
        }

        /// <summary>
        /// Attached to the main window's PreviewKeyDown, so it sees keys for the whole window, but
        /// it acts only while the mouse is over that window. Ctrl+A and Escape are marked handled,
        /// which ends their routing, and go to the model; every other key falls through to the
        /// control's base handler with the window's event arguments.
        /// </summary>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Application.Current?.MainWindow == null || !Application.Current.MainWindow.IsMouseOver)
            {
                base.OnPreviewKeyDown(e);
                return;
            }

            // Tests only the Control bit, so extra modifiers still match: with Ctrl+Shift held,
            // Modifiers is Control|Shift, and masking with Control leaves Control, so Ctrl+Shift+A
            // is treated like Ctrl+A.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (e.Key.Equals(Key.A))
                {
                    e.Handled = true;
                    SiCCAMBlankAdministrationModel.Instance.OnCtrlAPressed();
                    return;
                }
            }

            // Escape is checked without any modifier test, so Ctrl+Escape or Shift+Escape also
            // reaches the model.
            if (e.Key.Equals(Key.Escape))
            {
                e.Handled = true;
                SiCCAMBlankAdministrationModel.Instance.OnEscPressed();
                return;
            }

            base.OnPreviewKeyDown(e);
        }

        private void SiCCAMBlankAdministrationControl_Unloaded(object sender, RoutedEventArgs e)
        {
            CommandBindings.Remove(new CommandBinding(ActionButtonClickCommand, DoActionButtonClickCommand));
            CommandBindings.Remove(new CommandBinding(ButtonEditClickCommand, DoButtonEditClickCommand, CanDoButtonEditClickCommand));
            CommandBindings.Remove(new CommandBinding(ButtonShowHistoryClickCommand, DoButtonShowHistoryClickCommand));
            CommandBindings.Remove(new CommandBinding(ButtonExportClickCommand, DoButtonExportClickCommand));


            // Detaching from the template parts and the main window stops them from keeping a
            // reference to this control after it leaves the visual tree.
            if (this._dateFilter != null)
                this._dateFilter.FilterDateRangeChanged -= DateFilter_FilterDateRangeChanged;

            if (this._materialClassFilter != null)
                this._materialClassFilter.FilterListItemsChanged -= MaterialClassFilter_ItemsChanged;


            if (Application.Current?.MainWindow != null)
                Application.Current.MainWindow.PreviewKeyDown -= OnPreviewKeyDown;

            // The model is a singleton, so without this reset the filters chosen here would still
            // apply the next time any control shows the model's data.
            ResetAllFilters();
        }

        /// <summary>
        /// Loaded can fire more than once when the control is removed and added again. Removing
        /// each handler before adding it leaves exactly one subscription, including for the
        /// template parts that OnApplyTemplate already subscribed.
        /// </summary>
        private void SiCCAMBlankAdministrationControl_Loaded(object sender, RoutedEventArgs e)
        {
            CommandBindings.Add(new CommandBinding(ActionButtonClickCommand, DoActionButtonClickCommand));
            // The edit binding is the only one with a CanExecute handler, so edit buttons are
            // disabled for blanks that CanDoButtonEditClickCommand rejects.
            CommandBindings.Add(new CommandBinding(ButtonEditClickCommand, DoButtonEditClickCommand, CanDoButtonEditClickCommand));
            CommandBindings.Add(new CommandBinding(ButtonShowHistoryClickCommand, DoButtonShowHistoryClickCommand));
            CommandBindings.Add(new CommandBinding(ButtonExportClickCommand, DoButtonExportClickCommand));

            if (this._dateFilter != null)
            {
                this._dateFilter.FilterDateRangeChanged -= DateFilter_FilterDateRangeChanged;
                this._dateFilter.FilterDateRangeChanged += DateFilter_FilterDateRangeChanged;
            }

            if (this._materialClassFilter != null)
            {
                this._materialClassFilter.FilterListItemsChanged -= MaterialClassFilter_ItemsChanged;
                this._materialClassFilter.FilterListItemsChanged += MaterialClassFilter_ItemsChanged;
            }

            if (Application.Current?.MainWindow != null)
            {
                Application.Current.MainWindow.PreviewKeyDown -= OnPreviewKeyDown;
                Application.Current.MainWindow.PreviewKeyDown += OnPreviewKeyDown;
            }
        }

        /// <summary>
        /// The date control's range is copied into a new list before it is handed on, so the model
        /// receives its own List instance instead of the control's collection.
        /// </summary>
        private void DateFilter_FilterDateRangeChanged(object sender, EventArgs e)
        {
            if (sender is SiCFilterDateControl dateFilter)
            {
                ApplyDateFilter(dateFilter.FilterDateRange.ToList());
            }
        }

        /// <summary>
        /// The collection change details are ignored; any change to the material class list
        /// recomputes the tri-state value and caption from the model's current filters.
        /// </summary>
        private void MaterialClassFilter_ItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (sender is SiCFilterListControl filter)
            {
                UpdateIsSelectedAllMaterialClassValue();
                UpdateMaterialClassFilterButtonText();
            }
        }

        /// <summary>
        /// Editing is allowed only when the command parameter is a blank view model whose blank has
        /// not been machined; any other parameter, including null, disables the command.
        /// </summary>
        private void CanDoButtonEditClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            var canExecute = false;

            if (e.Parameter is SiCCAMBlankInfoViewModel blankInfoViewModel)
                canExecute = !blankInfoViewModel.HasBeenMachined;

            e.CanExecute = canExecute;
        }

        /// <summary>
        /// The parameter is converted to a string and matched against SiEBlankAction member names,
        /// so it may be either the enum value or its name as text; a null parameter cannot be
        /// converted and must not be passed. Values other than the two cases do nothing.
        /// </summary>
        private void DoActionButtonClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            switch (e.Parameter.ToString())
            {
                case nameof(SiEBlankAction.NewRow):
                    // Passes null instead of a view model, so the settings popup opens with no
                    // existing blank attached.
                    OpenBlankSettingsWindow(null);
                    return;

                case nameof(SiEBlankAction.ScanBlock):
                    // The scan request is not handled here; it travels as a selection list message
                    // whose key names CAMBlankAdministration with the HardwareManager kind, with
                    // the scan flag set.
                    var info = new SiSCAMBlankInfo { m_eBlankAction = SiEBlankAction.ScanBlock, m_bStartScanQRCode = true };
                    var data = new SiSMessageWFASelectionListData()
                    {
                        m_BlankInfo = info,
                        selectionClickType = SiESelectionClickType.SelectionButtonClick,
                        selectionListKey = new SiCSelectionListKey(SiESelectionTarget.CAMBlankAdministration, SiESelectionTargetKind.HardwareManager)
                    };

                    SiCSelectionListManager.Instance.Send(data);
                    return;
            }
        }

        private void DoButtonEditClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter is SiCCAMBlankInfoViewModel viewModel)
                OpenBlankSettingsWindow(viewModel);
        }

        private void DoButtonShowHistoryClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter is SiCCAMBlankInfoViewModel viewModel)
                OpenBlankHistoryWindow(viewModel);
        }

        private void DoButtonExportClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter is SiCCAMBlankInfoViewModel viewModel)
            {
                // The model turns the blank's GUID into a storage server item tagged with the
                // Export action, and that single item is sent to the job package manager.
                var item = CAMBlankAdministrationModel.GetStorageServerItem(viewModel.BlankGUID, SiEItemAction.Export);
                SendStorageServerMessage(new List<SiSStorageServerItemInfo> { item });
            }
        }

        private void DoFilterByMachineType(object sender)
        {
            // Acts only when the clicked checkbox's DataContext is one machine type entry of the
            // model's filter dictionary. IsChecked must hold a value, since .Value is read; an
            // indeterminate checkbox would throw.
            if (sender is SiCCheckBox checkBox && checkBox.DataContext is KeyValuePair<SiCAMManagedStructures.SiEDeviceGroupType, ObservableCollection<bool>> item)
            {
                CAMBlankAdministrationModel.FilterByMachineType(item.Key, checkBox.IsChecked.Value);

                // The model is updated first, because both follow-up methods read its filter
                // dictionary to rebuild the tri-state value and caption.
                UpdateIsSelectedAllMachineTypeValue();
                UpdateMachineTypeFilterButtonText();
            }
        }

        private void DoSelectAllMachineTypes(object sender)
        {
            // Passes true when the current state is false or mixed (null) and false when it is
            // true, so clicking "select all" in a mixed state selects every machine type, while
            // clicking it when all are selected turns them off.
            CAMBlankAdministrationModel.ResetMachineTypeFilter(SelectAllMachineTypeFilterValue != true);

            UpdateIsSelectedAllMachineTypeValue();
            UpdateMachineTypeFilterButtonText();
        }

        private void DoFilterByStatus(object sender)
        {
            // Same pattern as the machine type filter, with a production state as the dictionary
            // key and the checkbox's non-null IsChecked as the new value.
            if (sender is SiCCheckBox checkBox && checkBox.DataContext is KeyValuePair<SiCAMManagedStructures.SiEProductionState, ObservableCollection<bool>> item)
            {
                CAMBlankAdministrationModel.ApplyStatusFilter(item.Key, checkBox.IsChecked.Value);

                UpdateIsSelectedAllStatusValue();
                UpdateStatusFilterButtonText();
            }
        }

        private void DoSelectAllStatus(object sender)
        {
            // Same toggle rule: a current value of true passes false, while false or null passes
            // true.
            CAMBlankAdministrationModel.ResetStatusFilter(SelectAllStatusFilterValue != true);

            UpdateIsSelectedAllStatusValue();
            UpdateStatusFilterButtonText();
        }

        private void DoFilterByMaterialClass(object obj)
        {
            // Material class entries are keyed by a uint, and their values are object collections
            // rather than bool ones, unlike the other two filters.
            if (obj is SiCCheckBox checkBox && checkBox.DataContext is KeyValuePair<uint, ObservableCollection<object>> item)
            {
                CAMBlankAdministrationModel.FilterByMaterialClass(item.Key, checkBox.IsChecked.Value);

                UpdateIsSelectedAllMaterialClassValue();
                UpdateMaterialClassFilterButtonText();
            }
        }

        private void DoSelectAllMaterialClasses(object obj)
        {
            // Same toggle rule as the other "select all" commands, applied to the material class
            // filters.
            CAMBlankAdministrationModel.SelectAllMaterialClassFilters(SelectAllMaterialClassFilterValue != true);

            UpdateIsSelectedAllMaterialClassValue();
            UpdateMaterialClassFilterButtonText();
        }

        private void DoResetAllFiltersCommand(object obj)
        {
            ResetAllFilters();
        }

        /// <summary>
        /// Resets the model's filters first, then rebuilds all three tri-state values and captions
        /// from the reset state, and finally clears the date filter in both the model and the date
        /// control.
        /// </summary>
        private void ResetAllFilters()
        {
            CAMBlankAdministrationModel.ResetAllFilters();

            UpdateIsSelectedAllMaterialClassValue();
            UpdateMaterialClassFilterButtonText();
            UpdateIsSelectedAllMachineTypeValue();
            UpdateMachineTypeFilterButtonText();
            UpdateIsSelectedAllStatusValue();
            UpdateStatusFilterButtonText();

            ResetDateFilter();
        }

        /// <summary>
        /// Compares element 0 of every status entry with that of the first entry: [true, true,
        /// false] yields null and [false, false] yields false. At least one status entry must
        /// exist, because filters[0] is read without a check.
        /// </summary>
        private void UpdateIsSelectedAllStatusValue()
        {
            var filters = CAMBlankAdministrationModel.StatusFilters.Values.ToList();
            var filterValue = filters[0][0];

            var count = CAMBlankAdministrationModel.StatusFilters.Count;
            for (var i = 1; i < count; i++)
            {
                if (filters[i][0] != filterValue)
                {
                    SelectAllStatusFilterValue = null;
                    return;
                }
            }

            SelectAllStatusFilterValue = filterValue;
        }

        private void UpdateIsSelectedAllMachineTypeValue()
        {
            // Same rule as the status version, using element 0 of each machine type entry; an
            // empty dictionary would fail at filters[0].
            var filters = CAMBlankAdministrationModel.MachineTypeFilters.Values.ToList();
            var filterValue = filters[0][0];

            var count = CAMBlankAdministrationModel.MachineTypeFilters.Count;
            for (var i = 1; i < count; i++)
            {
                if (filters[i][0] != filterValue)
                {
                    SelectAllMachineTypeFilterValue = null;
                    return;
                }
            }

            SelectAllMachineTypeFilterValue = filterValue;
        }

        /// <summary>
        /// Unlike the status and machine type versions, this one tolerates a missing or empty
        /// dictionary and then reports false. Element 1 of each entry is cast to bool, so it must
        /// hold a boolean.
        /// </summary>
        private void UpdateIsSelectedAllMaterialClassValue()
        {
            var filters = SiCCAMBlankAdministrationModel.Instance?.MaterialClassFilters?.Values?.ToList();
            if (filters != null && filters.Count > 0)
            {
                var filterVisibility = (bool)filters[0][1];

                var count = SiCCAMBlankAdministrationModel.Instance.MaterialClassFilters.Count;
                for (var i = 1; i < count; i++)
                {
                    if ((bool)filters[i][1] != filterVisibility)
                    {
                        SelectAllMaterialClassFilterValue = null;
                        return;
                    }
                }

                SelectAllMaterialClassFilterValue = filterVisibility;
            }
            else
                SelectAllMaterialClassFilterValue = false;
        }

        private void UpdateMaterialClassFilterButtonText()
        {
            // A count of -1 marks a missing filter dictionary and selects the default caption. An
            // empty dictionary gives a count of 0, which equals its Count of 0 and so also shows
            // the default caption rather than "none".
            var visibilityCount = -1;
            if (SiCCAMBlankAdministrationModel.Instance?.MaterialClassFilters?.Values != null)
                visibilityCount = SiCCAMBlankAdministrationModel.Instance.MaterialClassFilters.Values.Where(filter => (bool)filter[1]).Count();

            // Worked example with 5 material classes: all 5 visible gives the default caption,
            // none visible gives the "none" text, and 2 visible gives "2 " followed by the
            // translated material class word.
            if (visibilityCount == -1 || visibilityCount == SiCCAMBlankAdministrationModel.Instance.MaterialClassFilters.Count)
                MaterialClassFilterButtonText = _materialClassFilterButtonDefaultText;
            else if (visibilityCount == 0)
                MaterialClassFilterButtonText = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_None");
            else
                MaterialClassFilterButtonText = $"{visibilityCount} {FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_FilterMaterialClass")}";
        }

        private void UpdateMachineTypeFilterButtonText()
        {
            // An entry counts as active when element 0 of its collection is true; with 4 machine
            // types and 3 active, the caption becomes "3 " followed by the translated devices
            // word.
            var activeOptions = CAMBlankAdministrationModel.MachineTypeFilters.Keys.Where(filterKey => CAMBlankAdministrationModel.MachineTypeFilters[filterKey][0]).ToList();

            if (activeOptions.Count == CAMBlankAdministrationModel.MachineTypeFilters.Count)
                MachineTypeFilterButtonText = _machineTypeFilterButtonDefaultText;
            else if (activeOptions.Count == 0)
                MachineTypeFilterButtonText = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_None");
            else
                MachineTypeFilterButtonText = $"{activeOptions.Count} {FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Devices")}";
        }

        private void UpdateStatusFilterButtonText()
        {
            // Same counting as the machine type caption, except that exactly one active status
            // uses the singular word and two or more use the plural.
            var activeOptions = CAMBlankAdministrationModel.StatusFilters.Keys.Where(filterKey => CAMBlankAdministrationModel.StatusFilters[filterKey][0]).ToList();

            if (activeOptions.Count == CAMBlankAdministrationModel.StatusFilters.Count)
                StatusFilterButtonText = _statusFilterButtonDefaultText;
            else if (activeOptions.Count == 0)
                StatusFilterButtonText = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_None");
            else if (activeOptions.Count == 1)
                StatusFilterButtonText = $"{activeOptions.Count} {FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Status")}";
            else
                StatusFilterButtonText = $"{activeOptions.Count} {FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_States")}";
        }

        private void ResetDateFilter()
        {
            // An empty list is passed to the model to clear its date range directly, because the
            // public ApplyDateFilter would ignore a null argument.
            SiCCAMBlankAdministrationModel.Instance.ApplyDateFilter(new List<DateTime>());
            if (_dateFilter != null)
                _dateFilter.ResetDateFilter();
        }

        /// <summary>
        /// A null range, which is also the default, is ignored, so calling this with no argument
        /// leaves the model unchanged; an empty list is passed through as-is.
        /// </summary>
        public void ApplyDateFilter(List<DateTime> dateRange = null)
        {
            if (dateRange is not null)
                SiCCAMBlankAdministrationModel.Instance.ApplyDateFilter(dateRange);
        }

        private void SendStorageServerMessage(List<SiSStorageServerItemInfo> list)
        {
            // Addressed to the job package manager's selection list, not to this control's own
            // key, so the export is handled by that receiver.
            var data = new SiSMessageWFASelectionListData
            {
                selectionClickType = SiESelectionClickType.SelectionButtonClick,
                selectionListKey = new SiCSelectionListKey(SiESelectionTarget.JobPackageManager),
                m_ServerItemInfoList = list
            };

            SiCSelectionListManager.Instance.Send(data);
        }

        #region VelleVan.Consts.SiISelectionList

        /// <summary>
        /// Identifies this control as the CAMBlankAdministration list with the undefined kind,
        /// which differs from the HardwareManager kind used for the scan request.
        /// </summary>
        private SiCSelectionListKey _guiElementKey = new SiCSelectionListKey(SiESelectionTarget.CAMBlankAdministration, SiESelectionTargetKind.UndefinedKind);
        public SiCSelectionListKey GuiElementKey
        {
            get { return _guiElementKey; }
            set { _guiElementKey = value; }
        }

        public void AddItem(SiSListItemInfoBase info)
        {
        }

        /// <summary>
        /// The only member of this interface region that forwards data. The list must be non-null
        /// and contain only SiSStorageServerItemInfo, because Cast converts lazily and Count()
        /// enumerates the whole list. An empty list returns without involving the model.
        /// </summary>
        public void AddRange(IList list)
        {
            var itemInfos = list.Cast<SiSStorageServerItemInfo>();
            if (itemInfos is null || itemInfos.Count() == 0)
                return;

            SiCCAMBlankAdministrationModel.Instance.ProcessStorageServerMessage(itemInfos.ToList());
        }

        public bool UpdateItem(SiSListItemInfoBase info)
        {
            return true;
        }

        public bool RemoveItem(SiSListItemInfoBase info)
        {
            return true;
        }

        public void ClearItems()
        {
        }

        /// <summary>
        /// The selection list type starts as Fix; the setter simply stores whatever is assigned.
        /// </summary>
        private SiESelectionListType _selectionListType = SiESelectionListType.Fix;
        public SiESelectionListType SelectionListType
        {
            get { return _selectionListType; }
            set { _selectionListType = value; }
        }

        private bool _isVisible = false;
        public bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; }
        }

        public bool ShowOnCrystalLayer()
        {
            return true;
        }

        public Type ContainerType => null;

        public object GetSelectedItem()
        {
            return null;
        }

        #endregion


        public void OpenBlankSettingsWindow(SiCCAMBlankInfoViewModel editBlankViewModel)
        {
            // Show opens the popup non-modally and returns at once; a null view model comes from
            // the NewRow action.
            var settingsPopup = new SiCCAMBlankSettingsPopup(editBlankViewModel, SiEBlankSettingsConfiguration.eBSC_BlankAdministration);
            settingsPopup.Show();
        }

        public void OpenBlankHistoryWindow(SiCCAMBlankInfoViewModel blank)
        {
            // History data come from the stack block singleton rather than from this control's
            // model, and the popup is also shown non-modally.
            var stackLegendInfo = SiCStackBlockModel.Instance.GetStackLegendInfo(blank);
            var popup = new SiCStackLegendPopup(stackLegendInfo);
            popup.Show();
        }

        public void ScrollIntoView(SiCCAMBlankInfoViewModel blank)
        {
            // Scrolls only when the grid part exists, has items and contains the blank, so an
            // unknown blank or a missing grid is silently ignored.
            if (_dataGrid?.Items != null && _dataGrid.Items.Count > 0 && _dataGrid.Items.Contains(blank))
                _dataGrid.ScrollIntoView(blank);
        }

        /// <summary>
        /// Subscribes directly without removing first; Loaded later removes and adds the same
        /// handlers again, so each template part ends up with one subscription.
        /// </summary>
        public override void OnApplyTemplate()
        {

            base.OnApplyTemplate();
            this._dataGrid = this.GetTemplateChild(TemplatePartDataGrid) as SiCDataGrid;

            this._dateFilter = this.GetTemplateChild(TemplatePartDateFilter) as SiCFilterDateControl;
            if (this._dateFilter != null)
                this._dateFilter.FilterDateRangeChanged += DateFilter_FilterDateRangeChanged;

            this._materialClassFilter = this.GetTemplateChild(TemplatePartMaterialClassFilter) as SiCFilterListControl;
            if (this._materialClassFilter != null)
                this._materialClassFilter.FilterListItemsChanged += MaterialClassFilter_ItemsChanged;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only this method raises PropertyChanged; the dependency properties notify their bindings
        /// through WPF's own property system and do not pass through here.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }
        #endregion

        #region SelectionList.SiISelectionList
        /// <summary>
        /// The explicit interface member is write-only and forwards to UIElement.IsEnabled, so
        /// enabling through the interface affects the whole control and its template.
        /// </summary>
        bool FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>.IsEnabled { set => this.IsEnabled = value; }
        #endregion
    }
}
