using VelleVan.Consts;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.SidePanel.Content;
using FenraNo;
using FenraNo.Automation;
using FenraNo.Commands;
using FenraNo.Manager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using ElteLix.ViewModel.SidePanel;


namespace SiCommonGUI.ViewModel.SidePanel {
  /// <summary>
  /// This ViewModel manages one instance of a Evvovik SidePanel. It is more than a pure ViewModel for UI purposes. It also handles the
  /// behaviour and offers SiCSidePanelContentViewModel to control the SidePanels state from the outside.
  /// Corresponding ViewModel classes are: SiCSidePanelContentViewModel, SiCStackedItemsViewModel, SiCSidePanelItemViewModel(s), SidePanelSubContentViewModel.
  /// </summary>
  [DebuggerDisplay("SiCSidePanelViewModel(SelectionTarget={SelectionTarget}, IsOpen={IsOpen}, Content={Content})")]
  public class SiCSidePanelViewModel : SiCViewModelBase, IComparable<SiCSidePanelViewModel>, IComparable, SiIAutomationIdProvider {
    #region Fields & Old RegKeys
    private static readonly string _regKeyIsOpen = "{0}_IsOpen";
    private static readonly string _regKeyIsCompactView = "{0}_IsCompactView";
    private static readonly string _regKeyDockingState = "{0}_DockingState";
    private static readonly string _regKeyDockingLocation = "{0}_DockingLocation";
    private static readonly string _regKeyFloatingLocationX = "{0}_FloatingLocationX";
    private static readonly string _regKeyFloatingLocationY = "{0}_FloatingLocationY";
    private static readonly string _regKeyFloatingSizeWidth = "{0}_FloatingSizeWidth";
    private static readonly string _regKeyFloatingSizeHeight = "{0}_FloatingSizeHeight";
    private static readonly string _regKeyUserDefinedSizeWidth = "{0}_UserDefinedSizeWidth";
    private static readonly string _regKeyUserDefinedSizeHeight = "{0}_UserDefinedSizeHeight";
    private static readonly string _regKeyDockedVerticalOffset = "{0}_DockedVerticalOffset";
    private static readonly int _intNullValue = int.MaxValue;
    private static readonly int _defaultSortIndex = int.MaxValue;

    private static bool _isGlobalLoadingPosition;
    private SiCSidePanelContentViewModel _content;
    private bool _isOpen;
    private bool _isFloating;
    private ICommand _openCloseCommand;
    private ICommand _compactViewCommand;
    private double? _dockedVerticalOffset;
    private Point? _floatingLocation;
    private Size? _floatingSize;
    private Size? _userDefinedSize;
    private SiSSidePanelOptions _options;
    private bool _isLoadingPosition;
    private bool _isSavingPosition;
    private bool _isCompactView;
    private string _toolTipCompactView;
    private ESubsystemMap _lastSubsystem;
    private SiCSidePanelPositioner _positioner;
    private bool _canUseAutoSize;
    private const int ITEM_HEIGHT = 60;
    private const int HEADER_HEIGHT = 50;
    #endregion

    #region Properties

    #region DependencyProperties
    public static readonly DependencyProperty IsFocusedPanelProperty =
      DependencyProperty.Register("IsFocusedPanel", typeof(bool), typeof(SiCSidePanelViewModel),
      new FrameworkPropertyMetadata(true, IsFocusedPanelPropertyChanged));
    [Browsable(true), Category("Evvovik"), Description("Gibt an ob das SidePanel im Focus des Nutzers ist")]
    public bool IsFocusedPanel {
      get { return (bool)GetValue(IsFocusedPanelProperty); }
      set { SetValue(IsFocusedPanelProperty, value); }
    }
    private static void IsFocusedPanelPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
      var viewModel = sender as SiCSidePanelViewModel;
      if (viewModel != null && viewModel.Content != null) {
        // Losing focus puts the content into its idle state. Gaining focus does nothing here.
        if (!viewModel.IsFocusedPanel) { //if panel lost focus set it to idle
          viewModel.Content.HandleFocusLost();
        }
      }
    }

    public static readonly DependencyProperty MinWindowHeightProperty =
      DependencyProperty.Register("MinWindowHeight", typeof(double), typeof(SiCSidePanelViewModel),
      new FrameworkPropertyMetadata(0d));
    [Browsable(true), Category("Evvovik"), Description("Minimale Fensterhöhe. Nur für eST_SidePanelAdminIndications und eST_SidePanelCaseDetailsList")]
    public double MinWindowHeight {
      get { return (double)GetValue(MinWindowHeightProperty); }
      set { SetValue(MinWindowHeightProperty, value); }
    }

    public static readonly DependencyProperty MaxWindowHeightProperty =
      DependencyProperty.Register("MaxWindowHeight", typeof(double), typeof(SiCSidePanelViewModel),
      new FrameworkPropertyMetadata(0d));
    [Browsable(true), Category("Evvovik"), Description("Maximale Fensterhöhe. Nur für eST_SidePanelAdminIndications")]
    public double MaxWindowHeight {
      get { return (double)GetValue(MaxWindowHeightProperty); }
      set { SetValue(MaxWindowHeightProperty, value); }
    }

    public static readonly DependencyProperty HasTwoColumnsProperty =
      DependencyProperty.Register("HasTwoColumns", typeof(bool), typeof(SiCSidePanelViewModel),
      new FrameworkPropertyMetadata(false));
    /// <summary>
    /// does this SidePanel have two Columns
    /// </summary>
    [Browsable(true), Category("Evvovik"), Description("True wenn das SidePanel SubContent hat.")]
    public bool HasTwoColumns {
      get { return (bool)GetValue(HasTwoColumnsProperty); }
      set { SetValue(HasTwoColumnsProperty, value); }
    }
    #endregion

    #region Public
    /// <summary>
    /// The SidePanelContentViewModel for the current SidePanel.
    /// </summary>
    public SiCSidePanelContentViewModel Content {
      get {
        return _content;
      }
      set {
        if (value != _content) {
          SiCSidePanelContentViewModel oldContent = _content;
          SetField(ref _content, value, "Content");

          HandleContentChanged(oldContent, _content);
        }
      }
    }

    /// <summary>
    /// The SelectionTarget of the current SidePanel.
    /// </summary>
    public SiESelectionTarget SelectionTarget {
      get {
        if (Content == null || Content.GuiElementKey == null) {
          return SiESelectionTarget.eST_NONE;
        }

        return Content.GuiElementKey.GetTarget();
      }
    }

    /// <summary>
    /// The header for the SidePanel.
    /// </summary>
    public string Header {
      get {
        // Header line breaks are replaced with spaces so the header stays on one line.
        // Environment.NewLine is replaced first so that "\r\n" becomes one space, not two.
        string sResourceKey = GetResourceKey(_options.m_sHeaderResourceKey, _options.m_aHeaderResourceKeyArguments);
        string sHeader = SiCSidePanelHelper.GetApplicationStringResource(sResourceKey);
        if (_options.m_aHeaderArguments != null && _options.m_aHeaderArguments.Any()) {
          // are there formatting or normal arguments?
          IEnumerable<string> formattingArguments = GetArgumentValues(_options.m_aHeaderArguments);
          sHeader = string.Format(sHeader, formattingArguments.ToArray());
        }

        sHeader = sHeader.Replace(Environment.NewLine, " ");
        sHeader = sHeader.Replace('\n', ' ');
        sHeader = sHeader.Replace('\r', ' ');
        return sHeader;
      }
    }

