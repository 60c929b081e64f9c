/*
 * Backs the action item list. Records of type SiSActionItemInfo come in through the selection list
 * base class overrides, are wrapped in SiCActionItemViewModel rows, and are shown through a
 * ListCollectionView that filters by dentist and by case search text. Routed command handlers for
 * selection, preview, arrow moves, delete and unlock send a selection list message carrying the
 * selected row's case ID. ListUpdateStarted and ListUpdateCompleted bracket a refresh: the first
 * clears the rows, and the second rebuilds the dentist choices and reapplies the filters unless a
 * grid selection happened just before. Changing SelectedListMode posts a menu message for the
 * to-do or archive list.
 */
using VelleVan;
using VelleVan.Consts;
using VelleVan.Manager;
using FenraNo;
using FenraNo.Base;
using FenraNo.Manager;
using FenraNo.SelectionList;
using SiCommonGUI.Converters;
using SiCommonGUI.Windows;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace SiCommonGUI.Controls.SelectionList
{
  public class SiCActionItemsModel : SiCSelectionListModel<SiSActionItemInfo>, SiIMonolithicList, SiIOptionalInfoReceiver
  {
    private enum SiEActionItemListType
    {
      ToDo,
      Archive
    }
        #region Member vars

        private const string IsWaitLayerVisibleParamName = "IsWaitLayerVisible";

    /// <summary>
    /// These texts are translated once, when the type is initialised. UpdateActionItemsFilter
    /// compares the selected dentist and the search text against them to detect that no filter is
    /// wanted.
    /// </summary>
    private static string _defaultFilterAllDentists = SiCLanguageManager.TranslateString("IDS_ActionItems_DentistsFilterDefault", "");
    private static string _defaultCaseSearch = SiCLanguageManager.TranslateString("IDS_ActionItems_SearchCases", "");
    private static string _deleteActionItemMsg = SiCLanguageManager.TranslateString("IDS_DeleteActionItemMsg", "");
    /// <summary>
    /// A dentist with this value is kept out of the sorted names and listed right after the
    /// all-dentists entry.
    /// </summary>
    private static string _placeholderFilterDentistUnknown = "---";

    /// <summary>
    /// Collapsed by default; UpdateOptionalParameters changes it with SetCurrentValue, which keeps
    /// any binding set on the property.
    /// </summary>
    public static readonly DependencyProperty WaitLayerVisibilityProperty = DependencyProperty.Register("WaitLayerVisibility", typeof (Visibility), typeof (SiCActionItemsModel), new FrameworkPropertyMetadata(Visibility.Collapsed));
    /// <summary>
    /// Set after a grid selection that sent a message, and cleared at the end of
    /// ListUpdateCompleted. While it is set, ResetList keeps the filter and dentist list, and
    /// ListUpdateCompleted skips rebuilding them, so the next refresh after a selection leaves the
    /// user's filters as they were.
    /// </summary>
    private bool _hasSelectionRecentlyChanged;
    private SiCActionItemViewModel _selectedActionItem;
    private bool _doCasePreview;
    private List<string> _dentistFilterList;
    private string _selectedDentistFilter;
    private string _currentCaseSearch;
    private int _selectedListMode;
    private readonly ListCollectionView _actionItemsView;

        #endregion

        #region Member accessors

        public SiCActionItemViewModel SelectedActionItem
    {
      get
      {
        return this._selectedActionItem;
      }
      set
      {
        this._selectedActionItem = value;
        this.OnPropertyChanged(nameof (SelectedActionItem));
      }
    }

    /// <summary>
    /// The -1 start values are overwritten at once: the constructor's SelectedListMode assignment
    /// copies the old mode, 0, into _previousMode. A SelectedIndex of -1 means no row index.
    /// </summary>
    private int _previousMode = -1;
    private int _selectedIndex = -1;
    public int SelectedIndex
    {
        get
        {
            return this._selectedIndex;
        }
        set
        {
            this._selectedIndex = value;
            this.OnPropertyChanged(nameof(SelectedIndex));
            this.OnPropertyChanged(nameof(IsSelectedLastItem));
        }
    }

    public bool IsSelectedLastItem
    {
        get
        {
            // The result is compared against the last index of the filtered view. With 5 visible
            // rows, index 4 gives true. With an empty view, Count - 1 is -1, so an index of -1
            // also gives true; a null view gives false.
            return (SelectedIndex == _actionItemsView?.Count - 1);
        }
    }

    public bool DoCasePreview
    {
      get
      {
        return this._doCasePreview;
      }
      set
      {
        this._doCasePreview = value;
        this.OnPropertyChanged(nameof (DoCasePreview));
      }
    }

    public List<string> DentistsFilterList
    {
      get
      {
        return this._dentistFilterList;
      }
      private set
      {
        this._dentistFilterList = value;
        this.OnPropertyChanged(nameof (DentistsFilterList));
      }
    }

    public string SelectedDentistFilter
    {
      get
      {
        return this._selectedDentistFilter;
      }
      set
      {
        // Every assignment reapplies the view filter at once.
        this._selectedDentistFilter = value;
        this.OnPropertyChanged(nameof (SelectedDentistFilter));
        this.UpdateActionItemsFilter();
      }
    }

    public string CurrentCaseSearch
    {
      get
      {
        return this._currentCaseSearch;
      }
      set
      {
        // The text is stored lowercased with the invariant culture, because the search predicate
        // lowercases each field before testing Contains against it.
        this._currentCaseSearch = value.ToLowerInvariant();
        this.OnPropertyChanged(nameof (CurrentCaseSearch));
        this.UpdateActionItemsFilter();
      }
    }

    public int SelectedListMode
    {
      get
      {
        return this._selectedListMode;
      }
      set
      {
              SiEListMenuItemFunction menuItemFunction;

              // The old mode is kept so ListUpdateCompleted can tell whether the mode changed
              // before it restores the dentist filter.
              _previousMode = _selectedListMode;
        this._selectedListMode = value;


              switch ((SiEActionItemListType)this.SelectedListMode)
        {
          case SiEActionItemListType.ToDo:
            menuItemFunction = SiEListMenuItemFunction.ActionItemList_ToDo;
            break;
          case SiEActionItemListType.Archive:
            menuItemFunction = SiEListMenuItemFunction.ActionItemList_Archive;
            break;
                default:
                        menuItemFunction = SiEListMenuItemFunction.Invalid;
            break;
        }
            // For an unknown mode no message is posted, but the value is still stored and the
            // change is still raised.
            if (menuItemFunction != SiEListMenuItemFunction.Invalid)
            {
                VelleVan.Consts.SiSMessageWFAListMenuSelectedData listMenuSelectedData = new VelleVan.Consts.SiSMessageWFAListMenuSelectedData()
                {
                    eMenuItemFunction = menuItemFunction
                };
                new SiCAPIMessageWFAListMenuSelectedLevel2(listMenuSelectedData).Post();
            }

            this.OnPropertyChanged(nameof (SelectedListMode));
      }
    }

    public ListCollectionView ActionItemsView
    {
      get
      {
        return _actionItemsView;
      }
    }

    [Browsable(true)]
    [System.ComponentModel.Category("Evvovik")]
    [Description("Visibility des WaitLayers, der hiermit über die AcionItems-Bubble gelegt werden kann")]
    public Visibility WaitLayerVisibility
    {
      get
      {
        return (Visibility)this.GetValue(SiCActionItemsModel.WaitLayerVisibilityProperty);
      }
      set
      {
        this.SetValue(SiCActionItemsModel.WaitLayerVisibilityProperty, value);
      }
    }

        #endregion

        #region Constructor, creation

        public SiCActionItemsModel()
    {
      this._actionItemsView = new ListCollectionView(this.Items);
      this._doCasePreview = false;
      this.SelectedListMode = 0;
    }

        #endregion

        #region Command handling

        public void CanDoActionItemsSelectionCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    public void DoActionItemsSelectionCommand(object sender, ExecutedRoutedEventArgs e)
    {
      DataGrid dataGrid = sender as DataGrid;
      // Only the grid named "ActionItemsDataGrid" is handled. A row without case info still
      // becomes SelectedActionItem, but no message is sent and the recent-selection flag is not
      // set.
      if (dataGrid == null || dataGrid.Name != "ActionItemsDataGrid")
        return;
      this.SelectedActionItem = (SiCActionItemViewModel) dataGrid.SelectedItem;
      if (this.SelectedActionItem == null || this.SelectedActionItem.CaseInfo == null)
        return;
      this.SendSelectionClickMessage(SiESelectionClickType.Selection);
      this._hasSelectionRecentlyChanged = true;
    }

    public void CanDoActionItemsCaseOpenCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = this.SelectedActionItem != null && this.SelectedActionItem.CaseInfo != null;
    }

    public void DoActionItemsCaseOpenCommand(object sender, ExecutedRoutedEventArgs e)
    {
      this.SendSelectionClickMessage(SiESelectionClickType.SelectionOpen);
    }

    public void CanDoActionItemsPreviewOpenCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = this.SelectedActionItem != null && this.SelectedActionItem.CaseInfo != null;
    }

    public void DoActionItemsPreviewOpenCommand(object sender, ExecutedRoutedEventArgs e)
    {
      this.SendSelectionClickMessage(SiESelectionClickType.PreviewOpen);
      this.DoCasePreview = true;
    }

    public void CanDoActionItemsDoubleClickCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      // Unlike the case-open command, which sends the same click type, a double click also
      // requires that the case is not locked.
      e.CanExecute = this.SelectedActionItem != null && this.SelectedActionItem.CaseInfo != null && !this.SelectedActionItem.CaseInfo.IsLocked;
    }

    public void DoActionItemsDoubleClickCommand(object sender, ExecutedRoutedEventArgs e)
    {
      this.SendSelectionClickMessage(SiESelectionClickType.SelectionOpen);
    }

    public void CanDoActionItemsPreviewCloseCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    public void DoActionItemsPreviewCloseCommand(object sender, ExecutedRoutedEventArgs e)
    {
      this.DoCasePreview = false;
    }

    public void CanDoActionItemsMoveUpCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = this.SelectedActionItem != null && this.SelectedActionItem.CaseInfo != null;
    }

    public void DoActionItemsMoveUpCommand(object sender, ExecutedRoutedEventArgs e)
    {
      // The move starts from SelectedIndex, while SelectNextEnabledItem changes only
      // SelectedActionItem. The preview message goes out only when a row was found and the preview
      // is open.
      bool itemSelected = this.SelectNextEnabledItem(this.SelectedIndex, false);
      if (!itemSelected || !this.DoCasePreview)
        return;
      this.SendSelectionClickMessage(SiESelectionClickType.PreviewOpen);
    }

    public void CanDoActionItemsMoveDownCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = this.SelectedActionItem != null && this.SelectedActionItem.CaseInfo != null;
    }

    public void DoActionItemsMoveDownCommand(object sender, ExecutedRoutedEventArgs e)
    {
      bool itemSelected = this.SelectNextEnabledItem(this.SelectedIndex, true);
      if (!itemSelected || !this.DoCasePreview)
        return;
      this.SendSelectionClickMessage(SiESelectionClickType.PreviewOpen);
    }

    public void CanDoActionItemsCaseSearchCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    public void DoActionItemsCaseSearchCommand(object sender, ExecutedRoutedEventArgs e)
    {
      this.UpdateActionItemsFilter();
    }

    public void CanDoActionItemsCaseDeleteCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = this.SelectedActionItem != null && this.SelectedActionItem.CaseInfo != null;
    }

    public void DoActionItemsCaseDeleteCommand(object sender, ExecutedRoutedEventArgs e)
    {
      // The dialog type depends on the theme: dark Streamline uses the yes/no alert, and every
      // other theme uses Question10.
      bool isDarkStreamline = SiCThemeSettings.CurrentColorScheme == EColorSchemes.Dark && SiCThemeSettings.CurrentControlStyle == EControlStyle.Streamline;
      SiSMessageBoxData data = new SiSMessageBoxData();
      data.eType = isDarkStreamline ? EMessageBoxType.BS_ALERT_QUESTION_YESNO : EMessageBoxType.Question10;
      string deleteMessage = SiCActionItemsModel._deleteActionItemMsg;
      data.sText = deleteMessage == null ? string.Empty : deleteMessage;
      // The answer is read from data.eResult after Show returns; any answer other than Yes sends
      // nothing, and a null translation shows an empty text.
      SiCMessageBoxWindow.Show(Application.Current.MainWindow, data, new IntPtr(), false, null);
      if (data.eResult != EMessageBoxResult.Yes)
        return;
      this.SendSelectionClickMessage(SiESelectionClickType.RemoveActionItem);
    }

    public void CanDoActionItemsCaseUnlockCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = this.SelectedActionItem != null && this.SelectedActionItem.CaseInfo != null;
    }

    public void DoActionItemsCaseUnlockCommand(object sender, ExecutedRoutedEventArgs e)
    {
      this.SendSelectionClickMessage(SiESelectionClickType.UnlockAction);
    }

        #endregion

        #region Selection

        private void UpdateActionItemsFilter()
    {
      if (this._actionItemsView == null)
        return;
      Predicate<object> dentistFilter = null;
      Predicate<object> searchFilter = null;
      // A filter counts only when it is non-empty and differs from its default text; the search
      // text is compared with the placeholder in lowercase, since CurrentCaseSearch stores
      // lowercase.
      bool hasDentistFilter = !string.IsNullOrEmpty(this._selectedDentistFilter) && !this._selectedDentistFilter.Equals(SiCActionItemsModel._defaultFilterAllDentists);
      bool hasCaseSearch = !string.IsNullOrEmpty(this._currentCaseSearch) && !this._currentCaseSearch.Equals(SiCActionItemsModel._defaultCaseSearch?.ToLowerInvariant());
      if (hasDentistFilter)
        dentistFilter = item => ((SiCActionItemViewModel) item).PatientInfo.Dentist.Equals(this._selectedDentistFilter);
      if (hasCaseSearch)
        searchFilter = item =>
        {
          SiCActionItemViewModel actionItemViewModel = (SiCActionItemViewModel) item;
          // A row passes if any of eight fields contains the search text. For example, "12"
          // matches a row whose CreatedAt text contains "12".
          return actionItemViewModel.CaseInfo.Casename.ToLowerInvariant().Contains(this._currentCaseSearch) || actionItemViewModel.StepName.ToLowerInvariant().Contains(this._currentCaseSearch) || actionItemViewModel.PatientInfo.Dentist.ToLowerInvariant().Contains(this._currentCaseSearch) || actionItemViewModel.PatientInfo.ExtID.ToLowerInvariant().Contains(this._currentCaseSearch) || actionItemViewModel.PatientInfo.DateOfBirth.ToLowerInvariant().Contains(this._currentCaseSearch) || actionItemViewModel.PatientFullname.ToLowerInvariant().Contains(this._currentCaseSearch) || actionItemViewModel.CreatedAt.ToLowerInvariant().Contains(this._currentCaseSearch) || actionItemViewModel.ModifiedAt.ToLowerInvariant().Contains(this._currentCaseSearch);
        };
      Predicate<object> predicate = null;
      // With both filters active they are combined with AND; with neither, Filter is set to null
      // and every row is shown.
      if (hasDentistFilter & hasCaseSearch)
        predicate = item => dentistFilter(item) && searchFilter(item);
      else if (hasDentistFilter)
        predicate = dentistFilter;
      else if (hasCaseSearch)
        predicate = searchFilter;
      this._actionItemsView.Filter = predicate;
    }

    private void SelectItem(string caseID, bool selected)
    {
      if (selected)
      {
        // Every row with a different case ID is deselected, and the matching row becomes
        // SelectedActionItem without its IsSelected being set here. If the same case ID appears
        // twice, the last match wins.
        foreach (SiCActionItemViewModel actionItemViewModel in (Collection<SiISelectionListItem>) this.Items)
        {
          if (!actionItemViewModel.CaseInfo.CaseID.Equals(caseID))
          {
            actionItemViewModel.IsSelected = false;
          }
          else
          {
            this.SelectedActionItem = actionItemViewModel;
          }
        }
      }
      else
      {
        // Deselecting clears SelectedActionItem only when it currently holds that case ID.
        if (this.SelectedActionItem == null || !(this.SelectedActionItem.CaseInfo.CaseID == caseID))
          return;
        this.SelectedActionItem = null;
      }
    }

    //for user arrow selection
    private bool SelectNextEnabledItem(int indexStart, bool directionPositive)
    {
      // Disabled rows are skipped one at a time by recursion in the same direction. From index 2
      // moving down, with row 3 disabled and row 4 enabled, row 4 is selected. An index outside
      // the view, or an item that is not a row view model, returns false and leaves the selection
      // unchanged.
      int intToSelect = directionPositive ? indexStart + 1 : indexStart - 1;
      if (intToSelect > -1 && intToSelect < _actionItemsView.Count)
      {
        SiCActionItemViewModel selectedItem = _actionItemsView.GetItemAt(intToSelect) as SiCActionItemViewModel;
        if (selectedItem != null)
        {
          if (selectedItem.IsEnabled)
          {
            SelectedActionItem = selectedItem;
            return true;
          }
          else
          {
            //Wenn Item nicht enabled, versuche nächstes
            return SelectNextEnabledItem(intToSelect, directionPositive);
          }
        }
      }
      return false;
    }

        #endregion

        #region Private Member

        /// <summary>
        /// Returns first match of SiCActionItemViewModel by CaseID.
        /// </summary>
        private SiCActionItemViewModel GetActionItemViewModelByID(string caseID)
    {
      // Returns null when no row has the case ID.
      return this.Items.Cast<SiCActionItemViewModel>().FirstOrDefault<SiCActionItemViewModel>(actionItemModel =>
      {
        if (actionItemModel != null)
          return actionItemModel.CaseInfo.CaseID == caseID;
        return false;
      });
    }

    private void SendSelectionClickMessage(SiESelectionClickType selectionClickType)
    {
      // SelectedActionItem and its CaseInfo must be non-null here; the CanExecute handlers and the
      // selection handler check this before calling. isSelected is always sent as true, whatever
      // the click type.
      SiSMessageWFASelectionListData selectionListData = new SiSMessageWFASelectionListData();
      bool? nullable = new bool?(true);
      selectionListData.isSelected = nullable;
      selectionListData.m_sCaseID = this.SelectedActionItem.CaseInfo.CaseID;
      selectionListData.selectionClickType = selectionClickType;
      selectionListData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.ActionItemList);
      SiCSelectionListManager.Instance.Send(selectionListData);
    }

    private void ResetList()
    {
      // The rows are always cleared. The dentist list and view filter are cleared only when no
      // grid selection has just happened.
      this.Items.Clear();
      if (this._hasSelectionRecentlyChanged)
        return;
      this.DentistsFilterList?.Clear();
      this.ActionItemsView.Filter = null;
    }

    #endregion

    #region Overrides

    protected override SiISelectionListItem CreateItemModel(SiSActionItemInfo info)
    {
      // A blank row is returned; the info argument is not read here.
      return new SiCActionItemViewModel();
    }

    protected override SiISelectionListItem GetItemModel(SiSActionItemInfo info)
    {
      // Existing rows are matched only by the case ID of the incoming record.
      return this.GetActionItemViewModelByID(info.m_CaseInfo.m_sCaseID);
    }

    protected override void OnItemAdded(SiSActionItemInfo info, SiISelectionListItem itemModel)
    {
      base.OnItemAdded(info, itemModel);
      // Adding any row makes the list visible; a record without a selected flag leaves the current
      // selection as it is.
      this.IsVisible = true;
      bool? isSelected = info.isSelected;
      if (!isSelected.HasValue)
        return;
      this.SelectItem(info.m_CaseInfo.m_sCaseID, isSelected.Value);
    }

    protected override void OnItemUpdated(SiSActionItemInfo info, SiISelectionListItem itemModel)
    {
      base.OnItemUpdated(info, itemModel);
      bool? isSelected = info.isSelected;
      if (!isSelected.HasValue)
        return;
      this.SelectItem(info.m_CaseInfo.m_sCaseID, isSelected.Value);
    }

    protected override void OnItemRemoved(SiSActionItemInfo info, SiISelectionListItem itemModel)
    {
      base.OnItemRemoved(info, itemModel);
      // A removed row's case ID is deselected if it was selected, and then SiCActionItems
      // recomputes the list visibility.
      this.SelectItem(info.m_CaseInfo.m_sCaseID, false);
      SiCActionItems.Instance.SetListVisibility();
    }

    protected override void OnItemsCleared()
    {
      base.OnItemsCleared();
      // The list is reset before the selection is cleared and the view is refreshed, so the empty,
      // possibly unfiltered view is what gets redrawn.
      this.ResetList();
      this.SelectedActionItem = null;
      this.IsVisible = false;
      this.ActionItemsView.Refresh();
      SiCActionItems.Instance.SetListVisibility();
    }

    public override bool ShowOnCrystalLayer()
    {
      return false;
    }

    public void ListUpdateStarted()
    {
      this.ResetList();
    }

    public void ListUpdateCompleted()
    {
      SiCActionItems.Instance.SetListVisibility();
      // With nothing selected the preview is closed, because the preview commands need a selected
      // row.
      if (this.SelectedActionItem == null)
        this.DoCasePreview = false;
      this.ActionItemsView.Refresh();
      if (!this._hasSelectionRecentlyChanged)
      {
        List<string> dentistNames = new List<string>();
        bool hasUnknownDentist = false;
        string selectedDentistFilter = this.SelectedDentistFilter;
        // The dentist choices are rebuilt from the rows: distinct names sorted, the unknown
        // placeholder placed next, and the all-dentists entry at the top. Dentists "B", "---",
        // "A", "B" give: all-dentists, "---", "A", "B".
        foreach (SiCActionItemViewModel actionItemViewModel in (Collection<SiISelectionListItem>) this.Items)
        {
          if (!dentistNames.Contains(actionItemViewModel.PatientInfo.Dentist))
          {
            if (actionItemViewModel.PatientInfo.Dentist != SiCActionItemsModel._placeholderFilterDentistUnknown)
              dentistNames.Add(actionItemViewModel.PatientInfo.Dentist);
            else
              hasUnknownDentist = true;
          }
        }
        List<string> filterList = dentistNames.OrderBy<string, string>(x => x).ToList<string>();
        if (hasUnknownDentist)
          filterList.Insert(0, SiCActionItemsModel._placeholderFilterDentistUnknown);
        filterList.Insert(0, SiCActionItemsModel._defaultFilterAllDentists);
        this.DentistsFilterList = filterList;
        // The earlier dentist choice is restored only when the mode differs from the previous one
        // and the new list still contains it; its setter reapplies the filter, and the next line
        // applies it again either way.
        if (this._previousMode != this.SelectedListMode && filterList.Contains(selectedDentistFilter))
          this.SelectedDentistFilter = selectedDentistFilter;
        this.UpdateActionItemsFilter();
      }
      this._hasSelectionRecentlyChanged = false;
    }

    public void UpdateOptionalParameters(Dictionary<string, string> parameters)
    {
      bool result;
      // A missing key or text that is not a boolean ("true" and "False" parse, case-insensitively)
      // leaves the wait layer unchanged.
      if (!parameters.ContainsKey("IsWaitLayerVisible") || !bool.TryParse(parameters["IsWaitLayerVisible"], out result))
        return;
      if (result)
        this.SetCurrentValue(SiCActionItemsModel.WaitLayerVisibilityProperty, Visibility.Visible);
      else
        this.SetCurrentValue(SiCActionItemsModel.WaitLayerVisibilityProperty, Visibility.Collapsed);
    }

        #endregion
    }
}
