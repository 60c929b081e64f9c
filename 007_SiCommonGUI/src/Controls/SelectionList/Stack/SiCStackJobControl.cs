/*
 * Connects the status, material class and date filter UI in the control template to the shared
 * SiCStackJobModel.Instance. It also keeps each filter button's text and tri-state "select all"
 * value in step with the model. Each command passes a checkbox change to the model first, then
 * recomputes the text and the select-all value from the model's filter dictionaries, so the
 * display always reflects the model rather than the clicked box. OnApplyTemplate finds the
 * template parts, gives the data grid to the model and subscribes to the filter controls' events.
 * Loaded re-attaches those subscriptions and Unloaded removes them and resets every filter. A
 * PreviewKeyDown hook on the main window sends Ctrl+A and Escape to the model while the mouse is
 * over that window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SiCAMManagedApiParameter;
using SiCAMManagedStructures;
using FenraNo.CustomControls;
using FenraNo.Commands;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    [TemplatePart(Name = "PART_ItemsDataGrid", Type = typeof(SiCDataGrid))]
    [TemplatePart(Name = "PART_DateFilter", Type = typeof(SiCFilterDateControl))]
    [TemplatePart(Name = "PART_MaterialClassFilter", Type = typeof(SiCFilterListControl))]
    public partial class SiCStackJobControl
    {
        /// <summary>
        /// These names must match both the TemplatePart attributes and the names in the control
        /// template, because GetTemplateChild returns null for a name it cannot find.
        /// </summary>
        private const string TemplatePartDataGrid = "PART_ItemsDataGrid";
        private const string TemplatePartDateFilter = "PART_DateFilter";
        private const string TemplatePartMaterialClassFilter = "PART_MaterialClassFilter";

        /// <summary>
        /// All three are assigned in OnApplyTemplate and stay null until the template is applied,
        /// which is why the handlers check the filter parts for null.
        /// </summary>
        private SiCDataGrid _dataGrid = null;
        private SiCFilterDateControl _dateFilter = null;
        private SiCFilterListControl _materialClassFilter = null;

        /// <summary>
        /// Static, so every instance shares them, and each new instance's constructor overwrites
        /// them with the translation current at that moment.
        /// </summary>
        private static string _statusFilterButtonDefaultText;
        private static string _materialClassFilterButtonDefaultText;

        #region DependencyProperties

        /// <summary>
        /// The setter is private, so the template can bind to this text for display while only this
        /// class writes it.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Enthält den Text des StatusFilterButtons")]
        public string StatusFilterButtonText
        {
            get { return (string)GetValue(StatusFilterButtonTextProperty); }
            private set { this.SetValue(StatusFilterButtonTextProperty, value); }
        }
        public static readonly DependencyProperty StatusFilterButtonTextProperty = DependencyProperty.Register(
            "StatusFilterButtonText",
            typeof(string),
            typeof(SiCStackJobControl),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Tri-state value: true when every status filter is on, false when every one is off, and
        /// null when they differ, as computed in UpdateIsSelectedAllStatusValue.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Steuert den Wert für die 'Select All'-Checkbox des StatusFilters")]
        public bool? SelectAllStatusFilterValue
        {
            get { return (bool?)GetValue(SelectAllStatusFilterValueProperty); }
            private set { this.SetValue(SelectAllStatusFilterValueProperty, value); }
        }
        public static readonly DependencyProperty SelectAllStatusFilterValueProperty = DependencyProperty.Register(
            "SelectAllStatusFilterValue",
            typeof(bool?),
            typeof(SiCStackJobControl),
            new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Follows the same true, false or null rule for the material class filters, except that an
        /// empty or missing dictionary yields false.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Steuert den Wert für das 'Select All' Checkbox in der MaterialClassFilter")]
        public bool? SelectAllMaterialClassFilterValue
        {
            get { return (bool?)GetValue(SelectAllMaterialClassFilterValueProperty); }
            private set { this.SetValue(SelectAllMaterialClassFilterValueProperty, value); }
        }
        public static readonly DependencyProperty SelectAllMaterialClassFilterValueProperty = DependencyProperty.Register(
            "SelectAllMaterialClassFilterValue",
            typeof(bool?),
            typeof(SiCStackJobControl),
            new FrameworkPropertyMetadata(true));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Enthält der Text des MaterialClassFilterButtons")]
        public string MaterialClassFilterButtonText
        {
            get { return (string)GetValue(MaterialClassFilterButtonTextProperty); }
            private set { this.SetValue(MaterialClassFilterButtonTextProperty, value); }
        }
        public static readonly DependencyProperty MaterialClassFilterButtonTextProperty = DependencyProperty.Register(
            "MaterialClassFilterButtonText",
            typeof(string),
            typeof(SiCStackJobControl),
            new FrameworkPropertyMetadata(null));

        #endregion

        #region Commands

        /// <summary>
        /// Each command is created on the first get and then cached, so template bindings receive
        /// the same instance every time.
        /// </summary>
        private SiCRelayCommand _applyStatusFilterCommand = null;
        private SiCRelayCommand _selectAllStatusCommand = null;
        private SiCRelayCommand _filterByMaterialClassCommand = null;
        private SiCRelayCommand _selectAllMaterialClassesCommand = null;
        private SiCRelayCommand _resetAllFiltersCommand = null;

        public SiCRelayCommand ApplyStatusFilterCommand
        {
            get
            {
                if (_applyStatusFilterCommand == null)
                {
                    _applyStatusFilterCommand = new SiCRelayCommand(DoApplyStatusFilterCommand);
                }
                return _applyStatusFilterCommand;
            }
        }

        public SiCRelayCommand SelectAllStatusCommand
        {
            get
            {
                if (_selectAllStatusCommand == null)
                {
                    _selectAllStatusCommand = new SiCRelayCommand(DoSelectAllStatus);
                }
                return _selectAllStatusCommand;
            }
        }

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

        public SiCStackJobControl()
        {
            // Keys are caught on the main window rather than on this control, so Ctrl+A and Escape
            // work wherever focus is. It is attached here and on each load, if a main window
            // exists at that time. Unloaded removes it.
            if (Application.Current?.MainWindow != null)
            {
                Application.Current.MainWindow.PreviewKeyDown += OnPreviewKeyDown;
            }

            this.Loaded += SiCStackJobControl_Loaded;
            this.Unloaded += SiCStackJobControl_Unloaded;

            // The default texts are looked up when the control is built, and
            // UpdateStatusFilterText and UpdateMaterialClassFilterButtonText restore them whenever
            // every filter is active.
            _statusFilterButtonDefaultText = SiCLanguageManager.TranslateString("IDS_AllStatus");
            StatusFilterButtonText = _statusFilterButtonDefaultText;
            _materialClassFilterButtonDefaultText = SiCLanguageManager.TranslateString("IDS_AllMaterials");
            MaterialClassFilterButtonText = _materialClassFilterButtonDefaultText;

            // The model's material class filters are filled here, before the template is applied
            // and before any material class update method reads them.
            SiCStackJobModel.Instance.FillMaterialClassFilters();
        }

        #region Commands

        /// <summary>
        /// The command parameter must be the checkbox itself, and its DataContext must be a status
        /// filter entry; any other parameter is ignored without an error. IsChecked.Value assumes
        /// the box is not in its indeterminate state.
        /// </summary>
        private void DoApplyStatusFilterCommand(object obj)
        {
            if (obj is SiCCheckBox checkbox)
            {
                if (checkbox.DataContext is KeyValuePair<SiEProductionState, ObservableCollection<bool>> filter)
                {
                    SiCStackJobModel.Instance.ApplyStatusFilter(filter.Key, checkbox.IsChecked.Value);
                    UpdateStatusFilterText();
                    UpdateIsSelectedAllStatusValue();
                }
            }

            #region Summary: DoApplyStatusFilterCommand
            /*
             * Summary:
             * 
             * As an argument the method obtains the feedback of a check box.
             * Then it checks if the DataContext property of the check box, that represents the sender, contains a variable that is a KeyValuePair of type - SiEProductionState(key) and ObservableCollection(value).
             * If the condition would be true, the extracted filter of the ProductionState and IsChecked properties of the previously described checkbox are passed to the filter function.
             * In the next step the text of the status filter control is updated, and the value of the check box that represents it is updated too.
             *
             */
            #endregion

        }

        /// <summary>
        /// Flips the current select-all state. When it is true, false is sent and every status is
        /// cleared. When it is false or null (mixed), true is sent and every status is selected.
        /// The text and checkbox are then recomputed from the model.
        /// </summary>
        private void DoSelectAllStatus(object obj)
        {
            SiCStackJobModel.Instance.SelectAllStatusFilters(!(SelectAllStatusFilterValue == true));
            UpdateIsSelectedAllStatusValue();
            UpdateStatusFilterText();
        }

        private void DoFilterByMaterialClass(object obj)
        {
            if (obj is SiCCheckBox checkbox)
            {
                // Material class entries are keyed by uint, and the selection flag is stored as an
                // object at index 1 of the value collection, as the update methods below read it.
                if (checkbox.DataContext is KeyValuePair<uint, ObservableCollection<object>> filter)
                {
                    SiCStackJobModel.Instance.FilterByMaterialClass(filter.Key, checkbox.IsChecked.Value);
                    UpdateIsSelectedAllMaterialClassValue();
                    UpdateMaterialClassFilterButtonText();
                }
            }
        }

        private void DoSelectAllMaterialClasses(object obj)
        {
            // Uses the same flip as DoSelectAllStatus: a mixed (null) state selects every material
            // class.
            SiCStackJobModel.Instance.SelectAllMaterialClassFilters(!(SelectAllMaterialClassFilterValue == true));
            UpdateMaterialClassFilterButtonText();
            UpdateIsSelectedAllMaterialClassValue();
        }

        private void DoResetAllFiltersCommand(object obj)
        {
            ResetAllFilters();
        }

        /// <summary>
        /// Runs from the reset command and from Unloaded, so the shared model's filters return to
        /// their defaults whenever the control is left.
        /// </summary>
        private void ResetAllFilters()
        {
            ResetDateFilter();

            SiCStackJobModel.Instance.SelectAllStatusFilters(true);
            UpdateStatusFilterText();
            UpdateIsSelectedAllStatusValue();

            SiCStackJobModel.Instance.SelectAllMaterialClassFilters(true);
            UpdateMaterialClassFilterButtonText();
            UpdateIsSelectedAllMaterialClassValue();

            #region Summary: ResetAllFilters

            /*
             * Summary:
             * 
             * This method is used to reset all set filters. First the date filter is reset.
             * Then the status filter is also reset and the status text and the value of the check box that represents the status filter are updated.
             * The same procedure is then followed with the material class filter. 
             * For the selection (True) of the class filter, the text and the value of the check box that represents the material class filter are updated.
             *  
             */
            #endregion
        }

        private void ResetDateFilter()
        {
            // An empty date list clears the model's date filter. The date control's own display is
            // reset only if that template part was found.
            SiCStackJobModel.Instance.ApplyDateFilter(new List<DateTime>());
            if (_dateFilter != null)
            {
                _dateFilter.ResetDateFilter();
            }
        }

        #endregion

        #region Internal Functions

        /// <summary>
        /// Assumes StatusFilters holds at least one entry, because index 0 is read without a check.
        /// The selection flag is element 0 of each value collection. Example: flags [true, true,
        /// false] reach the mismatch at i = 2 and produce null, while [false, false] produce false.
        /// </summary>
        private void UpdateIsSelectedAllStatusValue()
        {
            List<ObservableCollection<bool>> filterValues = SiCStackJobModel.Instance.StatusFilters.Values.ToList();
            bool selectValue = filterValues[0][0];

            for (int i = 1; i < SiCStackJobModel.Instance.StatusFilters.Count; i++)
            {
                if (filterValues[i][0] != selectValue)
                {
                    SelectAllStatusFilterValue = null;
                    return;
                }
            }

            SelectAllStatusFilterValue = selectValue;
        }

        private void UpdateStatusFilterText()
        {
            // Collects the statuses whose flag at index 0 is set, and the text is chosen by how
            // many there are.
            List<SiEProductionState> activeFilters = SiCStackJobModel.Instance.StatusFilters.Keys.Where(filterKey => SiCStackJobModel.Instance.StatusFilters[filterKey][0]).ToList();

            // Example with 5 statuses: 5 active gives the default text, 0 gives the IDS_None text,
            // 1 gives "1 " plus IDS_Status, and 3 gives "3 " plus IDS_States.
            if (activeFilters.Count == SiCStackJobModel.Instance.StatusFilters.Count)
            {
                StatusFilterButtonText = _statusFilterButtonDefaultText;
                return;
            }
            else if (activeFilters.Count == 0)
            {
                StatusFilterButtonText = SiCLanguageManager.TranslateString("IDS_None");
                return;
            }
            else if (activeFilters.Count == 1)
            {
                StatusFilterButtonText = $"{activeFilters.Count.ToString()} {SiCLanguageManager.TranslateString("IDS_Status")}";
                return;
            }
            else
            {
                StatusFilterButtonText = $"{activeFilters.Count.ToString()} {SiCLanguageManager.TranslateString("IDS_States")}";
                return;
            }
        }

        private void UpdateMaterialClassFilterButtonText()
        {
            // -1 marks that the model or its dictionary is missing. In that case the default text
            // is shown, and the || short-circuit prevents MaterialClassFilters.Count from being
            // read.
            int numActiveFilters = -1;
            if (SiCStackJobModel.Instance?.MaterialClassFilters?.Values != null)
            {
                numActiveFilters = SiCStackJobModel.Instance.MaterialClassFilters.Values.Where(filter => (bool)filter[1]).Count();
            }

            if ((numActiveFilters == -1) || (numActiveFilters == SiCStackJobModel.Instance.MaterialClassFilters.Count))
            {
                MaterialClassFilterButtonText = _materialClassFilterButtonDefaultText;
                return;
            }
            else
            {
                // Unlike the status text, zero active classes are shown as "0 " plus the
                // IDS_FilterMaterialClass text rather than a separate "none" text.
                MaterialClassFilterButtonText = $"{numActiveFilters.ToString()} {SiCLanguageManager.TranslateString("IDS_FilterMaterialClass")}";
                return;
            }
        }

        private void UpdateIsSelectedAllMaterialClassValue()
        {
            // Any missing link in the chain yields null, which the else branch turns into false
            // instead of throwing.
            List<ObservableCollection<object>> filterValues = SiCStackJobModel.Instance?.MaterialClassFilters?.Values?.ToList();

            if ((filterValues != null) && (filterValues.Count > 0))
            {
                bool selectValue = (bool)filterValues[0][1];

                // The loop bound is the model's count, which equals filterValues.Count because the
                // list was built from the same dictionary.
                for (int i = 1; i < SiCStackJobModel.Instance.MaterialClassFilters.Count; i++)
                {
                    if ((bool)filterValues[i][1] != selectValue)
                    {
                        SelectAllMaterialClassFilterValue = null;
                        return;
                    }
                }

                SelectAllMaterialClassFilterValue = selectValue;
            }
            else
            {
                SelectAllMaterialClassFilterValue = false;
            }
        }

        /// <summary>
        /// A null range is ignored and leaves the model's date filter unchanged, so clearing the
        /// filter requires an empty list, as ResetDateFilter passes.
        /// </summary>
        public void ApplyDateFilter(List<DateTime> dateRange = null)
        {
            if (dateRange != null)
            {
                SiCStackJobModel.Instance.ApplyDateFilter(dateRange);
            }
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Runs for key presses anywhere in the main window, but acts only while the mouse is over
        /// that window. Otherwise the window's event args go unhandled to this control's base
        /// OnPreviewKeyDown.
        /// </summary>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((Application.Current?.MainWindow == null) || (!Application.Current.MainWindow.IsMouseOver))
            {
                base.OnPreviewKeyDown(e);
                return;
            }

            // This tests only the Control bit, so Ctrl+Shift+A also matches. Escape is matched
            // below whatever the modifiers are.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (e.Key.Equals(Key.A))
                {
                    // Setting Handled before calling the model stops the key from reaching the
                    // focused element, so for example a text box does not also select its own
                    // text.
                    e.Handled = true;
                    SiCStackJobModel.Instance.OnCtrlAPressed();
                    return;
                }
            }

            if (e.Key.Equals(Key.Escape))
            {
                e.Handled = true;
                SiCStackJobModel.Instance.OnEscPressed();
                return;
            }

            base.OnPreviewKeyDown(e);
        }

        private void SiCStackJobControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Each hook is removed before it is added, so it stays attached exactly once even
            // though the constructor and OnApplyTemplate may already have added it and Loaded can
            // fire repeatedly.
            if (Application.Current?.MainWindow != null)
            {
                Application.Current.MainWindow.PreviewKeyDown -= OnPreviewKeyDown;
                Application.Current.MainWindow.PreviewKeyDown += OnPreviewKeyDown;
            }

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
        /// Every subscription is detached here, including the window hook; Loaded attaches them
        /// again.
        /// </summary>
        private void SiCStackJobControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (Application.Current?.MainWindow != null)
            {
                Application.Current.MainWindow.PreviewKeyDown -= OnPreviewKeyDown;
            }

            if (_dateFilter != null)
            {
                _dateFilter.FilterDateRangeChanged -= DateFilter_FilterDateRangeChanged;
            }

            if (_materialClassFilter != null)
            {
                _materialClassFilter.FilterListItemsChanged -= MaterialClassFilter_ItemsChanged;
            }

            // The model is shared through Instance, so without this reset the filters chosen here
            // would still be active the next time the control is shown.
            ResetAllFilters();
        }

        private void DateFilter_FilterDateRangeChanged(object sender, EventArgs e)
        {
            if (sender is SiCFilterDateControl dateFilter)
            {
                // ToList passes the model a separate list built from the date control's current
                // range.
                ApplyDateFilter(dateFilter.FilterDateRange.ToList());
            }
        }

        /// <summary>
        /// The change details in e are not used. The select-all value and the button text are
        /// recomputed from the model's dictionary instead.
        /// </summary>
        private void MaterialClassFilter_ItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (sender is SiCFilterListControl materialClassFilter)
            {
                UpdateIsSelectedAllMaterialClassValue();
                UpdateMaterialClassFilterButtonText();
            }
        }

        #endregion

        #region Overrides

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The data grid part is used without a null check, so the template must provide
            // PART_ItemsDataGrid.
            _dataGrid = this.GetTemplateChild(TemplatePartDataGrid) as SiCDataGrid;
            if (!SiCAMParameterWrapper.EnableExportButton())
            {
                // The export column is removed by its name whenever the parameter switches the
                // export button off.
                _dataGrid.RemoveColumn("ItemColumnButtonExport");
            }

            // The model keeps this reference to the grid, so the most recently templated instance
            // is the one it works with.
            SiCStackJobModel.Instance.DataGrid = _dataGrid;

            _dateFilter = this.GetTemplateChild(TemplatePartDateFilter) as SiCFilterDateControl;
            if (_dateFilter != null)
            {
                // OnApplyTemplate subscribes with a plain +=, and Loaded later removes and re-adds
                // the handler, which leaves a single subscription.
                _dateFilter.FilterDateRangeChanged += DateFilter_FilterDateRangeChanged;
            }

            _materialClassFilter = this.GetTemplateChild(TemplatePartMaterialClassFilter) as SiCFilterListControl;
            if (_materialClassFilter != null)
            {
                _materialClassFilter.FilterListItemsChanged += MaterialClassFilter_ItemsChanged;
            }
        }

        #endregion
    }
}