    /// <summary>
    /// The icon for the SidePanel.
    /// </summary>
    public object Icon {
      get {
        string resourceKey = GetResourceKey(_options.m_sIconResourceKey, _options.m_aIconResourceKeyArguments);
        return SiCSidePanelHelper.GetApplicationImageResource(resourceKey);
      }
    }

    /// <summary>
    /// The Geometry used to display the SidePanel Icon
    /// </summary>
    public Geometry IconGeometry
    {
      get {
        //FLAT_ standing for Geometry Strings stored in the SiCommonResources/Graphics/FlatGeometryCollection.xaml,
        //whereas IDI_ stands for Icons with extension *.ico .
        string resourceKey = GetResourceKey(_options.m_sIconResourceKey, _options.m_aIconResourceKeyArguments).Replace("IDI_", "FLAT_");
        Geometry geometry = SiCSidePanelHelper.GetApplicationGeometryResource(resourceKey);
        return geometry;
      }
    }
    /// <summary>
    /// Can the SidePanel be minimized?
    /// </summary>
    public bool CanBeMinimized {
      get {
        // An unset flag means "allowed". CanBeCompactView, unlike these, defaults to false.
        return !_options.m_tsCanBeClosed.HasValue || _options.m_tsCanBeClosed.Value;
      }
    }

    /// <summary>
    /// Visibility of the SidePanel-Minimize-Button in dependency on
    ///   * CanBeMinimized
    ///   * Configuration.SidePanelConfiguration.MinimizeButtonVisibility
    ///   * DDS transfer mode on / off
    /// </summary>
    public Visibility MinimizeVisibility {
      get {
        bool ddsTreatWithConnectionError = (SelectionTarget == SiESelectionTarget.eST_SidePanelDDSTransferCase
          && SiCStepMenuManager.Instance.SelectedStepMenuItem == SiEMenuItemFunction.eMIF_DDS_Transfer_ConnectionError);

        bool ddsConnectionErrorNotResolved = (SelectionTarget == SiESelectionTarget.eST_SidePanelDDSWifiConnection);

        Visibility minimizeButtonVisibility = SiCConfigurationManager.Instance.Configuration.SidePanelConfiguration.MinimizeButtonVisibility(
          CanBeMinimized, ddsTreatWithConnectionError, ddsConnectionErrorNotResolved);

        return minimizeButtonVisibility;
      }
    }

    /// <summary>
    /// Allows the SidePanel to collapse its width
    /// Example: In HomePage context you see title and icon; in convince context you do see only the icon
    /// </summary>
    public bool CanBeCompactView {
      get {
        return _options.m_tsCanBeCompactView.HasValue && _options.m_tsCanBeCompactView.Value;
      }
    }
    /// <summary>
    /// Can the SidePanel be moved between docked and floating?
    /// </summary>
    public bool CanBeMoved {
      get {
        return !_options.m_tsCanBeMoved.HasValue || _options.m_tsCanBeMoved.Value;
      }
    }
    /// <summary>
    /// Can the floating SidePanel be moved outside the main window?
    /// </summary>
    public bool CanBeMovedOutsideMainWindow {
      get {
        return !_options.m_tsCanBeMovedOutsideMainWindow.HasValue || _options.m_tsCanBeMovedOutsideMainWindow.Value;
      }
    }
    /// <summary>
    /// Is the SidePanel Background blurred according to SidePanelConfiguration.xml
    /// </summary>
    public bool HasBlurredBackground {
      get {
        return SiCConfigurationManager.Instance.Configuration.SidePanelConfiguration.HasBlurredBackground;
      }
    }
    /// <summary>
    /// Width of the dock area according to SidePanelConfiguration.xml
    /// </summary>
    public static double DockAreaWidth {
      get {
        return SiCConfigurationManager.Instance.Configuration.SidePanelConfiguration.DockAreaWidth;
      }
    }
    /// <summary>
    /// Can the SidePanel be docked?
    /// </summary>
    public bool CanBeDocked {
      get {
        return !_options.m_tsCanBeDocked.HasValue || _options.m_tsCanBeDocked.Value;
      }
    }
    /// <summary>
    /// Index used (by <see cref="SiCSidePanelManager"/>) to sort this view model compared to its siblings
    /// </summary>
    public int SortIndex {
      get {
        if (_options == null) {
          return _defaultSortIndex;
        }

        return _options.m_iSortIndex;
      }
      private set {
        if (_options != null) {
          _options.m_iSortIndex = value;
          OnPropertyChanged("SortIndex");
        }
      }
    }

    /// <summary>
    /// ICommand for toggling the IsOpen property.
    /// </summary>
    public ICommand OpenCloseCommand {
      get {
        if (_openCloseCommand == null) {
          _openCloseCommand = new SiCRelayCommand(ExecuteOpenCloseCommand, CanExecuteOpenCloseCommand);
        }
        return _openCloseCommand;
      }
    }
    private void ExecuteOpenCloseCommand(object parameter) {
      if (!CanExecuteOpenCloseCommand(parameter)) {
        return;
      }

      IsOpen = !IsOpen;
    }
    private bool CanExecuteOpenCloseCommand(object parameter) {
      if (SiCKeyboardManager.Instance.IsLocked) {
        return false;
      }

      // An open panel can only be closed when it can be minimized, and nothing can toggle while
      // the keyboard is locked.
      return !IsOpen || CanBeMinimized;
    }

    /// <summary>
    /// ICommand to directly switch the SidePanel to and from <see cref="IsCompactView"/>.
    /// </summary>
    public ICommand CompactViewCommand {
      get {
        if (_compactViewCommand == null) {
          _compactViewCommand = new SiCRelayCommand(ExecuteCompactViewCommand, CanExecuteCompactViewCommand);
        }
        return _compactViewCommand;
      }
    }
    private void ExecuteCompactViewCommand(object parameter) {
      if (!CanExecuteCompactViewCommand(parameter)) {
        return;
      }

      // This allows the auto-size reset in IsCompactView. Any FloatingSize change clears it again.
      _canUseAutoSize = true;
      IsCompactView = !IsCompactView;
    }
    private bool CanExecuteCompactViewCommand(object parameter) {
      // Leaving compact view is always allowed, even when compact view is no longer permitted.
      if (IsCompactView) {
        return true;
      }

      return CanBeCompactView;
    }

    public string AutomationId {
      get {
        return GetSidePanelName();
      }
    }

    /// <summary>
    /// True if the SidePanel is expanded.
    /// </summary>
    public bool IsOpen {
      get {
        return _isOpen;
      }
      set {
        if (SetField(ref _isOpen, value, "IsOpen")) {
          HandleIsOpenChanged();
          OnIsOpenChanged();
        }
      }
    }

    /// <summary>
    /// True if the SidePanel is in <see cref="IsCompactView"/> mode.
    /// </summary>
    public bool IsCompactView {
      get {
        return _isCompactView;
      }
      set {
        // The value is saved only when it really changed. The content and the auto-size reset
        // below still run on every set.
        if (SetField(ref _isCompactView, value, "IsCompactView")) {
          SaveIsCompactView();
          InvalidateToolTipCompactView();
        }

        if (_content != null) {
          _content.IsCompactView = _isCompactView;
        }

        // When the user switches to compact view through the command, the stored sizes are
        // cleared, so the compact panel sizes itself to its content.
        if (_isCompactView && _canUseAutoSize) {
          FloatingSize = null;
          UserDefinedSize = null;
          _canUseAutoSize = false;
        }
      }
    }

