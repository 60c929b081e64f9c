/*
 * Provides a modal popup that hosts a blank settings control and closes when that control asks to.
 * Also provides a templated WPF control that lists archived printing jobs and filters them by date
 * and material class. The list control stores itself in the model singleton when it is
 * constructed, finds its template parts in OnApplyTemplate, and keeps its filter event handlers
 * attached only while loaded. Filter actions go to the model first; the control then recomputes
 * its tri-state "select all" value and its filter button text from the model's
 * MaterialClassFilters, whose value collections hold the checked flag at index 1.
 */
using SiCommonGUI.Models.SelectionList.Stack;
using FenraNo;
using FenraNo.CustomControls;
using FenraNo.Manager;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Collections;
using System.Collections.ObjectModel;
using SirUI.Commands;
using System.Collections.Specialized;
using System.Windows.Controls.Primitives;
using HorusMediaGUI.Controls.HistoryWindow;
using System.Windows.Interactivity;
using SiCommonGUI.Controls.SelectionJobInfo;
using FenraNo.Commands;
using SiCommonGUI.Models.SelectionJobInfo;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    /// <summary>
    /// A modal window whose content, title and close behaviour all come from one
    /// SiCCAMBlankSettingsControl built for the given blank and configuration.
    /// </summary>
    public class SiCCAMBlankSettingsPopup : SiCModalWindow
    {

        private SiCCAMBlankSettingsControl _control;

        public SiCCAMBlankSettingsPopup(SiCCAMBlankInfoViewModel editBlank, SiEBlankSettingsConfiguration configuration)
        {
            _control = new SiCCAMBlankSettingsControl(editBlank, configuration);
            // The popup closes itself when this event fires, so it needs no close logic of its
            // own.
            _control.OnCloseRequested += ClosePopup;
            Content = _control;
            StylePattern = SiEStylePatternModalWindow.Attached;
            // HeaderText is read after the control is built, so the window title matches whatever
            // the control's constructor set.
            Title = _control.HeaderText;
        }
        private void ClosePopup(object sender, EventArgs e)
        {
            // The handler is detached before Close, so the hosted control no longer refers back to
            // this popup once it has closed.
            _control.OnCloseRequested -= ClosePopup;
            Close();
        }
    }

    /// <summary>
    /// Each part is fetched with an "as" cast and then null-checked, so a template that lacks one
    /// of these parts only disables the behaviour tied to it.
    /// </summary>
    [TemplatePart(Name = TemplatePartListBox, Type = typeof(SiCListBox))]
    [TemplatePart(Name = TemplatePartDateFilter, Type = typeof(SiCFilterDateControl))]
    [TemplatePart(Name = TemplatePartMaterialClassFilter, Type = typeof(SiCFilterListControl))]
    public class SiCStackArchivePrintingJobControl : Control
    {
        private const string TemplatePartListBox = "PART_ArchivedPrintingJobsListBox";
        private const string TemplatePartDateFilter = "PART_DateFilter";
        private const string TemplatePartMaterialClassFilter = "PART_MaterialClassFilter";

        private SiCListBox _listBox;
        private SiCFilterDateControl _dateFilter;
        private SiCFilterListControl _materialClassFilter;
        /// <summary>
        /// These fields are static, so all instances share them, and each new instance overwrites
        /// them with freshly translated text.
        /// </summary>
        static string _materialClassFilterButtonDefaultText;
        static string _tabHeaderDefaultText;
        /// <summary>
        /// An instance accessor for the static header text, which lets bindings reach it.
        /// </summary>
        public string TabHeaderDefaultText { get { return _tabHeaderDefaultText; } }

        /// <summary>
        /// Only this control writes the value, through the private setter: either the translated
        /// default or a count of selected material classes.
        /// </summary>
        public static readonly DependencyProperty MaterialClassFilterButtonTextProperty
            = DependencyProperty.Register(
                "MaterialClassFilterButtonText",
                typeof(string),
                typeof(SiCStackArchivePrintingJobControl),
                new FrameworkPropertyMetadata { DefaultValue = null });

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Enthält der Text des MaterialClassFilterButtons")]
        public string MaterialClassFilterButtonText
        {
            get { return (string)GetValue(MaterialClassFilterButtonTextProperty); }
            private set { SetValue(MaterialClassFilterButtonTextProperty, value); }
        }

        /// <summary>
        /// Tri-state: true when every material class filter is checked, false when none is checked
        /// or there are no filters, and null when the checks are mixed.
        /// </summary>
        public static readonly DependencyProperty SelectAllMaterialClassFilterValueProperty
            = DependencyProperty.Register(
                "SelectAllMaterialClassFilterValue",
                typeof(bool?),
                typeof(SiCStackArchivePrintingJobControl),
                new FrameworkPropertyMetadata { DefaultValue = true });

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Steuert den Wert für das 'Select All' Checkbox in der MaterialClassFilter")]
        public bool? SelectAllMaterialClassFilterValue
        {
            get { return (bool?)GetValue(SelectAllMaterialClassFilterValueProperty); }
            private set { SetValue(SelectAllMaterialClassFilterValueProperty, value); }
        }

        #region Commands

        private SiCRelayCommand _filterByMaterialClassCommand;
        /// <summary>
        /// Created on first access and cached, so every binding gets the same command instance; no
        /// CanExecute predicate is given.
        /// </summary>
        public SiCRelayCommand FilterByMaterialClassCommand
        {
            get
            {
                if (_filterByMaterialClassCommand == null)
                {
                    _filterByMaterialClassCommand = new SiCRelayCommand(param => this.DoFilterByMaterialClass(param), null);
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
                    _selectAllMaterialClassesCommand = new SiCRelayCommand(param => this.DoSelectAllMaterialClasses(param), null);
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
                    _resetAllFiltersCommand = new SiCRelayCommand(param => this.DoResetAllFiltersCommand(param), null);
                }

                return _resetAllFiltersCommand;
            }
        }

        #endregion

        /// <summary>
        /// Without this override, WPF would not look up the default style and template keyed to
        /// this type.
        /// </summary>
        static SiCStackArchivePrintingJobControl()
        {
            // Override the default metadata for the Styleproperty to tell the Framework where to find the default style
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStackArchivePrintingJobControl), new FrameworkPropertyMetadata(typeof(SiCStackArchivePrintingJobControl)));
        }

        /// <summary>
        /// Stores this instance in the model, initialises the shared default texts, and asks the
        /// model to build its material class filters and header text before any template is
        /// applied.
        /// </summary>
        public SiCStackArchivePrintingJobControl()
        {
            if (SiCStackArchivePrintingJobModel.Instance != null)
            {
                // Update the control reference in the view model
                SiCStackArchivePrintingJobModel.Instance.ArchivePrintingJobControl = this;
            }

            this.Unloaded += SiCStackArchivePrintingJobControl_Unloaded;
            this.Loaded += SiCStackArchivePrintingJobControl_Loaded;

            _materialClassFilterButtonDefaultText = SiCLanguageManager.TranslateString("IDS_AllMaterials");
            MaterialClassFilterButtonText = _materialClassFilterButtonDefaultText;
            _tabHeaderDefaultText = SiCLanguageManager.TranslateString("IDS_Prints");

            SiCStackArchivePrintingJobModel.Instance.FillMaterialClassFilters();
            SiCStackArchivePrintingJobModel.Instance.UpdateTabHeaderText();
        }

        /// <summary>
        /// The reference is cleared only if the model still points at this instance, so a newer
        /// control that has already registered keeps its registration.
        /// </summary>
        ~SiCStackArchivePrintingJobControl()
        {
            if (SiCStackArchivePrintingJobModel.Instance != null && ReferenceEquals(SiCStackArchivePrintingJobModel.Instance.ArchivePrintingJobControl, this))
            {
                SiCStackArchivePrintingJobModel.Instance.ArchivePrintingJobControl = null;
            }
        }

        /// <summary>
        /// OnApplyTemplate attaches these handlers on the first load, and Unloaded detaches them.
        /// Removing each one before adding it keeps exactly one subscription per event on every
        /// load.
        /// </summary>
        private void SiCStackArchivePrintingJobControl_Loaded(object sender, RoutedEventArgs e)
        {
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

        private void SiCStackArchivePrintingJobControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_dateFilter != null)
            {
                _dateFilter.FilterDateRangeChanged -= DateFilter_FilterDateRangeChanged;
            }

            if (_materialClassFilter != null)
            {
                _materialClassFilter.FilterListItemsChanged -= MaterialClassFilter_ItemsChanged;
            }

            // Filters are reset on every unload, so the filter state does not survive the control
            // leaving the visual tree. Handlers are detached here and re-attached in
            // OnApplyTemplate and on Loaded.
            ResetAllFilters();
        }

        private void DateFilter_FilterDateRangeChanged(object sender, EventArgs e)
        {
            SiCFilterDateControl filter = sender as SiCFilterDateControl;
            if (filter != null)
            {
                // The range is copied into a new list before it goes to the model through
                // ApplyDateFilter.
                this.ApplyDateFilter(filter.FilterDateRange.ToList());
            }
        }

        private void MaterialClassFilter_ItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SiCFilterListControl filter = sender as SiCFilterListControl;
            if (filter != null)
            {
                // After the filter list's items change, the checkbox state and button text are
                // recomputed from the model.
                UpdateIsSelectedAllMaterialClassValue();
                UpdateMaterialClassFilterButtonText();
            }
        }

        /// <summary>
        /// Runs only while visible, with a list box, and when the model reports at least one
        /// selected job.
        /// </summary>
        private void scrollFirstSelectedPrintingJobIntoView()
        {
            if (this.IsVisible && _listBox != null && SiCStackArchivePrintingJobModel.Instance.SelectedPrintingJobsCount > 0)
            {
                try
                {
                    // First throws when no selected job is in the view, for example when filters
                    // hide it. The empty catch turns that case into no scroll.
                    var firstSelectedPrintingJob = SiCStackArchivePrintingJobModel.Instance.ArchivedPrintingJobCollectionView.Cast<SiCCAMArchivedPrintingJobInfoViewModel>().First(job => job.IsSelected);
                    if (firstSelectedPrintingJob != null)
                    {
                        _listBox.ScrollIntoView(firstSelectedPrintingJob);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Expects the clicked checkbox, whose DataContext is one material class entry. The entry's
        /// key and the checkbox's new checked state go to the model, and the derived UI state is
        /// then refreshed.
        /// </summary>
        private void DoFilterByMaterialClass(object obj)
        {
            SiCCheckBox checkBox = obj as SiCCheckBox;

            if ((checkBox != null) && (checkBox.DataContext is KeyValuePair<uint, ObservableCollection<object>>))
            {
                KeyValuePair<uint, ObservableCollection<object>> filter = (KeyValuePair<uint, ObservableCollection<object>>)checkBox.DataContext;

                SiCStackArchivePrintingJobModel.Instance.FilterByMaterialClass(filter.Key, checkBox.IsChecked.Value);
                UpdateIsSelectedAllMaterialClassValue();
                UpdateMaterialClassFilterButtonText();
            }
        }

        private void DoSelectAllMaterialClasses(object obj)
        {
            // This toggles the value: when every filter is checked (true), false is passed to
            // clear them all; when the value is false or mixed (null), true is passed to check
            // them all.
            SiCStackArchivePrintingJobModel.Instance.SelectAllMaterialClassFilters(!(SelectAllMaterialClassFilterValue == true));
            UpdateIsSelectedAllMaterialClassValue();
            UpdateMaterialClassFilterButtonText();
        }

        private void DoResetAllFiltersCommand(object obj)
        {
            ResetAllFilters();
            scrollFirstSelectedPrintingJobIntoView();
        }

        /// <summary>
        /// The model is reset first, because both update methods read their state from the model;
        /// the date control is reset last.
        /// </summary>
        private void ResetAllFilters()
        {
            SiCStackArchivePrintingJobModel.Instance.ResetAllFilters();
            UpdateIsSelectedAllMaterialClassValue();
            UpdateMaterialClassFilterButtonText();
            ResetDateFilter();
        }

        private void UpdateIsSelectedAllMaterialClassValue()
        {
            // The values are copied into a list, which is then indexed with ElementAt.
            IEnumerable<ObservableCollection<Object>> filters = SiCStackArchivePrintingJobModel.Instance?.MaterialClassFilters?.Values.ToList();

            if (filters != null && filters.Count() > 0)
            {
                // Example: flags true, true, false give null at the third entry; flags true, true
                // give true. An empty or missing filter set gives false.
                bool value = (bool)filters.FirstOrDefault()[1];
                // The loop bound is the model's own count, which equals the length of the copied
                // list while the model is unchanged.
                for (int i = 1; i < SiCStackArchivePrintingJobModel.Instance.MaterialClassFilters.Count; i++)
                {
                    if ((bool)filters.ElementAt(i)[1] != value)
                    {
                        SelectAllMaterialClassFilterValue = null;
                        return;
                    }
                }
                SelectAllMaterialClassFilterValue = value;
            }
            else
            {
                SelectAllMaterialClassFilterValue = false;
            }
        }

        private void UpdateMaterialClassFilterButtonText()
        {
            // -1 marks that the model or its filters were unavailable, which falls through to the
            // default text.
            int selectedFilterCount = -1;

            if (SiCStackArchivePrintingJobModel.Instance?.MaterialClassFilters?.Values != null)
            {
                selectedFilterCount = SiCStackArchivePrintingJobModel.Instance.MaterialClassFilters.Values.Where(filter => (bool)filter[1] == true).Count();
            }

            // Example: with 5 filters and 2 checked, the text is "2" followed by the translated
            // label. With all 5 checked, the default text appears. With none checked, the text
            // shows "0".
            if (selectedFilterCount != -1 && selectedFilterCount != SiCStackArchivePrintingJobModel.Instance.MaterialClassFilters.Count)
            {
                MaterialClassFilterButtonText = $"{selectedFilterCount.ToString()} {SiCLanguageManager.TranslateString("IDS_FilterMaterialClass")}";
            }
            else
            {
                MaterialClassFilterButtonText = _materialClassFilterButtonDefaultText;
            }
        }

        private void ResetDateFilter()
        {
            // Passing an empty list to the model clears its date filter, and the template's date
            // control is then reset to match.
            SiCStackArchivePrintingJobModel.Instance.ApplyDateFilter(new List<DateTime>());

            if (_dateFilter != null)
            {
                _dateFilter.ResetDateFilter();
            }
        }

        /// <summary>
        /// A null range is ignored, which leaves the model's current date filter unchanged.
        /// </summary>
        public void ApplyDateFilter(List<DateTime> dateRange = null)
        {
            if (dateRange != null)
            {
                SiCStackArchivePrintingJobModel.Instance.ApplyDateFilter(dateRange);
            }
        }

        /// <summary>
        /// When the search filter is cleared, the first selected job is brought back into view.
        /// </summary>
        public void OnSearchFilterClearButtonPressed(object source, RoutedEventArgs args)
        {
            scrollFirstSelectedPrintingJobIntoView();
        }

        public void OpenPrintingJobHistoryWindow(SiCCAMJobInfoViewModel blank)
        {
           
        }

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The template parts are fetched again each time a template is applied. The Loaded
            // handler then removes and re-adds the same handlers, so they stay single.
            base.OnApplyTemplate();

            _listBox = GetTemplateChild(TemplatePartListBox) as SiCListBox;

            _dateFilter = GetTemplateChild(TemplatePartDateFilter) as SiCFilterDateControl;
            if (_dateFilter != null)
            {
                _dateFilter.FilterDateRangeChanged += DateFilter_FilterDateRangeChanged;
            }

            _materialClassFilter = GetTemplateChild(TemplatePartMaterialClassFilter) as SiCFilterListControl;
            if (_materialClassFilter != null)
            {
                _materialClassFilter.FilterListItemsChanged += MaterialClassFilter_ItemsChanged;
            }
        }
    }
}
