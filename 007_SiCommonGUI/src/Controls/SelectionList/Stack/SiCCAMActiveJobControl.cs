/*
 * A WPF templated control that shows the CAM jobs held by the shared SiCCAMActiveJobModel
 * singleton and lets the user filter them by production status, material class and date. Checkbox
 * commands and the filter parts in the template pass each filter change to the model. After every
 * change the control recomputes its own tri-state 'select all' values and button captions from the
 * model's StatusFilters and MaterialClassFilters dictionaries. Ctrl+A and Escape are caught on the
 * main window and forwarded to the model. Handlers on the main window and the template parts are
 * attached in OnApplyTemplate and Loaded, and removed in Unloaded, which also clears the selection
 * and resets every filter.
 */
using SiCAMManagedStructures;
using VelleVan.Consts;
using FenraNo;
using FenraNo.Commands;
using FenraNo.CustomControls;
using FenraNo.Manager;
using FenraNo.SelectionList;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    /// <summary>
    /// The template is expected to supply these three named parts. OnApplyTemplate looks each one
    /// up by name. A missing part, or one of another type, leaves its field null, and the code that
    /// uses that field then skips its work.
    /// </summary>
    [TemplatePart(Name = TemplatePartListBox, Type = typeof(SiCListBox))]
    [TemplatePart(Name = TemplatePartDateFilter, Type = typeof(SiCFilterDateControl))]
    [TemplatePart(Name = TemplatePartMaterialClassFilter, Type = typeof(SiCFilterListControl))]
    public class SiCCAMActiveJobControl : Control, SiISelectionList, SiISelectionList<SiSListItemInfoBase, SiESelectionListType>
    {
        private const string TemplatePartListBox = "PART_ActiveJobListBox";
        private const string TemplatePartDateFilter = "PART_DateFilter";
        private const string TemplatePartMaterialClassFilter = "PART_MaterialClassFilter";

        private SiCListBox _listBox;
        private SiCFilterDateControl _dateFilter;
        private SiCFilterListControl _materialClassFilter;
        /// <summary>
        /// These fields are static, so every instance shares them. Each constructor call overwrites
        /// them with the translated default captions, and the update methods restore these captions
        /// whenever all entries are checked.
        /// </summary>
        private static string _statusFilterDefaultText;
        private static string _materialClassFilterButtonDefaultText;

        #region Public properties, Delegates
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Enthält den Text des StatusFilterButtons")]
        public string StatusFilterButtonText
        {
            get => (string)GetValue(StatusFilterButtonTextProperty);
            private set => SetValue(StatusFilterButtonTextProperty, value);
        }
        /// <summary>
        /// The setter is private, so only the filter update methods change this caption; the
        /// template can only bind to it.
        /// </summary>
        public static readonly DependencyProperty StatusFilterButtonTextProperty = DependencyProperty.Register("StatusFilterButtonText", typeof(string), typeof(SiCCAMActiveJobControl), new FrameworkPropertyMetadata());


        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Steuert den Wert für das 'Select All' Checkbox in der StatusFilter")]
        public bool? SelectAllStatusFilterValue
        {
            get => (bool?)GetValue(SelectAllStatusFilterValueProperty);
            private set => SetValue(SelectAllStatusFilterValueProperty, value);
        }
        /// <summary>
        /// Tri-state value for the status 'select all' checkbox: true when every status is checked,
        /// false when none is, and null when the flags are mixed. It starts as true.
        /// </summary>
        public static readonly DependencyProperty SelectAllStatusFilterValueProperty = DependencyProperty.Register("SelectAllStatusFilterValue", typeof(bool?), typeof(SiCCAMActiveJobControl), new FrameworkPropertyMetadata(true));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Enthält der Text des MaterialClassFilterButtons")]
        public string MaterialClassFilterButtonText
        {
            get => (string)GetValue(MaterialClassFilterButtonTextProperty);
            private set => SetValue(MaterialClassFilterButtonTextProperty, value);
        }
        public static readonly DependencyProperty MaterialClassFilterButtonTextProperty = DependencyProperty.Register("MaterialClassFilterButtonText", typeof(string), typeof(SiCCAMActiveJobControl), new FrameworkPropertyMetadata());

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Steuert den Wert für das 'Select All' Checkbox in der MaterialClassFilter")]
        public bool? SelectAllMaterialClassFilterValue
        {
            get => (bool?)GetValue(SelectAllMaterialClassFilterValueProperty);
            private set => SetValue(SelectAllMaterialClassFilterValueProperty, value);
        }
        /// <summary>
        /// Same tri-state meaning for material classes. UpdateIsSelectedAllMaterialClassValue sets
        /// it to false when the model has no material class entries.
        /// </summary>
        public static readonly DependencyProperty SelectAllMaterialClassFilterValueProperty = DependencyProperty.Register("SelectAllMaterialClassFilterValue", typeof(bool?), typeof(SiCCAMActiveJobControl), new FrameworkPropertyMetadata(true));

        #region Commands

        /// <summary>
        /// Each command is created on first access and then reused, so every binding that reads the
        /// property gets the same instance.
        /// </summary>
        private SiCRelayCommand _applyStatusFilterCommand;
        public SiCRelayCommand ApplyStatusFilterCommand
        {
            get
            {
                if (_applyStatusFilterCommand == null)
                {
                    _applyStatusFilterCommand = new SiCRelayCommand(a => DoApplyStatusFilterCommand(a));
                }
                return _applyStatusFilterCommand;
            }
        }

        private SiCRelayCommand _selectAllStatusCommand;
        public SiCRelayCommand SelectAllStatusCommand
        {
            get
            {
                if (_selectAllStatusCommand == null)
                {
                    _selectAllStatusCommand = new SiCRelayCommand(a => DoSelectAllStatus(a));
                }
                return _selectAllStatusCommand;
            }
        }

        private SiCRelayCommand _filterByMaterialClassCommand;
        public SiCRelayCommand FilterByMaterialClassCommand
        {
            get
            {
                if (_filterByMaterialClassCommand == null)
                {
                    _filterByMaterialClassCommand = new SiCRelayCommand(a => DoFilterByMaterialClass(a));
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
                    _selectAllMaterialClassesCommand = new SiCRelayCommand(a => DoSelectAllMaterialClasses(a));
                }
                return _selectAllMaterialClassesCommand;
            }
        }

        private SiCRelayCommand _resetAllFiltersCommand;
        public SiCRelayCommand ResetAllFiltersCommand
        {
            get
            {
                if (_resetAllFiltersCommand == null)
                {
                    _resetAllFiltersCommand = new SiCRelayCommand(a => DoResetAllFiltersCommand(a));
                }
                return _resetAllFiltersCommand;
            }
        }
        #endregion Commands

        #endregion Public properties, Delegates
        static SiCCAMActiveJobControl()
        {
            // this call overrides the Metadata of DefaultStyleKeyProperty as defined in our base
            // class Control, all other properties are inherited from the base class
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCCAMActiveJobControl),
                new FrameworkPropertyMetadata(typeof(SiCCAMActiveJobControl)));
        }

        public SiCCAMActiveJobControl()
        {
            // The window handler is attached here and on each load, if a main window exists at
            // that time.
            if (Application.Current?.MainWindow != null)
            {
                Application.Current.MainWindow.PreviewKeyDown += OnPreviewKeyDown;
            }
            Loaded += SiCCAMActiveJobControl_Loaded;
            Unloaded += SiCCAMActiveJobControl_Unloaded;
            // The default captions are set before the model is touched, so both buttons start with
            // the all-selected text.
            _statusFilterDefaultText = SiCLanguageManager.TranslateString("IDS_AllStatus");
            StatusFilterButtonText = _statusFilterDefaultText;
            _materialClassFilterButtonDefaultText = SiCLanguageManager.TranslateString("IDS_AllMaterials");
            MaterialClassFilterButtonText = _materialClassFilterButtonDefaultText;
            // The model is a shared singleton. The most recently constructed control registers
            // itself as the model's Control and replaces any earlier one. The finalizer clears
            // this link only while it still points to this instance. Registration happens before
            // the model is asked to build its material class filters.
            SiCCAMActiveJobModel.Instance.Control = this;
            SiCCAMActiveJobModel.Instance.FillMaterialClassFilters();
        }

        /// <summary>
        /// Runs on the finalizer thread and detaches the model only if it still refers to this
        /// instance.
        /// </summary>
        ~SiCCAMActiveJobControl()
        {
            if (SiCCAMActiveJobModel.Instance != null && ReferenceEquals(SiCCAMActiveJobModel.Instance.Control, this))
            {
                SiCCAMActiveJobModel.Instance.Control = null;
            }
        }

        /// <summary>
        /// Handles keys for the whole main window, but only while the mouse is over it; otherwise
        /// the key goes to the base handling untouched. Ctrl+A is checked first, and the mask test
        /// also accepts extra modifiers, so Ctrl+Shift+A counts as well. Escape is handled whether
        /// or not Ctrl is held. Both keys are marked handled so the event stops there, and any
        /// other key falls through to the base handling.
        /// </summary>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Application.Current?.MainWindow == null || !Application.Current.MainWindow.IsMouseOver)
            {
                base.OnPreviewKeyDown(e);
                return;
            }

            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (e.Key.Equals(Key.A))
                {
                    e.Handled = true;
                    SiCCAMActiveJobModel.Instance.OnCtrlAPressed();
                    return;
                }
            }

            if (e.Key.Equals(Key.Escape))
            {
                e.Handled = true;
                SiCCAMActiveJobModel.Instance.OnEscPressed();
            }
            else
            {
                base.OnPreviewKeyDown(e);
            }
        }

        /// <summary>
        /// Removing each handler before adding it keeps at most one subscription per handler. This
        /// holds even when OnApplyTemplate has already attached the part handlers, or when the
        /// control is loaded again after an unload.
        /// </summary>
        private void SiCCAMActiveJobControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (Application.Current?.MainWindow != null)
            {
                Application.Current.MainWindow.PreviewKeyDown -= OnPreviewKeyDown;
                Application.Current.MainWindow.PreviewKeyDown += OnPreviewKeyDown;
            }
            if (_dateFilter != null)
            {
                _dateFilter.FilterDateRangeChanged -= new EventHandler(DateFilter_FilterDateRangeChanged);
                _dateFilter.FilterDateRangeChanged += new EventHandler(DateFilter_FilterDateRangeChanged);
            }
            if (_materialClassFilter != null)
            {
                _materialClassFilter.FilterListItemsChanged -= new EventHandler<NotifyCollectionChangedEventArgs>(MaterialClassFilter_ItemsChanged);
                _materialClassFilter.FilterListItemsChanged += new EventHandler<NotifyCollectionChangedEventArgs>(MaterialClassFilter_ItemsChanged);
            }
        }

        /// <summary>
        /// The handlers are detached before ResetAllFilters, so filter events raised during the
        /// reset no longer reach this control. OnApplyTemplate and the Loaded handler attach them
        /// again.
        /// </summary>
        private void SiCCAMActiveJobControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (Application.Current?.MainWindow != null)
            {
                Application.Current.MainWindow.PreviewKeyDown -= OnPreviewKeyDown;
            }
            // The job selection is cleared whenever the control leaves the visual tree.
            SiCCAMActiveJobModel.Instance.DeselectAll();
            if (_dateFilter != null)
            {
                _dateFilter.FilterDateRangeChanged -= new EventHandler(DateFilter_FilterDateRangeChanged);
            }
            if (_materialClassFilter != null)
            {
                _materialClassFilter.FilterListItemsChanged -= new EventHandler<NotifyCollectionChangedEventArgs>(MaterialClassFilter_ItemsChanged);
            }
            ResetAllFilters();
        }

        /// <summary>
        /// FilterDateRange is copied into a new list before it goes to the model. A sender that is
        /// not the date filter control is ignored.
        /// </summary>
        private void DateFilter_FilterDateRangeChanged(object sender, EventArgs e)
        {
            SiCFilterDateControl dateFilterControl = sender as SiCFilterDateControl;
            if (dateFilterControl != null)
            {
                ApplyDateFilter(dateFilterControl.FilterDateRange.ToList());
            }
        }

        /// <summary>
        /// Only the derived 'select all' value and the button caption are refreshed here; both read
        /// the current flags back from the model's MaterialClassFilters.
        /// </summary>
        private void MaterialClassFilter_ItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SiCFilterListControl materialClassFilterControl = sender as SiCFilterListControl;
            if (materialClassFilterControl != null)
            {
                UpdateIsSelectedAllMaterialClassValue();
                UpdateMaterialClassFilterButtonText();
            }
        }

        /// <summary>
        /// Scrolls the list to the first selected job in the order of the model's view. The
        /// SelectedJobsCount check skips the lookup when nothing is selected. A selected job can
        /// still be filtered out of JobCollectionView; First then throws, and the catch leaves the
        /// scroll position unchanged.
        /// </summary>
        private void scrollFirstSelectedJobIntoView()
        {
            if (_listBox != null && SiCCAMActiveJobModel.Instance.SelectedJobsCount > 0)
            {
                try
                {
                    var firstSelectedJob = SiCCAMActiveJobModel.Instance.JobCollectionView.Cast<SiCCAMJobInfoViewModel>().First(job => job.IsSelected);
                    if (firstSelectedJob != null)
                    {
                        _listBox.ScrollIntoView(firstSelectedJob);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        #region SiISelectionList interface
        /// <summary>
        /// Identifies this list as the CAM active job selection target; callers may replace the key
        /// through the setter.
        /// </summary>
        private SiCSelectionListKey _guiElementKey = new SiCSelectionListKey(SiESelectionTarget.SELECTION_TARGET_CAM_ACTIVEJOB);
        public SiCSelectionListKey GuiElementKey
        {
            get => _guiElementKey;
            set => _guiElementKey = value;
        }

        public void AddRange(IList list)
        {
        }

        public void AddItem(SiSListItemInfoBase info)
        {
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

        private SiESelectionListType _selectionListType = SiESelectionListType.SELECTION_LIST_STACK;
        public SiESelectionListType SelectionListType
        {
            get => _selectionListType;
            set => _selectionListType = value;
        }

        /// <summary>
        /// Explicit implementation, so the interface can only set the enabled state. It forwards to
        /// the inherited IsEnabled property.
        /// </summary>
        bool SiISelectionList<SiSListItemInfoBase, SiESelectionListType>.IsEnabled { set => IsEnabled = value; }

        /// <summary>
        /// This field is separate from WPF visibility. The IsVisible property declared here hides
        /// the inherited UIElement.IsVisible and only stores what callers set through it.
        /// </summary>
        bool _isVisible = false;
        public bool IsVisible
        {
            set => _isVisible = value;
            get => _isVisible;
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
        #endregion SiISelectionList interface

        #region Filter
        /// <summary>
        /// The command parameter is the clicked checkbox. Its DataContext is one entry of the
        /// model's StatusFilters dictionary: the key names the production state, and IsChecked
        /// already holds the new value. The model is updated first, so the caption and 'select all'
        /// recalculations read the changed flag.
        /// </summary>
        private void DoApplyStatusFilterCommand(object obj)
        {
            var checkBox = obj as SiCCheckBox;
            if (checkBox != null && checkBox.DataContext is KeyValuePair<SiEProductionState, ObservableCollection<bool>> productionState)
            {
                SiCCAMActiveJobModel.Instance.ApplyStatusFilter(productionState.Key, checkBox.IsChecked.Value);
                UpdateStatusFilterText();
                UpdateIsSelectedAllStatusValue();
            }
        }

        /// <summary>
        /// Inverts the tri-state. When every status is checked (true), all filters are cleared;
        /// when none or only some are checked (false or null), all are set. Example: two of five
        /// checked gives null, so true is passed and all five become checked.
        /// </summary>
        private void DoSelectAllStatus(object obj)
        {
            SiCCAMActiveJobModel.Instance.SelectAllStatusFilters(!(SelectAllStatusFilterValue == true));
            UpdateIsSelectedAllStatusValue();
            UpdateStatusFilterText();
        }

        /// <summary>
        /// Same flow as the status filter, except that the DataContext is an entry of
        /// MaterialClassFilters keyed by the material class number.
        /// </summary>
        private void DoFilterByMaterialClass(object obj)
        {
            var checkBox = obj as SiCCheckBox;
            if (checkBox != null && checkBox.DataContext is KeyValuePair<uint, ObservableCollection<object>> materialClass)
            {
                SiCCAMActiveJobModel.Instance.FilterByMaterialClass(materialClass.Key, checkBox.IsChecked.Value);
                UpdateIsSelectedAllMaterialClassValue();
                UpdateMaterialClassFilterButtonText();
            }
        }

        private void DoSelectAllMaterialClasses(object obj)
        {
            SiCCAMActiveJobModel.Instance.SelectAllMaterialClassFilters(!(SelectAllMaterialClassFilterValue == true));
            // Example: three classes all checked give true, so false is passed and every class is
            // unchecked. The button then shows "0 " followed by the material class caption.
            UpdateIsSelectedAllMaterialClassValue();
            UpdateMaterialClassFilterButtonText();
        }

        /// <summary>
        /// A reset can make the selected job visible again, so the list scrolls back to it.
        /// </summary>
        private void DoResetAllFiltersCommand(object obj)
        {
            ResetAllFilters();
            scrollFirstSelectedJobIntoView();
        }
        /// <summary>
        /// The model is reset first. All derived checkbox values and captions are then recomputed
        /// from it. The date filter is cleared last, both in the model and in the date control.
        /// </summary>
        private void ResetAllFilters()
        {
            SiCCAMActiveJobModel.Instance.ResetAllFilters();
            UpdateIsSelectedAllMaterialClassValue();
            UpdateMaterialClassFilterButtonText();
            UpdateStatusFilterText();
            UpdateIsSelectedAllStatusValue();
            ResetDateFilter();
        }

        /// <summary>
        /// Uses the checked flag at index 0 of the first status entry as the reference and compares
        /// every other entry with it, so StatusFilters must hold at least one state. Example: flags
        /// true, true, false give null at the third entry; true, true, true give true.
        /// </summary>
        private void UpdateIsSelectedAllStatusValue()
        {
            List<ObservableCollection<bool>> allFilters = SiCCAMActiveJobModel.Instance.StatusFilters.Values.ToList();
            bool filterValue = allFilters[0][0];
            int count = SiCCAMActiveJobModel.Instance.StatusFilters.Count;
            for (int i = 1; i < count; i++)
            {
                if (allFilters[i][0] != filterValue)
                {
                    SelectAllStatusFilterValue = null;
                    return;
                }
            }
            SelectAllStatusFilterValue = filterValue;
        }

        private void UpdateStatusFilterText()
        {
            // Get all states that are checked
            List<SiEProductionState> checkedFilterKeys = SiCCAMActiveJobModel.Instance.StatusFilters.Keys.Where(filterKey => SiCCAMActiveJobModel.Instance.StatusFilters[filterKey][0]).ToList();
            // Caption rules, e.g. with five states: five checked give the default text; none gives
            // the IDS_None translation; one gives "1 " plus the IDS_Status translation; three give
            // "3 " plus the IDS_States translation.
            if (checkedFilterKeys.Count == SiCCAMActiveJobModel.Instance.StatusFilters.Count)
            {
                StatusFilterButtonText = _statusFilterDefaultText;
            }
            else if (checkedFilterKeys.Count == 0)
            {
                StatusFilterButtonText = SiCLanguageManager.TranslateString("IDS_None");
            }
            else if (checkedFilterKeys.Count == 1)
            {
                StatusFilterButtonText = $"{checkedFilterKeys.Count.ToString()} {SiCLanguageManager.TranslateString("IDS_Status")}";
            }
            else
            {
                StatusFilterButtonText = $"{checkedFilterKeys.Count.ToString()} {SiCLanguageManager.TranslateString("IDS_States")}";
            }
        }

        /// <summary>
        /// Here the checked flag sits at index 1 of each material class entry and is stored as
        /// object, so it is cast to bool. A missing or empty dictionary gives false rather than
        /// null or true.
        /// </summary>
        private void UpdateIsSelectedAllMaterialClassValue()
        {
            List<ObservableCollection<object>> allFilters = SiCCAMActiveJobModel.Instance?.MaterialClassFilters?.Values?.ToList();
            if (allFilters != null && allFilters.Count > 0)
            {
                bool filterValue = (bool)allFilters[0][1];
                int count = SiCCAMActiveJobModel.Instance.MaterialClassFilters.Count;
                for (int i = 1; i < count; i++)
                {
                    if ((bool)allFilters[i][1] != filterValue)
                    {
                        SelectAllMaterialClassFilterValue = null;
                        return;
                    }
                }
                SelectAllMaterialClassFilterValue = filterValue;
            }
            else
            {
                SelectAllMaterialClassFilterValue = false;
            }
        }

        private void UpdateMaterialClassFilterButtonText()
        {
            // -1 marks that the model or its filter dictionary is missing. The || then
            // short-circuits, so MaterialClassFilters.Count is not read in that case, and the
            // default caption is shown. Example: two of four classes checked gives "2 " plus the
            // IDS_FilterMaterialClass translation. Zero checked gives "0 " plus the same caption,
            // because unlike the status text there is no separate none caption. An empty
            // dictionary counts as all checked and shows the default text.
            int checkedFiltersCount = -1;
            if (SiCCAMActiveJobModel.Instance?.MaterialClassFilters?.Values != null)
            {
                checkedFiltersCount = SiCCAMActiveJobModel.Instance.MaterialClassFilters.Values.Where(filter => (bool)filter[1]).Count();
            }

            if (checkedFiltersCount == -1 || checkedFiltersCount == SiCCAMActiveJobModel.Instance.MaterialClassFilters.Count)
            {
                MaterialClassFilterButtonText = _materialClassFilterButtonDefaultText;
            }
            else
            {
                MaterialClassFilterButtonText = $"{checkedFiltersCount.ToString()} {SiCLanguageManager.TranslateString("IDS_FilterMaterialClass")}";
            }
        }

        private void ResetDateFilter()
        {
            // An empty list is what clears the model's date filter; the date control then resets
            // its own range separately.
            SiCCAMActiveJobModel.Instance.ApplyDateFilter(new List<DateTime>());
            if (_dateFilter != null)
            {
                _dateFilter.ResetDateFilter();
            }
        }

        /// <summary>
        /// Null is ignored and leaves the model's current date filter in place. To clear the
        /// filter, pass an empty list, as ResetDateFilter does.
        /// </summary>
        public void ApplyDateFilter(List<DateTime> dateRange = null)
        {
            if (dateRange != null)
            {
                SiCCAMActiveJobModel.Instance.ApplyDateFilter(dateRange);
            }
        }
        #endregion Filter
        #region Event Handler
        /// <summary>
        /// Called when clear button is pressed in search filter. 
        /// Used to scroll to active job again, as it instantly vanishes when search is cleared
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        public void OnSearchFilterClearButtonPressed(object source, RoutedEventArgs args)
        {
            scrollFirstSelectedJobIntoView();
        }
        #endregion Event Handler

        /// <summary>
        /// The part lookups use as, so a missing part leaves its field null. Handlers are added
        /// here without a prior removal. The Loaded handler then removes and re-adds them, which
        /// keeps a single subscription on the current parts.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _listBox = GetTemplateChild(TemplatePartListBox) as SiCListBox;
           _dateFilter = GetTemplateChild(TemplatePartDateFilter) as SiCFilterDateControl;
            if (_dateFilter != null)
            {
                _dateFilter.FilterDateRangeChanged += new EventHandler(DateFilter_FilterDateRangeChanged);
            }
            _materialClassFilter = GetTemplateChild(TemplatePartMaterialClassFilter) as SiCFilterListControl;
            if (_materialClassFilter != null)
            {
                _materialClassFilter.FilterListItemsChanged += new EventHandler<NotifyCollectionChangedEventArgs>(MaterialClassFilter_ItemsChanged);
            }
        }
    }
}