    /// <summary>
    /// Represents the human readable tooltip that is related to the <see cref="IsCompactView"/> state.
    /// </summary>
    public string ToolTipCompactView {
      get {
        return _toolTipCompactView;
      }
      set {
        SetField(ref _toolTipCompactView, value, "ToolTipCompactView");
      }
    }

    /// <summary>
    /// True if the floating panel.
    /// </summary>
    public bool IsFloating {
      get {
        return _isFloating;
      }
      set {
        if (SetField(ref _isFloating, value, "IsFloating")) {
          OnPropertyChanged("IsDocked");
        }
      }
    }

    /// <summary>
    /// Opposite value of IsFloating.
    /// </summary>
    public bool IsDocked {
      get {
        return !IsFloating;
      }
      set {
        IsFloating = !value;
      }
    }

    /// <summary>
    /// Vertical offset (in percentage) of the docked SidePanel.
    /// </summary>
    public double? DockedVerticalOffset {
      get {
        return _dockedVerticalOffset;
      }
      set {
        if (SetField(ref _dockedVerticalOffset, value, "DockedVerticalOffset")) {
          HandleDockedVerticalOffsetChanged();
        }
      }
    }

    /// <summary>
    /// Top-left location of the floating SidePanel.
    /// </summary>
    public Point? FloatingLocation {
      get {
        return _floatingLocation;
      }
      set {
        if (SetField(ref _floatingLocation, value, "FloatingLocation")) {
          HandleFloatingLocationChanged();
        }
      }
    }

    /// <summary>
    /// Dimension of the floating SidePanel.
    /// </summary>
    public Size? FloatingSize {
      get {
        return _floatingSize;
      }
      set {
        if (SetField(ref _floatingSize, value, "FloatingSize")) {
          HandleFloatingSizeChanged();
          // After every size change, a later compact toggle must be set again by the command
          // before it clears the sizes.
          _canUseAutoSize = false;
        }
      }
    }

    /// <summary>
    /// Size of relocatable Items defined by the user (by resizing the grip)
    /// </summary>
    public Size? UserDefinedSize {
      get {
        return _userDefinedSize;
      }
      set {
        if (SetField(ref _userDefinedSize, value, "UserDefinedSize")) {
          HandleUserDefinedSizeChanged();
        }
      }
    }

    /// <summary>
    /// Shortcut for Opening the SidePanel.
    /// </summary>
    public SiCKeyGesture Shortcut {
      get {
        // It is not useful to use a cached readonly static "KeyDictionary". (Because of later added custom shortcuts).
        return SiCShortcutManager.Instance.GetGestureForKey(SelectionTarget);
      }
    }
    #endregion

    #endregion

    #region Events
    /// <summary>
    /// Raised when IsOpen gets changed.
    /// </summary>
    public event EventHandler IsOpenChanged;
    /// <summary>
    /// Raises the IsOpenChanged event.
    /// </summary>
    protected virtual void OnIsOpenChanged() {
      if (IsOpenChanged != null) {
        IsOpenChanged(this, EventArgs.Empty);
      }
    }
    #endregion

    #region Construction & cleanup
    /// <summary>
    /// Initializes a new instance of the <see cref="SiCSidePanelViewModel"/> class.
    /// </summary>
    /// <param name="contentVM"><see cref="SiCSidePanelContentViewModel"/></param>
    public SiCSidePanelViewModel(SiCSidePanelContentViewModel contentVM) {
      // The options must exist before Content is set, because HandleContentChanged reads them
      // through Header, CanBeMinimized and the load methods.
      _options = new SiSSidePanelOptions();
      // At this point SelectionTarget is still eST_NONE. HandleContentChanged updates the
      // positioner's target afterwards.
      _positioner = SiCConfigurationManager.Instance.Configuration.SidePanelConfiguration.GetPositioner(_options, SelectionTarget);

      _lastSubsystem = SiCWFLevel1States.Instance.ActiveSubsystem;

      Content = contentVM;

      RegisterForActiveSubsystemChanged();
      RegisterForSelectedStepMenuItemChanged();

      // Defaults are applied after the content is assigned. They are built from the panel name,
      // which depends on SelectionTarget.
      CreateDefaultOptions();
    }

    /// <summary>
    /// Unregisters event handlers, calls the cleanup function of the <see cref="Content"/> and for the keyboard-shortcut manager.
    /// </summary>
    public virtual void Cleanup() {
      UnregisterFromActiveSubsystemChanged();
      UnregisterFromSelectedStepMenuItemChanged();
      UnregisterKeyboardShortcut();

      if (Content != null) {
        Content.OpenOrCloseRequested -= Content_OpenOrCloseRequested;
        Content.PropertyChanged -= Content_PropertyChanged;
        Content.Cleanup();
      }
    }
    #endregion


    #region Methods (public)
    /// <summary>
    /// Applies new options for the individual behaviour of the current SidePanel.
    /// </summary>
    /// <param name="options"><see cref="SiSSidePanelOptions"/></param>
    public void ApplyOptions(SiSSidePanelOptions options) {
      // Only values that are set in options override the current ones: a null or empty string, an
      // empty list, a negative number or None leaves the existing setting unchanged.
      if (options == null) {
        return;
      }

      bool headerChanged = false;
      bool iconChanged = false;
      if (!string.IsNullOrEmpty(options.m_sHeaderResourceKey)
            && !options.m_sHeaderResourceKey.IsIgnore()) {
        _options.m_sHeaderResourceKey = options.m_sHeaderResourceKey;
        headerChanged = true;
      }
      if (options.m_aHeaderResourceKeyArguments != null && options.m_aHeaderResourceKeyArguments.Any()) {
        _options.m_aHeaderResourceKeyArguments = new List<SiSArgumentData>(options.m_aHeaderResourceKeyArguments);
        headerChanged = true;
      }
      if (options.m_aHeaderArguments != null && options.m_aHeaderArguments.Any()) {
        _options.m_aHeaderArguments = new List<SiSArgumentData>(options.m_aHeaderArguments);
        headerChanged = true;
      }
      if (headerChanged) {
        OnPropertyChanged("Header");
      }

      if (!string.IsNullOrEmpty(options.m_sIconResourceKey)
            && !options.m_sIconResourceKey.IsIgnore()) {
        _options.m_sIconResourceKey = options.m_sIconResourceKey;
        iconChanged = true;
      }
      if (options.m_aIconResourceKeyArguments != null && options.m_aIconResourceKeyArguments.Any()) {
        _options.m_aIconResourceKeyArguments = new List<SiSArgumentData>(options.m_aIconResourceKeyArguments);
        iconChanged = true;
      }
      if (iconChanged) {
        OnPropertyChanged("Icon");
      }

      if (options.m_iSortIndex >= 0) {
        SortIndex = options.m_iSortIndex;
      }

      bool foundOptionChange = false;

      #region Forced values
      if (options.m_eForcedDockingState != SiESidePanelDockingState.None) {
        _options.m_eForcedDockingState = options.m_eForcedDockingState;
        foundOptionChange = true;
      }
      // Forced floating coordinates are taken only while the forced state is Floating.
      if (_options.m_eForcedDockingState == SiESidePanelDockingState.Floating) { // forced value for floating position (only relevant if state is Floating)
        if (options.m_iForcedFloatingPositionX >= 0) {
          _options.m_iForcedFloatingPositionX = options.m_iForcedFloatingPositionX;
          foundOptionChange = true;
        }

        if (options.m_iForcedFloatingPositionY >= 0) {
          _options.m_iForcedFloatingPositionY = options.m_iForcedFloatingPositionY;
          foundOptionChange = true;
        }
      }
      #endregion Forced values

      #region Default values
      if (options.m_eDefaultDockingState != SiESidePanelDockingState.None) {
        _options.m_eDefaultDockingState = options.m_eDefaultDockingState;
      }
      if (_options.m_eDefaultDockingState == SiESidePanelDockingState.Floating || _options.m_eForcedDockingState == SiESidePanelDockingState.Floating) { // default value for floating position (only relevant if state is Floating)
        if (options.m_iDefaultFloatingPositionX >= 0) {
          _options.m_iDefaultFloatingPositionX = options.m_iDefaultFloatingPositionX;
        }

        if (options.m_iDefaultFloatingPositionY >= 0) {
          _options.m_iDefaultFloatingPositionY = options.m_iDefaultFloatingPositionY;
        }
      } else { // reset to avoid problems with previous options
        _options.m_iDefaultFloatingPositionX = -1;
        _options.m_iDefaultFloatingPositionY = -1;
      }
      #endregion Default values

      #region Simple option settings
      if (options.m_tsCanBeClosed.HasValue) { // force special settings (independent of AppConfig.xml) to prevent or allow closing
        _options.m_tsCanBeClosed = options.m_tsCanBeClosed;
        OnPropertyChanged("CanBeMinimized");
        OnPropertyChanged("MinimizeVisibility");
      }

      if (options.m_tsCanBeCompactView.HasValue) {
        _options.m_tsCanBeCompactView = options.m_tsCanBeCompactView;
        OnPropertyChanged("CanBeCompactView");
        LoadIsCompactView();
      }

      if (options.m_tsCanBeMoved.HasValue) {
        _options.m_tsCanBeMoved = options.m_tsCanBeMoved;
        OnPropertyChanged("CanBeMoved");
      }

      if (options.m_tsCanBeMovedOutsideMainWindow.HasValue) {
        _options.m_tsCanBeMovedOutsideMainWindow = options.m_tsCanBeMovedOutsideMainWindow;
        OnPropertyChanged("CanBeMovedOutsideMainWindow");
      }

      if (options.m_tsCanBeDocked.HasValue) { // force special settings (independent of AppConfig.xml) to prevent or enable docking state changes
        _options.m_tsCanBeDocked = options.m_tsCanBeDocked;
        OnPropertyChanged("CanBeDocked");
      }

      // always do this here also if we do not enter "if (options.m_tsCanBeDocked.HasValue)".
      // The default value is a global setting that is only adjusted through changes to the app config.
      if (!_options.m_tsCanBeDocked.GetValueOrDefault(false)) { // force docking value to floating
        _options.m_eDefaultDockingState = SiESidePanelDockingState.Floating;
        _options.m_eForcedDockingState = SiESidePanelDockingState.Floating;
      }
      #endregion Simple option settings

      #region Force all
      // Opening triggers LoadSidePanelPosition through HandleIsOpenChanged, so the explicit reload
      // below is skipped.
      if (options.m_bForceOpen && !IsOpen) {
        IsOpen = true;
        return; // return because we load the position when the side panel get opened
      } else if (options.m_bForceClose && IsOpen) {
        IsOpen = false;
        return; // return because we load the position when the side panel get opened
      }
      #endregion Force all

      // Forced docking or floating values take effect right away only if the panel is already
      // open. Otherwise they are applied on the next load.
      if (foundOptionChange && IsOpen) {
        LoadSidePanelPosition();
      }
    }

    public override string ToString() {
      return String.Format("SiCSidePanelViewModel[SelectionTarget={0}]", SelectionTarget);
    }
    #endregion
    #region Methods (private)
    #region Change handlers
    protected virtual void HandleContentChanged(SiCSidePanelContentViewModel oldContent, SiCSidePanelContentViewModel newContent) {
      OnPropertyChanged("SelectionTarget");
      OnPropertyChanged("Header");
      OnPropertyChanged("Icon");
      OnPropertyChanged("CanBeMinimized");
      OnPropertyChanged("AutomationId");

      if (newContent != null) {
        newContent.OpenOrCloseRequested += Content_OpenOrCloseRequested;
        newContent.PropertyChanged += Content_PropertyChanged;

        UpdateKeyboardShortcutRegistration();
      }

      if (oldContent != null) {
        // The old shortcut is removed by the old content's target, since SelectionTarget already
        // refers to the new content.
        UnregisterKeyboardShortcut(oldContent.GuiElementKey.GetTarget());

        oldContent.OpenOrCloseRequested -= Content_OpenOrCloseRequested;
        oldContent.PropertyChanged -= Content_PropertyChanged;
        oldContent.Cleanup();
      }

      _positioner.SelectionTarget = SelectionTarget;
      // load only these settings from user config if this side panel was not defined in the DefaultSidePanelConfiguration.xml
      if (!SiCSidePanelManager.IsAdminSidePanel(SelectionTarget, false)) {
        LoadIsOpen();
        LoadIsCompactView();
      }

      if (IsOpen) {
        LoadSidePanelPosition();
      }
    }
    protected virtual void HandleIsOpenChanged() {
      if (IsOpen) {
        // On opening, the stored position is loaded first. The save afterwards then writes
        // consistent values, because the loading flags are cleared by that point.
        LoadSidePanelPosition();
        LoadFloatingSize();
      }
      SaveSidePanelPosition(); // save so there exist valid registry features if a side panel never got open yet
    }
    protected virtual void HandleDockedVerticalOffsetChanged() {
      SaveSidePanelPosition();
    }
    protected virtual void HandleFloatingLocationChanged() {
      SaveSidePanelPosition();
    }
    protected virtual void HandleFloatingSizeChanged() {
      // Size changes are saved only while the panel is open and in the matching mode. The load
      // methods set null or defaults while the panel is closed, and those must not overwrite the
      // stored size.
      if (IsOpen && IsFloating) { // default value is saved in load method; avoid that null-value get saved
        SaveSidePanelPosition();
      }
    }
    protected virtual void HandleUserDefinedSizeChanged() {
      if (IsOpen && IsDocked) { // default value is saved in load method; avoid that null-value get saved
        // A size with NaN components, such as an unmeasured layout, is not saved. A cleared (null)
        // size is saved as "missing".
        if ((UserDefinedSize.HasValue && ((!Double.IsNaN(UserDefinedSize.Value.Width)) && (!Double.IsNaN(UserDefinedSize.Value.Height))))
            || !UserDefinedSize.HasValue) {
          SaveSidePanelPosition();
        }
      }
    }
    protected virtual void HandleFloatingSizeToContentChanged() {
      SaveSidePanelPosition();
    }
    #endregion

    #region Load and save registry/config methods
    private string GetRegistryText(string context, SiESelectionTarget target) {
      // The settings panel on inLab uses a separate key suffix. Values stored under the plain key
      // are therefore ignored for it.
      if (target.Equals(SiESelectionTarget.eST_SidePanelSidePanelSettings)) {
        if(SiCApplicationInformationManager.Instance.Product.Equals(EProduct.eP_inLab)) {
          context += "InLab17"; //the extra 17 is added to force the InLab 17 sidepanel to default for all new and existing users 
        }
      }

      // The key format holds a single placeholder for the target name. For example, "{0}_IsOpen"
      // becomes "<target>_IsOpen".
      return String.Format(context, target.ToString());
    }
    private void RegisterForActiveSubsystemChanged() {
      DependencyPropertyDescriptor desc = DependencyPropertyDescriptor.FromProperty(SiCWFLevel1States.ActiveSubsystemProperty, typeof(SiCWFLevel1States));
      desc.AddValueChanged(SiCWFLevel1States.Instance, HandleSubsystemChanged);
    }
    private void UnregisterFromActiveSubsystemChanged() {
      DependencyPropertyDescriptor desc = DependencyPropertyDescriptor.FromProperty(SiCWFLevel1States.ActiveSubsystemProperty, typeof(SiCWFLevel1States));
      desc.RemoveValueChanged(SiCWFLevel1States.Instance, HandleSubsystemChanged);
    }

    private void RegisterForSelectedStepMenuItemChanged() {
      SiCStepMenuManager.Instance.SelectedStepMenuItemChanged += HandleStepChanged;
    }
    private void UnregisterFromSelectedStepMenuItemChanged() {
      SiCStepMenuManager.Instance.SelectedStepMenuItemChanged -= HandleStepChanged;
    }

    private void HandleSubsystemChanged(object sender, EventArgs e) {

      //keep the panel open if the new subsystem has no relevant steps and had no steps before
      //this happens every time a new case is started
      if (!IsSelectedStepRelevantForPosition()
          || _subsystemsWithoutStepBasedPositions.Contains(_lastSubsystem)) {

        HandleSubsystemOrStepChanged();
      }

      // The previous subsystem must be recorded after the check, because the check reads the old
      // value.
      _lastSubsystem = SiCWFLevel1States.Instance.ActiveSubsystem;
    }

    private void HandleStepChanged(object sender, EventArgs e) {
      if (IsSelectedStepRelevantForPosition()) {
        HandleSubsystemOrStepChanged();
      }
    }

    private void HandleSubsystemOrStepChanged() {
      _cachedConfigSubPath = null; // invalidate the cached config subpath

      // The old value must be captured before LoadIsOpen, which may change it.
      bool wasOpen = IsOpen;
      LoadIsOpen();
      LoadIsCompactView();

      // If LoadIsOpen changed IsOpen, HandleIsOpenChanged has already loaded the position. Loading
      // here only when IsOpen stayed true avoids loading twice.
      if (IsOpen && wasOpen == IsOpen) { // do not load sidepanel position if 'IsOpen' gets changed. In this case a position get loaded in 'HandleIsOpenChanged'
        LoadSidePanelPosition();
      }
    }

    private void Content_PropertyChanged(object sender, PropertyChangedEventArgs e) {
      if (e.PropertyName == "IsVisible") {
        UpdateKeyboardShortcutRegistration();
      }

      // For stacked items, the minimum height grows by 60 per item plus a 50 header. For example,
      // 4 items give 4*60+50 = 290.
      if (Content is SiCStackedItemsViewModel stackedItemsContent) {
        SetCurrentValue(HasTwoColumnsProperty, stackedItemsContent.HasSubContent);

        MinWindowHeight = stackedItemsContent.ItemsCount * ITEM_HEIGHT + HEADER_HEIGHT;
        MaxWindowHeight = _positioner.GetDefaultMaxHeight();
      }
    }
    private void UpdateKeyboardShortcutRegistration() {
      if (Content != null && Content.IsVisible) {
        RegisterKeyboardShortcut();
      } else {
        UnregisterKeyboardShortcut();
      }
    }
    private void RegisterKeyboardShortcut(SiESelectionTarget? selectionTarget = null) {
      if (selectionTarget == null) {
        // use default target
        selectionTarget = SelectionTarget;
      }

      // Unnecessary shortcut registrations result in a memory leak
      if (selectionTarget.Value != SiESelectionTarget.eST_NONE) {
        SiCShortcutManager.Instance.RegisterShortcut(selectionTarget.Value, this.OpenCloseCommand);
      }
      var stackedItems = this.Content as SiCStackedItemsViewModel;
      var itemsView = stackedItems?.MainItemsView;
      if (itemsView != null) {
        // The manage-cases shortcut is registered once at most, even if several restoration items
        // exist.
        foreach (var restoration in itemsView.OfType<Items.SiCExtendedCaseDetailsRestorationViewModel>()) {
          if (restoration != null && SiCShortcutManager.Instance != null) {
            SiCShortcutManager.Instance.RegisterShortcut(SiEShortcutAction.eSA_ManageCases, stackedItems.SelectAllCommand);
            break;
          }
        }
      }
    }
    private void UnregisterKeyboardShortcut(SiESelectionTarget? selectionTarget = null) {
      if (selectionTarget == null) {
        // use default target
        selectionTarget = SelectionTarget;
      }

      if (selectionTarget.Value != SiESelectionTarget.eST_NONE) {
        SiCShortcutManager.Instance.UnregisterShortcut(selectionTarget.Value, this.OpenCloseCommand);
      }
      var stackedItems = this.Content as SiCStackedItemsViewModel;
      var itemsView = stackedItems?.MainItemsView;
      if (itemsView != null) {
        foreach (var restoration in itemsView.OfType<Items.SiCExtendedCaseDetailsRestorationViewModel>()) {
          if (restoration != null && SiCShortcutManager.Instance != null) {
            SiCShortcutManager.Instance.UnregisterShortcut(SiEShortcutAction.eSA_ManageCases, stackedItems.SelectAllCommand);
            break;
          }
        }
      }
    }

    /// <summary>
    /// Loads sidepanel position from configuration.
    /// </summary>
    private void LoadSidePanelPosition() {
      if (SelectionTarget != SiESelectionTarget.eST_NONE) { // is registered side panel
        // Both flags stay set for the whole load, so the setters below cannot trigger
        // SaveSidePanelPosition. If the order of these steps changes, the saved values could be
        // overwritten with partial state.
        _isLoadingPosition = true;
        _isGlobalLoadingPosition = true;

        // The docking state must be loaded first, because it decides which of the location
        // branches below runs.
        LoadDockingState();

        LoadUserDefinedSize();
        LoadFloatingSize();
        if (IsDocked) {
          LoadDockingLocation();
          // Clearing the location that does not apply to the current state keeps bindings from
          // showing stale coordinates from the other mode.
          FloatingLocation = null;

          LoadDockedVerticalOffset();
        } else {
          DockedVerticalOffset = null;

          LoadFloatingLocation();
        }

        _isLoadingPosition = false;
        _isGlobalLoadingPosition = false;
      }
    }

    private void LoadDockingState() {
      SiESidePanelDockingState dockingState;

      // A forced state applies only once and is then reset to None, so later loads fall back to
      // the stored value or the default.
      if (_options.m_eForcedDockingState != SiESidePanelDockingState.None) {
        dockingState = _options.m_eForcedDockingState;
        _options.m_eForcedDockingState = SiESidePanelDockingState.None; // this should be the only situation where this is useful or necessary
      } else {
        SiESidePanelDockingState defaultDockingState = _positioner.GetDefaultDockingState();

        string registryText = GetRegistryText(_regKeyDockingState, SelectionTarget);
        dockingState = GetConfigEnum(registryText, defaultDockingState, _dockingStateMappings);
      }

      // A stored or forced Docked state is ignored when CanBeDocked is false, and the panel floats
      // instead.
      if (dockingState == SiESidePanelDockingState.Docked && CanBeDocked) {
        IsFloating = false;
      } else {
        IsFloating = true;
      }
    }
    private void LoadDockedVerticalOffset() {
      int offset;
      string registryText = GetRegistryText(_regKeyDockedVerticalOffset, SelectionTarget);
      // int.MaxValue marks a missing entry, so a stored 0 is still a valid offset.
      offset = SiCConfigurationManager.Instance.GetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), registryText, _intNullValue); // instead of default value "0" use invalid value to detect missing entries

      if (offset != _intNullValue) {
        // The offset is stored in permille. For example, a stored 250 becomes 0.25.
        DockedVerticalOffset = offset / 1000d; // conversion to percent
      } else {
        DockedVerticalOffset = null;
      }
    }
    private void LoadDockingLocation() {
      // as there are no side panels the user could dock on the right side
      // the following statement has no actual effect to the application
      string registryText = GetRegistryText(_regKeyDockingLocation, SelectionTarget);
      SiESidePanelDockingLocation dockingLocation = GetConfigEnum(registryText, SiESidePanelDockingLocation.Right);
    }
    private void LoadFloatingLocation() {
      int locationX, locationY;

      // several hardcoded exceptions must be considered
      if (_options.m_iForcedFloatingPositionX >= 0) {
        locationX = SiCSidePanelPositioner.ConvertMainWindowCoordToScreenCoord(_options.m_iForcedFloatingPositionX, true);
        _options.m_iForcedFloatingPositionX = -1; // reset
      } else {
        int defaultX = _intNullValue;
        int? defaultValueX = _positioner.GetDefaultFloatingLocationX();
        if (defaultValueX.HasValue) {
          defaultX = defaultValueX.Value;
        }
        string regKey = GetRegistryText(_regKeyFloatingLocationX, SelectionTarget);
        locationX = SiCConfigurationManager.Instance.GetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), regKey, defaultX); // instead of default value "0" use invalid value to detect missing entries
      }

      if (_options.m_iForcedFloatingPositionY >= 0) {
        locationY = SiCSidePanelPositioner.ConvertMainWindowCoordToScreenCoord(_options.m_iForcedFloatingPositionY, false);
        _options.m_iForcedFloatingPositionY = -1; // reset
      } else {
        int defaultY = _intNullValue;
        int? defaultValueY = _positioner.GetDefaultFloatingLocationY(45);
        if (defaultValueY.HasValue) {
          defaultY = defaultValueY.Value;
        }
        string regKey = GetRegistryText(_regKeyFloatingLocationY, SelectionTarget);
        locationY = SiCConfigurationManager.Instance.GetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), regKey, defaultY);
      }

      // The location is set only when both coordinates are known. Otherwise the previous
      // FloatingLocation is kept.
      if (locationX != _intNullValue && locationY != _intNullValue) { // instead of default value "0" use invalid value to detect missing entries
        FloatingLocation = new Point(locationX, locationY);
      }
    }
    private void LoadFloatingSize() {
      string registryText = GetRegistryText(_regKeyFloatingSizeWidth, SelectionTarget);
      int sizeWidth = SiCConfigurationManager.Instance.GetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), registryText, _intNullValue); // instead of default value "0" use invalid value to detect missing entries

      registryText = GetRegistryText(_regKeyFloatingSizeHeight, SelectionTarget);
      int sizeHeight = SiCConfigurationManager.Instance.GetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), registryText, _intNullValue); // instead of default value "0" use invalid value to detect missing entries

      // If either dimension is missing, the positioner default is used for both.
      if (sizeWidth == _intNullValue || sizeHeight == _intNullValue) {
        FloatingSize = _positioner.GetDefaultFloatingSize();
      } else {
        FloatingSize = new Size(sizeWidth, sizeHeight);
      }
    }
    private void LoadUserDefinedSize() {
      string registryText = GetRegistryText(_regKeyUserDefinedSizeWidth, SelectionTarget);
      int sizeWidth = SiCConfigurationManager.Instance.GetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), registryText, _intNullValue); // instead of default value "0" use invalid value to detect missing entries

      registryText = GetRegistryText(_regKeyUserDefinedSizeHeight, SelectionTarget);
      int sizeHeight = SiCConfigurationManager.Instance.GetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), registryText, _intNullValue); // instead of default value "0" use invalid value to detect missing entries

      if (sizeWidth != _intNullValue && sizeHeight != _intNullValue) {
        UserDefinedSize = new Size(sizeWidth, sizeHeight);
        return;
      }

      UserDefinedSize = null;
    }

    private void LoadIsOpen() {
      // AdminSidePanels (for example)
      if (!CanBeMinimized) {
        IsOpen = true;
        return;
      }

      string registryText = GetRegistryText(_regKeyIsOpen, SelectionTarget);
      string invalidValue = "<invalid>";
      string configIsOpen = SiCConfigurationManager.Instance.GetConfigString(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), registryText, invalidValue);
      bool isOpen;
      // A missing or unparsable entry comes back as "<invalid>", so TryParse fails and the
      // positioner default is used.
      if (!bool.TryParse(configIsOpen, out isOpen)) {
        isOpen = _positioner.GetDefaultIsOpen();
      }

      IsOpen = isOpen;
    }
    private void LoadIsCompactView() {
      bool isCompactView;

      if (!CanBeCompactView) {
        isCompactView = false;
      } else {
        string registryText = GetRegistryText(_regKeyIsCompactView, SelectionTarget);
        string invalidValue = "<invalid>";
        string configIsCompactView = SiCConfigurationManager.Instance.GetConfigString(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), registryText, invalidValue);
        if (!bool.TryParse(configIsCompactView, out isCompactView)) {
          // When compact view is allowed and no valid value is stored, the panel starts in compact
          // view.
          isCompactView = true;
        }
      }

      IsCompactView = isCompactView;
    }

    /// <summary>
    /// Gets a value from configuration and casts the given generic <typeparamref name="TEnum"/> to the type of the related configuration parameter (see <paramref name="registryKey"/>).
    /// </summary>
    /// <typeparam name="TEnum">The type of the enumeration.</typeparam>
    /// <param name="registryKey">A human readable description of the configuration parameter. This parameter must be the type name of this class.</param>
    /// <param name="defaultValue">The value that is used if the requested configuration value is invalid or does not exist.</param>
    /// <param name="mappings">"Assigns names (registry values) to concrete enumeration elements."</param>
    /// <returns>
    /// The configuration value or <paramref name="defaultValue"/> if none exists.
    /// </returns>
    private static TEnum GetConfigEnum<TEnum>(string registryKey, TEnum defaultValue, IDictionary<string, TEnum> mappings = null) where TEnum : struct {
      // The struct constraint alone does not ensure an enum, so this is checked at runtime.
      if (!typeof(TEnum).IsEnum) {
        throw new ArgumentException("The generic type argument 'TEnum' must be an enum type!");
      }

      TEnum enumValue;
      bool result = TryGetConfigEnum<TEnum>(registryKey, out enumValue, mappings);

      if (!result) {
        enumValue = defaultValue;
      }
      return enumValue;
    }

    /// <summary>
    /// Gets a value from configuration and casts the given generic <typeparamref name="TEnum"/> to the type of the related configuration parameter (see <paramref name="registryKey"/>).
    /// </summary>
    /// <typeparam name="TEnum">The type of the enumeration.</typeparam>
    /// <param name="registryKey">A human readable description of the configuration parameter. This parameter must be the type name of this class.</param>
    /// <param name="configValue">Set to the  if configuration value found. Otherwise it gets set to default(TEnum).</param>
    /// <param name="mappings">"Assigns names (registry values) to concrete enumeration elements."</param>
    /// <returns>
    ///   <c>true</c> if the is a valid result; otherwise <c>false</c>.
    /// </returns>
    private static bool TryGetConfigEnum<TEnum>(string registryKey, out TEnum configValue, IDictionary<string, TEnum> mappings = null) where TEnum : struct {
      if (!typeof(TEnum).IsEnum) {
        throw new ArgumentException("The generic type argument 'TEnum' must be an enum type!");
      }

      bool result;
      string enumText = SiCConfigurationManager.Instance.GetConfigString(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), registryKey, string.Empty);

      // Mapped names are checked first; Enum.TryParse is only the fallback. An empty string,
      // meaning no entry, fails both checks, so the caller uses its default.
      if (mappings != null && mappings.ContainsKey(enumText)) {
        configValue = mappings[enumText];
        result = true;
      } else {
        result = Enum.TryParse(enumText, out configValue);
      }

      return result;
    }

    private void SaveSidePanelPosition() {
      // Every setter called while loading ends up here, so these flags stop a load from writing
      // half-restored values back to the user configuration. The static flag covers panels that
      // are loading at the same moment, because they share the configuration sub path.
      if (_isLoadingPosition || _isSavingPosition || _isGlobalLoadingPosition) {
        return;
      }

      // This guard stops re-entry: saving may change properties whose handlers would call this
      // method again.
      _isSavingPosition = true;

      // IsOpen is saved in every case, even when closed, so a panel that was never opened still
      // gets a stored entry.
      SaveIsOpen();

      if (IsOpen) {
        SaveDockingState();

        // A docked panel stores its offset and grip size, and a floating panel stores its window
        // size. The floating location is written for both states, and it is stored as "missing"
        // when it is null.
        if (IsDocked) {
          SaveDockedVerticalOffset();
          SaveUserDefinedSize();
        } else {
          SaveFloatingSize();
        }

        SaveFloatingLocation();
      }

      _isSavingPosition = false;

      InvalidateToolTipCompactView();
    }

    private void SaveIsOpen() {
      string registryText = GetRegistryText(_regKeyIsOpen, SelectionTarget);
      SiCConfigurationManager.Instance.SetConfigString(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), registryText, IsOpen.ToString());
    }

    private void SaveIsCompactView() {
      if (CanBeCompactView) {
        string registryText = GetRegistryText(_regKeyIsCompactView, SelectionTarget);
        SiCConfigurationManager.Instance.SetConfigString(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), registryText, IsCompactView.ToString());
      }
    }

    private void SaveDockingState() {
      if (_isLoadingPosition || _isGlobalLoadingPosition) {
        return;
      }

      SiESidePanelDockingState dockingState = SiESidePanelDockingState.Docked;
      if (IsFloating) {
        dockingState = SiESidePanelDockingState.Floating;
      }

      string registryText = GetRegistryText(_regKeyDockingState, SelectionTarget);
      SiCConfigurationManager.Instance.SetConfigString(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), registryText, dockingState.ToString());
    }
    private void SaveDockedVerticalOffset() {
      if (!IsDocked || _isLoadingPosition ||  _isGlobalLoadingPosition ) {
        return;
      }

      string registryText = GetRegistryText(_regKeyDockedVerticalOffset, SelectionTarget);
      if (_dockedVerticalOffset.HasValue) {
        // The cast truncates toward zero. For example, 0.2507 is stored as 250, so a save and load
        // cycle can lose precision below one permille.
        SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), registryText, (int)(_dockedVerticalOffset.Value * 1000)); // conversion to permille
      } else {
        SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), registryText, _intNullValue); // instead of default value "0" use invalid value to detect missing entries
      }
    }
    private void SaveFloatingLocation() {
      if (_isLoadingPosition || _isGlobalLoadingPosition) {
        return;
      }

      int locationX;
      int locationY;
      if (!FloatingLocation.HasValue) {
        locationX = _intNullValue;
        locationY = _intNullValue;
      } else {
        locationX = Convert.ToInt32(FloatingLocation.Value.X);
        locationY = Convert.ToInt32(FloatingLocation.Value.Y);
      }

      string registryText = GetRegistryText(_regKeyFloatingLocationX, SelectionTarget);
      SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), registryText, locationX);
      registryText = GetRegistryText(_regKeyFloatingLocationY, SelectionTarget);
      SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), registryText, locationY);
    }

    private void SaveFloatingSize() {
      if (_isLoadingPosition || _isGlobalLoadingPosition) {
        return;
      }

      int sizeWidth;
      int sizeHeight;
      if (!FloatingSize.HasValue) {
        sizeWidth = _intNullValue;
        sizeHeight = _intNullValue;
      } else {
        sizeWidth = Convert.ToInt32(FloatingSize.Value.Width);
        sizeHeight = Convert.ToInt32(FloatingSize.Value.Height);
      }

      string registryText = GetRegistryText(_regKeyFloatingSizeWidth, SelectionTarget);
      SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), registryText, sizeWidth);
      registryText = GetRegistryText(_regKeyFloatingSizeHeight, SelectionTarget);
      SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), registryText, sizeHeight);
    }
    private void SaveUserDefinedSize() {
      if (_isLoadingPosition || _isGlobalLoadingPosition) {
        return;
      }

      int sizeWidth;
      int sizeHeight;
      if (!UserDefinedSize.HasValue) {
        sizeWidth = _intNullValue;
        sizeHeight = _intNullValue;
      } else {
        sizeWidth = Convert.ToInt32(UserDefinedSize.Value.Width);
        sizeHeight = Convert.ToInt32(UserDefinedSize.Value.Height);
      }

      string registryText = GetRegistryText(_regKeyUserDefinedSizeWidth, SelectionTarget);
      SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), registryText, sizeWidth);
      registryText = GetRegistryText(_regKeyUserDefinedSizeHeight, SelectionTarget);
      SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.SidePanels, GetConfigSubPath(), registryText, sizeHeight);
    }

    /// <summary>
    /// Sets the open/close state depending on the given parameter.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Content_OpenOrCloseRequested(object sender, SiCEventArgs<bool> e) {
      IsOpen = e.Data;
    }
    #endregion

    /// <summary>
    /// Gets the name of the side panel from the <see cref="SelectionTarget"/> property.
    /// </summary>
    /// <returns></returns>
    private string GetSidePanelName() {
      // The panel name is the target name with these prefixes removed. It is used for the
      // automation id and the default resource keys.
      return SelectionTarget.ToString()
                            .Replace("eST_SidePanel", string.Empty)
                            .Replace("eST_ToolAid", string.Empty);
    }

    /// <summary>
    /// Initializes all <see cref="SiSSidePanelOptions"/> properties with default values.
    /// </summary>
    private void CreateDefaultOptions() {
      _options.m_eDefaultDockingState = SiESidePanelDockingState.Docked;

      // specialise if necessary
      _options.m_sHeaderResourceKey = "IDS_SidePanelGroup_{0}";
      _options.m_aHeaderResourceKeyArguments = new List<SiSArgumentData>();
      _options.m_aHeaderResourceKeyArguments.Add(new SiSArgumentData() {
        m_bIsResourceKey = false,
        m_sValue = GetSidePanelName()
      });

      _options.m_sIconResourceKey = "IDI_SidePanelGroup_{0}";
      _options.m_aIconResourceKeyArguments = new List<SiSArgumentData>();
      _options.m_aIconResourceKeyArguments.Add(new SiSArgumentData() {
        m_bIsResourceKey = false,
        m_sValue = GetSidePanelName()
      });

      _options.m_tsCanBeClosed = true;
      _options.m_tsCanBeDocked = true;
      _options.m_tsCanBeMoved = true;
      _options.m_tsCanBeMovedOutsideMainWindow = true;

      _options.m_iSortIndex = _defaultSortIndex;
    }

    /// <summary>
    /// Formats the given resource key (e.g. "IDS_SidePanelGroup_{0}" => "IDS_SidePanelGroup_Connection") and returns it.
    /// </summary>
    /// <param name="resourceKeyFormat">Dynamic resource key format (e.g. "IDS_SidePanelGroup_{0}").</param>
    /// <param name="resourceKeyArguments">Arguments applied to the format (e.g. "Connection").</param>
    /// <returns>The dynamic resource key.</returns>
    private string GetResourceKey(string resourceKeyFormat, List<SiSArgumentData> resourceKeyArguments) {
      string resourceString = resourceKeyFormat;
      
      // IsIgnore is called before the null check.
      if (resourceKeyFormat.IsIgnore() || resourceKeyFormat == null) {
        resourceString = string.Empty;
      } else if (!string.IsNullOrEmpty(resourceKeyFormat) && resourceKeyArguments != null && resourceKeyArguments.Any() &&
          resourceKeyFormat.ContainsPlaceholders()) {

        // Arguments are substituted only when the key contains placeholders. Otherwise the key is
        // returned unchanged.
        IEnumerable<string> resourceArguments = GetArgumentValues(resourceKeyArguments);
        resourceString = string.Format(resourceKeyFormat, resourceArguments.ToArray());
      }

      return resourceString;
    }

    /// <summary>
    /// Gets the argument values given by the <paramref name="argumentData"/>.
    /// </summary>
    /// <param name="argumentData">The argument data.</param>
    /// <returns>A collection containing the argument values.</returns>
    private static IEnumerable<string> GetArgumentValues(IEnumerable<SiSArgumentData> argumentData) {
      List<string> resourceArguments = new List<string>();

      foreach (SiSArgumentData argument in argumentData) {
        string argumentValue = argument.m_sValue;

        // Resource-key arguments are replaced by their translated text, with an empty string as
        // the fallback.
        if (argument.m_bIsResourceKey) { // replace with text from resource file
          argumentValue = SiCSidePanelHelper.GetApplicationStringResource(argumentValue, null, string.Empty);
        }

        resourceArguments.Add(argumentValue);
      }

      return resourceArguments;
    }

    /// <summary>
    /// This cache is static and shared by all panels. It must be set to null whenever the subsystem
    /// or the step changes, or settings will be read and written under the old context.
    /// </summary>
    private static string _cachedConfigSubPath; // if the value of SiCWFLevel1States.ActiveSubsystem does not change, there is no necessity to create the same string after each call

    /// <summary>
    /// Returns the config (registry) subpath that should be used to store or load sidepanel position or existence values.
    /// This private static field gets updated when the method SiCWFLevel1States.ActiveSubsystem gets invoked.
    /// </summary>
    /// <returns></returns>
    private static string GetConfigSubPath() {
      // An empty result is never cached, so it is recomputed on each call.
      if (!String.IsNullOrEmpty(_cachedConfigSubPath)) {
        return _cachedConfigSubPath;
      }

      string subPath;
      bool isStepRelevant = IsSelectedStepRelevantForPosition();
      // Settings are stored per step when the step counts for position, and per subsystem
      // otherwise.
      if (isStepRelevant) {
        subPath = SiCStepMenuManager.Instance.SelectedStepMenuItem.ToString();
      } else {
        subPath = SiCWFLevel1States.Instance.ActiveSubsystem.ToString();
      }

      _cachedConfigSubPath = subPath;
      return subPath;
    }

    private static bool IsSelectedStepRelevantForPosition() {
      bool stepIsRelevant = true;

      // When no step is selected, or the subsystem is one of the listed exceptions, settings are
      // stored per subsystem.
      if (SiCStepMenuManager.Instance.SelectedStepMenuItem == SiEMenuItemFunction.eMIF_Undefined) {
        stepIsRelevant = false;
      }
      if (_subsystemsWithoutStepBasedPositions.Contains(SiCWFLevel1States.Instance.ActiveSubsystem)) {
        stepIsRelevant = false;
      }
      return stepIsRelevant;
    }

    /// <summary>
    /// Refreshes the human readable tooltip depending on the state of <see cref="IsCompactView"/>.
    /// </summary>
    private void InvalidateToolTipCompactView() {
      if (IsCompactView) {
        this.ToolTipCompactView = SiCLanguageManager.TranslateString("IDS_Tooltip_FullView");
      } else {
        this.ToolTipCompactView = SiCLanguageManager.TranslateString("IDS_Tooltip_CompactView");
      }
    }
    #endregion

    #region Methods (IComparable)
    int IComparable<SiCSidePanelViewModel>.CompareTo(SiCSidePanelViewModel other) {
      // A null is sorted before any panel. Panels with equal SortIndex compare as equal, so their
      // order depends on the sort that is used.
      if (other == null) {
        return 1;
      }

      return this.SortIndex.CompareTo(other.SortIndex);
    }
    int IComparable.CompareTo(object obj) {
      // A non-panel argument becomes null and therefore compares as greater.
      return ((IComparable<SiCSidePanelViewModel>)this).CompareTo(obj as SiCSidePanelViewModel);
    }

    #endregion

    // ReSharper disable once ClassNeverInstantiated.Local
    private enum SiESidePanelDockingLocation {
      // ReSharper disable once UnusedMember.Local
      Left,
      // ReSharper disable once MemberHidesStaticFromOuterClass
      Right
    }

    // At the moment there are only three positions where step-based position values could'nt be loaded...
    private static readonly List<ESubsystemMap> _subsystemsWithoutStepBasedPositions = new List<ESubsystemMap> {
      ESubsystemMap.eSSL_StartCase,
      ESubsystemMap.eSSL_StartSeeAtOverview,
      ESubsystemMap.eSSL_ManageCases
    };

    private static readonly Dictionary<string, SiESidePanelDockingState> _dockingStateMappings = new Dictionary<string, SiESidePanelDockingState>() {
      {"Docked", SiESidePanelDockingState.Docked},
      {"Floating", SiESidePanelDockingState.Floating}
    };
  }
}
