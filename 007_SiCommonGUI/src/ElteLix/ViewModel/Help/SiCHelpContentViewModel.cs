/*
 * Drives a quick-help panel: it holds a list of help items behind a WPF collection view, tracks
 * the current item and remembers its ID across list updates, and exposes commands for closing,
 * minimizing, maximizing and paging through the items. The open flag, help state and floating
 * location are saved to and loaded from the user configuration under a sub path. That sub path
 * comes from the selected step menu item or, for some subsystems, from the active subsystem.
 * Subsystem and step change notifications trigger a deferred reload of these settings.
 * ApplyOptions merges the values carried by a help message with the stored ones, and Cleanup must
 * be called to detach from the two singletons the constructor subscribes to.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.Managers;
using FenraNo.Commands;
using FenraNo.Diagnostics;
using FenraNo.SelectionList;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using SiCommonGUI.ViewModel.Help;
using SiCommonGUI.ViewModel;

namespace ElteLix.ViewModel.Help
{
    /// <summary>
    /// Acts as the selection list for help items: items are matched by ItemID, and the ID of the
    /// selected item is kept in _selectedID so the selection can be restored after the list is
    /// rebuilt.
    /// </summary>
    public class SiCHelpContentViewModel : SiCViewModelBase, SiISelectionList<SiCHelpItemViewModel, SiESelectionListType>
    {
        public event Action<SiCQuickHelpManager.EHelpState> HelpStateChanged;

        public event Action<bool> IsOpenChanged;

        private static readonly string _quickHelpLoggerName = "Diagnostics.QuickHelp";

        /// <summary>
        /// Sets up the collection view before the subscriptions so the CurrentChanged handler and
        /// the step and subsystem handlers always have a view to work with.
        /// </summary>
        public SiCHelpContentViewModel()
        {
            _items = new ObservableCollection<SiCHelpItemViewModel>();
            _helpItemsView = CollectionViewSource.GetDefaultView(_items);
            _helpItemsView.CurrentChanged += HelpItemsView_CurrentChanged;

            // Seeds the previous subsystem so the first subsystem change can tell whether it is
            // leaving a subsystem whose settings are keyed by subsystem.
            _lastSubsystem = SiCWFLevel1States.Instance.ActiveSubsystem;

            RegisterForActiveSubsystemChanged();
            RegisterForSelectedStepMenuItemChanged();

            CurrentHelpState = SiCQuickHelpManager.EHelpState.eHS_Undefined;
        }

        #region Floating window movement-related stuff

        /// <summary>
        /// The time after which we consider the floating help window movement operation done
        /// </summary>
        private const int WindowMovementTime = 150;

        /// <summary>
        /// Created on demand by RestartWindowMovementTimer and discarded by
        /// StopWindowMovementTimer, so a null field means no movement is pending.
        /// </summary>
        private DispatcherTimer _WindowMovementDispatcherTimer;

        /// <summary>
        /// Restarts the window movement dispatcher.
        /// </summary>
        private void RestartWindowMovementTimer()
        {
            if (_WindowMovementDispatcherTimer == null)
            {
                _WindowMovementDispatcherTimer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, WindowMovementTime), DispatcherPriority.Send, WindowMovementTimer_Tick, this.Dispatcher);
            }
            else
            {
                _WindowMovementDispatcherTimer.Stop();
            }

            _WindowMovementDispatcherTimer.Start();
        }

        /// <summary>
        /// Stops the window movement dispatcher.
        /// </summary>
        private void StopWindowMovementTimer()
        {
            if (_WindowMovementDispatcherTimer != null)
            {
                _WindowMovementDispatcherTimer.Stop();
                _WindowMovementDispatcherTimer.Tick -= WindowMovementTimer_Tick;
                _WindowMovementDispatcherTimer = null;
            }
        }

        /// <summary>
        /// Checks if the window movement dispatcher is enabled.
        /// </summary>
        private bool IsWindowMovementTimerEnabled()
        {
            bool enabled = false;

            if (_WindowMovementDispatcherTimer != null)
            {
                enabled = _WindowMovementDispatcherTimer.IsEnabled;
            }

            return enabled;
        }

        /// <summary>
        /// The window movement timer tick handler.
        /// Called when the floating help window is not moved within the specified time after the position change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void WindowMovementTimer_Tick(object sender, EventArgs args)
        {
            if (_loadedFloatingLocation != FloatingLocation)
            {
                Log($"Floating location changed to {FloatingLocation}");
            }

            StopWindowMovementTimer();
        }

        #endregion

        #region Model properties

        /// <summary>
        /// Panel size in the same units as the main window's ActualWidth and ActualHeight, used to
        /// place the panel relative to the window edges in ConvertPanelPositionToScreenCoord.
        /// </summary>
        private static readonly double _panelWidth = 265;
        public double PanelWidth => _panelWidth;

        private static readonly double _panelHeight = 483;
        public double PanelHeight => _panelHeight;

        #endregion

        #region View properties

        public ICollectionView HelpItemsView => _helpItemsView;

        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the value is the same item.
        /// </summary>
        public SiCHelpItemViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        public string HelpTopic
        {
            get { return _helpTopic; }
            set
            {
                _helpTopic = value;
                OnPropertyChanged(nameof(HelpTopic));
            }
        }

        public SiEHelpContext CurrentHelpContext
        {
            get { return _helpContext; }
            set
            {
                _helpContext = value;
                OnPropertyChanged(nameof(CurrentHelpContext));
            }
        }

        /// <summary>
        /// Only a real change is stored and raised; the handler persists every state except
        /// Undefined and then fires HelpStateChanged.
        /// </summary>
        public SiCQuickHelpManager.EHelpState CurrentHelpState
        {
            get { return _currentHelpState; }
            set
            {
                if (_currentHelpState != value)
                {
                    _currentHelpState = value;
                    OnPropertyChanged(nameof(CurrentHelpState));
                    HandleCurrentHelpStateChanged();
                }
            }
        }
        private SiCQuickHelpManager.EHelpState _currentHelpState;

        /// <summary>
        /// A real change is written to the config right away and then announced through
        /// IsOpenChanged.
        /// </summary>
        public bool IsOpen
        {
            get { return _isOpen; }
            set
            {
                if (_isOpen != value)
                {
                    _isOpen = value;
                    OnPropertyChanged(nameof(IsOpen));
                    HandleIsOpenChanged();
                }
            }
        }

        /// <summary>
        /// A change to a non-null point is saved, clears the loaded-location marker once it
        /// diverges and restarts the movement timer; setting null only raises PropertyChanged.
        /// </summary>
        public Point? FloatingLocation
        {
            get { return _floatingLocation; }
            set
            {
                if (_floatingLocation != value)
                {
                    _floatingLocation = value;
                    OnPropertyChanged("FloatingLocation");
                    HandleFloatingLocationChanged();
                }
            }
        }
        private Point? _floatingLocation;

        public Thickness ControlMargin
        {
            get { return _controlMargin; }
            set
            {
                if (_controlMargin != value)
                {
                    _controlMargin = value;
                    OnPropertyChanged("ControlMargin");
                }
            }
        }
        private Thickness _controlMargin = new Thickness(0, 0, 0, 0);

        public HorizontalAlignment ControlHorizontalAlignment
        {
            get { return _controlHorizontalAlignment; }
            set
            {
                if (_controlHorizontalAlignment != value)
                {
                    _controlHorizontalAlignment = value;
                    OnPropertyChanged("ControlHorizontalAlignment");
                }
            }
        }
        private HorizontalAlignment _controlHorizontalAlignment = HorizontalAlignment.Center;

        public VerticalAlignment ControlVerticalAlignment
        {
            get { return _controlVerticalAlignment; }
            set
            {
                if (_controlVerticalAlignment != value)
                {
                    _controlVerticalAlignment = value;
                    OnPropertyChanged("ControlVerticalAlignment");
                }
            }
        }
        private VerticalAlignment _controlVerticalAlignment = VerticalAlignment.Center;

        public bool IsFloating
        {
            get { return _isFloating; }
            set
            {
                if (_isFloating != value)
                {
                    _isFloating = value;
                    OnPropertyChanged("IsFloating");
                }
            }
        }

        /// <summary>
        /// The relay commands here are built lazily on first access and then reused.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                if (_closeCommand == null)
                {
                    _closeCommand = new SiCRelayCommand(DoHelpCloseCommand, CanDoHelpCloseCommand);
                }
                return _closeCommand;
            }
        }

        public ICommand MinimizeCommand
        {
            get
            {
                if (_minimizeCommand == null)
                {
                    _minimizeCommand = new SiCRelayCommand(DoHelpMinimizeCommand, CanDoHelpMinimizeCommand);
                }
                return _minimizeCommand;
            }
        }

        public ICommand MaximizeCommand
        {
            get
            {
                if (_maximizeCommand == null)
                {
                    _maximizeCommand = new SiCRelayCommand(DoHelpMaximizeCommand, CanDoHelpMaximizeCommand);
                }
                return _maximizeCommand;
            }
        }

        /// <summary>
        /// Enabled only while the view's current position is above 0, so it is disabled on the
        /// first item and on an empty list.
        /// </summary>
        public ICommand NavLeftCommand
        {
            get
            {
                if (_navLeftCommand == null)
                {
                    _navLeftCommand = new SiCRelayCommand(DoHelpNavLeftCommand, CanDoHelpNavLeftCommand);
                }
                return _navLeftCommand;
            }
        }

        /// <summary>
        /// Enabled only while the current position is below Count - 1; with an empty list that is
        /// -1, so the command stays disabled.
        /// </summary>
        public ICommand NavRightCommand
        {
            get
            {
                if (_navRightCommand == null)
                {
                    _navRightCommand = new SiCRelayCommand(DoHelpNavRightCommand, CanDoHelpNavRightCommand);
                }
                return _navRightCommand;
            }
        }

        private ICommand _selectedStepChangedCommand;
        /// <summary>
        /// Scrolls the bound ListBox so the selected item is visible; it has no can-execute check.
        /// </summary>
        public ICommand SelectedStepChangedCommand
        {
            get
            {
                if (_selectedStepChangedCommand == null)
                {
                    _selectedStepChangedCommand = new SiCRelayCommand(DoHelpSelectionChangedCommand);
                }
                return _selectedStepChangedCommand;
            }
        }

        #endregion

        #region private data members

        private bool _isFloating;
        private Point? _defaultFloatingLocation;
        private bool _isOpen;
        /// <summary>
        /// The location last applied from the config; it is set to null once the panel is moved
        /// elsewhere, which lets the movement tick tell a load from a move.
        /// </summary>
        private Point? _loadedFloatingLocation;

        /// <summary>
        /// The subsystem that was active before the latest subsystem change, checked so that
        /// leaving a subsystem keyed by subsystem also reloads the settings.
        /// </summary>
        private ESubsystemMap _lastSubsystem;
        /// <summary>
        /// Config sub path cache; it is cleared only in DelayedHandleSubsystemOrStepChanged, and an
        /// empty value is recomputed on every call.
        /// </summary>
        private string _cachedConfigSubPath;

        #region For Help items handling
        private ObservableCollection<SiCHelpItemViewModel> _items;
        private ICollectionView _helpItemsView;
        /// <summary>
        /// ID of the selected item kept across list rebuilds; 0 means no remembered selection.
        /// </summary>
        private uint _selectedID;
        private SiCHelpItemViewModel _selectedItem;
        private string _helpTopic;
        private SiEHelpContext _helpContext;
        #endregion

        #region View helpers

        private ICommand _maximizeCommand;
        private ICommand _minimizeCommand;
        private ICommand _closeCommand;
        private ICommand _navLeftCommand;
        private ICommand _navRightCommand;

        #endregion

        #region Registry & default values (+ mappings)

        private static readonly string _regKeyFloatingLocationX = "Help_FloatingLocationX";
        private static readonly string _regKeyFloatingLocationY = "Help_FloatingLocationY";
        private static readonly string _regKeyHelpState = "Help_State";
        private static readonly string _regKeyHelpIsOpen = "Help_IsOpen";

        /// <summary>
        /// Written to both coordinates when there is no location, and passed as the default on
        /// load, so a missing X or Y reads back as this value and the stored location is ignored.
        /// </summary>
        private static readonly int _nullFloatingValue = int.MaxValue;

        /// <summary>
        /// Offsets used only for the Undefined panel position, where they replace the offsets the
        /// caller passed.
        /// </summary>
        private static double _defaultHorizontalOffset = -95;
        private static double _defaultVerticalOffset = 80;

        /// <summary>
        /// Fallback used by LoadHelpState when nothing usable is stored; ApplyOptions sets it from
        /// the message and uses Minimized when the message gives Undefined.
        /// </summary>
        private SiCQuickHelpManager.EHelpState _defaultHelpState;

        /// <summary>
        /// For these subsystems the settings are keyed by subsystem instead of by step, whatever
        /// step is selected.
        /// </summary>
        private static readonly List<ESubsystemMap> _subsystemsWithoutStepBasedPositions = new List<ESubsystemMap>
        {
            ESubsystemMap.eSystemBIOS,
        };

        /// <summary>
        /// Lets readable words in the config stand for enum values. Saved values are written with
        /// ToString, e.g. "eHS_Minimized", and that name is read back through Enum.TryParse because
        /// it has no entry here.
        /// </summary>
        private static readonly Dictionary<string, SiCQuickHelpManager.EHelpState> _helpStateMappings = new Dictionary<string, SiCQuickHelpManager.EHelpState>
        {
            {
                "Undefined",
                SiCQuickHelpManager.EHelpState.eHS_Undefined
            },
            {
                "Minimized",
                SiCQuickHelpManager.EHelpState.eHS_Minimized
            },
            {
                "Maximized",
                SiCQuickHelpManager.EHelpState.eHS_Maximized
            },
        };

        #endregion

        #endregion

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed on another thread between the
        /// check and the call does not cause a null call.
        /// </summary>
        protected virtual void OnHelpStateChanged()
        {
            Action<SiCQuickHelpManager.EHelpState> action = HelpStateChanged;
            if (action != null)
            {
                action(CurrentHelpState);
            }
        }

        protected virtual void OnIsOpenChanged()
        {
            Action<bool> action = IsOpenChanged;
            if (action != null)
            {
                action(IsOpen);
            }
        }

        #region property change event handling

        /// <summary>
        /// Watches the ActiveSubsystem dependency property on the singleton; the descriptor holds a
        /// reference to this instance until UnregisterFromActiveSubsystemChanged is called.
        /// </summary>
        private void RegisterForActiveSubsystemChanged()
        {
            DependencyPropertyDescriptor descriptor = DependencyPropertyDescriptor.FromProperty(SiCWFLevel1States.ActiveSubsystemProperty, typeof(SiCWFLevel1States));
            descriptor.AddValueChanged(SiCWFLevel1States.Instance, HandleSubsystemChanged);
        }

        private void UnregisterFromActiveSubsystemChanged()
        {
            DependencyPropertyDescriptor descriptor = DependencyPropertyDescriptor.FromProperty(SiCWFLevel1States.ActiveSubsystemProperty, typeof(SiCWFLevel1States));
            descriptor.RemoveValueChanged(SiCWFLevel1States.Instance, HandleSubsystemChanged);
        }

        private void RegisterForSelectedStepMenuItemChanged()
        {
            SiCStepMenuManager.Instance.SelectedStepMenuItemChanged += HandleStepChanged;
        }

        private void UnregisterFromSelectedStepMenuItemChanged()
        {
            SiCStepMenuManager.Instance.SelectedStepMenuItemChanged -= HandleStepChanged;
        }

        #endregion

        #region private features

        /// <summary>
        /// Returns the first non-null item with the given ID, or null; if IDs repeat, later items
        /// are never found.
        /// </summary>
        private SiCHelpItemViewModel GetHelpItemModelByID(uint id)
        {
            return _items.FirstOrDefault(item => item != null && item.ItemID == id);
        }

        /// <summary>
        /// An item marked selected becomes the remembered selection. An unselected item with the
        /// remembered ID clears it, e.g. with _selectedID = 7, adding item 7 with IsSelected false
        /// resets it to 0, while adding item 9 with IsSelected false leaves 7.
        /// </summary>
        private void SetSelectedID(SiCHelpItemViewModel item)
        {
            if (item.IsSelected)
            {
                _selectedID = item.ItemID;
            }
            else if (_selectedID == item.ItemID)
            {
                _selectedID = 0;
            }
        }

        /// <summary>
        /// Returns true only when the settings have a key and the stored text is a valid bool
        /// (Boolean.TryParse ignores case). Assigning IsOpen here writes the same value back
        /// through SaveIsOpen.
        /// </summary>
        private bool LoadIsOpen()
        {
            bool success = false;

            if (IsSelectedStepOrSubSystemRelevantForPosition().HasValue)
            {
                // Sentinel default that tells a missing entry apart from a stored value.
                string doesNotExist = "<NotAvailable>";
                string value = SiCConfigurationManager.Instance.GetConfigString(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Help, GetConfigSubPath(), _regKeyHelpIsOpen, doesNotExist);

                if (!String.Equals(value, doesNotExist) && Boolean.TryParse(value, out bool isOpen))
                {
                    IsOpen = isOpen;
                    success = true;
                }
            }

            return success;
        }

        private void SaveIsOpen()
        {
            if (IsSelectedStepOrSubSystemRelevantForPosition().HasValue)
            {
                SiCConfigurationManager.Instance.SetConfigString(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Help, GetConfigSubPath(), _regKeyHelpIsOpen, IsOpen.ToString());
            }
        }

        private bool _isLoadingLocation = false;
        /// <summary>
        /// Reads X and Y from the config; both must be present for the location to be applied,
        /// otherwise the current location stays and false is returned.
        /// </summary>
        private bool LoadFloatingLocation()
        {
            bool success = false;

            if (IsSelectedStepOrSubSystemRelevantForPosition().HasValue)
            {
                // Set while the location is assigned so that SaveFloatingLocation, reached through
                // the property setter, does not write the value it just read back to the config.
                _isLoadingLocation = true;

                int X = _nullFloatingValue;
                int Y = _nullFloatingValue;
                X = SiCConfigurationManager.Instance.GetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Help, GetConfigSubPath(), _regKeyFloatingLocationX, X);
                Y = SiCConfigurationManager.Instance.GetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Help, GetConfigSubPath(), _regKeyFloatingLocationY, Y);

                if (X != _nullFloatingValue && Y != _nullFloatingValue)
                {
                    FloatingLocation = new Point(X, Y);
                    // Recorded after the assignment, so the following movement tick finds loaded
                    // and current equal and does not log a user move.
                    _loadedFloatingLocation = FloatingLocation;
                    success = true;
                }

                _isLoadingLocation = false;
            }

            return success;
        }

        /// <summary>
        /// Writes nothing while a load is running or when no sub path applies.
        /// </summary>
        private void SaveFloatingLocation()
        {
            if (_isLoadingLocation)
            {
                return;
            }

            if (IsSelectedStepOrSubSystemRelevantForPosition().HasValue)
            {
                int X;
                int Y;

                if (!FloatingLocation.HasValue)
                {
                    X = _nullFloatingValue;
                    Y = _nullFloatingValue;
                }
                else
                {
                    // Convert.ToInt32 rounds to the nearest integer and sends exact halves to the
                    // even neighbour, so 100.5 is stored as 100 and 101.5 as 102.
                    X = Convert.ToInt32(FloatingLocation.Value.X);
                    Y = Convert.ToInt32(FloatingLocation.Value.Y);
                }

                SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Help, GetConfigSubPath(), _regKeyFloatingLocationX, X);
                SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Help, GetConfigSubPath(), _regKeyFloatingLocationY, Y);
            }
        }

        private void LoadHelpState()
        {
            if (IsSelectedStepOrSubSystemRelevantForPosition().HasValue)
            {
                // Missing or unparsable values fall back to _defaultHelpState; assigning a
                // different state writes it back to the config through the property setter.
                CurrentHelpState = GetConfigEnum(_regKeyHelpState, _defaultHelpState, _helpStateMappings);
            }
        }

        private void SaveHelpState()
        {
            if (IsSelectedStepOrSubSystemRelevantForPosition().HasValue)
            {
                SiCConfigurationManager.Instance.SetConfigString(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Help, GetConfigSubPath(), _regKeyHelpState, CurrentHelpState.ToString());
            }
        }

        /// <summary>
        /// Builds the sub path that every config key in this class is stored under. Relevance true
        /// uses the selected step menu item, false uses the active subsystem, null gives an empty
        /// string that is not cached.
        /// </summary>
        private string GetConfigSubPath()
        {
            if (string.IsNullOrEmpty(_cachedConfigSubPath))
            {
                bool? relevance = IsSelectedStepOrSubSystemRelevantForPosition();

                if (relevance == true)
                {
                    _cachedConfigSubPath = SiCStepMenuManager.Instance.SelectedStepMenuItem.ToString();
                }
                else if (relevance == false)
                {
                    _cachedConfigSubPath = SiCWFLevel1States.Instance.ActiveSubsystem.ToString();
                }
                else
                {
                    _cachedConfigSubPath = string.Empty;
                }
            }

            return _cachedConfigSubPath;
        }

        #region Help for helpers

        /// <summary>
        /// Decides how settings are keyed. A subsystem in the list gives false; otherwise an
        /// undefined step gives null and a defined step gives true. Callers skip loading and saving
        /// when the result is null.
        /// </summary>
        private static bool? IsSelectedStepOrSubSystemRelevantForPosition()
        {
            bool? result = true;

            if (SiCStepMenuManager.Instance.SelectedStepMenuItem == SiEMenuItemFunction.eMenuItemUndefined)
            {
                result = false;
            }

            if (_subsystemsWithoutStepBasedPositions.Contains(SiCWFLevel1States.Instance.ActiveSubsystem))
            {
                result = false;
            }
            else if (result == false)
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Returns the screen point for the panel's top-left corner, starting from the main
        /// window's top-left corner on screen. For example, with the window at (100, 50) and size
        /// 1280 x 1024, CenterCenter with zero offsets gives X = 100 + 640 - 132.5 = 607.5 and Y =
        /// 50 + 512 - 241.5 = 320.5.
        /// </summary>
        private Point ConvertPanelPositionToScreenCoord(SiEHelpPanelPosition position, double dHorizontalOffset, double dVerticalOffset)
        {
            // The screen coordinates of the main window's top-left corner
            Point topLeft = Application.Current.MainWindow.PointToScreen(new Point(0, 0));

            double mainWindowWidth = Application.Current.MainWindow.ActualWidth;
            double mainWindowHeight = Application.Current.MainWindow.ActualHeight;

            switch (position)
            {
                case SiEHelpPanelPosition.eHelpPanelPos_BottomCenter:
                    topLeft.X += (mainWindowWidth / 2) - (_panelWidth / 2) + dHorizontalOffset;
                    topLeft.Y += mainWindowHeight - _panelHeight + dVerticalOffset;
                    break;
                case SiEHelpPanelPosition.eHelpPanelPos_CenterCenter:
                    topLeft.X += (mainWindowWidth / 2) - (_panelWidth / 2) + dHorizontalOffset;
                    topLeft.Y += (mainWindowHeight / 2) - (_panelHeight / 2) + dVerticalOffset;
                    break;
                case SiEHelpPanelPosition.eHelpPanelPos_TopCenter:
                    // Unlike the other center cases, half the panel width is not subtracted here,
                    // so the panel's left edge sits on the window's center line.
                    topLeft.X += (mainWindowWidth / 2) + dHorizontalOffset;
                    topLeft.Y += dVerticalOffset;
                    break;

                case SiEHelpPanelPosition.eHelpPanelPos_BottomLeft:
                    topLeft.X += dHorizontalOffset;
                    topLeft.Y += mainWindowHeight - _panelHeight + dVerticalOffset;
                    break;
                case SiEHelpPanelPosition.eHelpPanelPos_CenterLeft:
                    topLeft.X += dHorizontalOffset;
                    topLeft.Y += (mainWindowHeight / 2) - (_panelHeight / 2) + dVerticalOffset;
                    break;
                case SiEHelpPanelPosition.eHelpPanelPos_TopLeft:
                    topLeft.X += dHorizontalOffset;
                    topLeft.Y += dVerticalOffset;
                    break;

                case SiEHelpPanelPosition.eHelpPanelPos_BottomRight:
                    topLeft.X += mainWindowWidth - _panelWidth + dHorizontalOffset;
                    topLeft.Y += mainWindowHeight - _panelHeight + dVerticalOffset;
                    break;
                case SiEHelpPanelPosition.eHelpPanelPos_CenterRight:
                    topLeft.X += mainWindowWidth - _panelWidth + dHorizontalOffset;
                    topLeft.Y += (mainWindowHeight / 2) - (_panelHeight / 2) + dVerticalOffset;
                    break;
                case SiEHelpPanelPosition.eHelpPanelPos_TopRight:
                    topLeft.X += mainWindowWidth - _panelWidth + dHorizontalOffset;
                    topLeft.Y += dVerticalOffset;
                    break;

                // The caller's offsets are ignored here: the panel goes 95 to the left of the
                // right-aligned spot and 80 below the window top. Any value not matched by a case
                // returns the window's top-left corner unchanged.
                case SiEHelpPanelPosition.eHelpPanelPos_Undefined:
                    topLeft.X += mainWindowWidth - _panelWidth + _defaultHorizontalOffset;
                    topLeft.Y += _defaultVerticalOffset;
                    break;
            }

            return topLeft;
        }

        /// <summary>
        /// The struct constraint still allows non-enum types, so the type is checked at runtime and
        /// an ArgumentException is thrown for them.
        /// </summary>
        private TEnum GetConfigEnum<TEnum>(string registryKey, TEnum defaultValue, IDictionary<string, TEnum> mappings = null)
        where TEnum : struct
        {
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("The generic type argument 'TEnum' must be an enum type!");
            }

            TEnum configValue;

            bool success = TryGetConfigEnum(registryKey, out configValue, mappings);

            // In case of a registry error return the desired default
            if (!success)
            {
                configValue = defaultValue;
            }

            return configValue;
        }

        /// <summary>
        /// Reads the raw string (empty when missing), tries the mapping table first and then
        /// Enum.TryParse. Enum.TryParse fails on an empty string but accepts numeric text such as
        /// "1" even when no member has that value.
        /// </summary>
        private bool TryGetConfigEnum<TEnum>(string registryKey, out TEnum configValue, IDictionary<string, TEnum> mappings = null)
        where TEnum : struct
        {
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("The generic type argument 'TEnum' must be an enum type!");
            }

            bool success = false;

            string value = SiCConfigurationManager.Instance.GetConfigString(
                SiCConfigurationManager.SiEConfigScope.User,
                SiCConfigurationManager.SiEConfigSection.Help,
                GetConfigSubPath(),
                registryKey,
                string.Empty);

            // To get more comprehensible values in the registry we allow the registry
            // values to be different from the enum values described in the code.
            // In this case there must be a mapping from the registry value to the enumeration value
            // specified in the method parameter
            if (mappings != null && mappings.ContainsKey(value))
            {
                configValue = mappings[value];
                success = true;
            }
            else
            {
                // If we don't have a mapping then we hope that we can convert
                // the registry string directly
                success = Enum.TryParse(value, out configValue);
            }

            return success;
        }

        #endregion 

        #region Logging

        /// <summary>
        /// Prefixes every message with the active subsystem and step; the caller's member, file and
        /// line are filled in automatically at each call site.
        /// </summary>
        private void Log(string logMessage, [CallerMemberName] string callerMember = null, [CallerFilePath] string callerFile = null, [CallerLineNumber] int callerLine = -1)
        {
            SiCLogger.LogWithLoggerName(
                SiELogLevel.Debug,
                _quickHelpLoggerName,
                $"Phase: {SiCWFLevel1States.Instance.ActiveSubsystem} Step: {SiCStepMenuManager.Instance.SelectedStepMenuItem} Event: {logMessage}",
                callerMember,
                callerFile,
                callerLine);
        }

        #endregion

        #endregion

        #region Public interface

        /// <summary>
        /// Detaches from both singletons. Without this they keep this instance alive and keep
        /// calling its handlers after the panel is gone.
        /// </summary>
        public void Cleanup()
        {
            UnregisterFromActiveSubsystemChanged();
            UnregisterFromSelectedStepMenuItemChanged();
        }

        #region Help Item features

        /// <summary>
        /// Returns false and leaves the selection unchanged when no item has the ID. MoveCurrentTo
        /// raises CurrentChanged, whose handler finds _selectedID already matching and so logs
        /// nothing.
        /// </summary>
        public bool ChangeSelectedItem(uint itemID)
        {
            SiCHelpItemViewModel newItem = GetHelpItemModelByID(itemID);

            if (newItem != null)
            {
                _selectedID = itemID;
                SelectedItem = newItem;
                _helpItemsView.MoveCurrentTo(newItem);
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region Message integration helper functions

        /// <summary>
        /// Decides each setting in order of precedence. For the open flag: a forced value with
        /// isOpen set, then a toggle, then the stored value, then isOpen, then true; e.g.
        /// bForceOpen false, toggleOpen null, nothing stored and isOpen null leave the panel open.
        /// </summary>
        public void ApplyOptions(bool? isOpen, bool bForceOpen, bool? toggleOpen, SiCQuickHelpManager.EHelpState helpState, bool bForceState, SiEHelpPanelPosition position, double dHorizontalOffset, double dVerticalOffset, bool bForcePosition = false)
        {
            if (bForceOpen && isOpen.HasValue)
            {
                IsOpen = isOpen.Value;
            }
            else if (toggleOpen.HasValue && toggleOpen.Value)
            {
                IsOpen = !IsOpen;
            }
            else if (!LoadIsOpen())
            {
                if (isOpen.HasValue)
                {
                    IsOpen = isOpen.Value;
                }
                else // default
                {
                    IsOpen = true;
                }
            }

            // A forced, defined state becomes both the default and the current state and is saved.
            // Otherwise the stored state wins and the message's state, or Minimized, is only the
            // fallback.
            if (bForceState && helpState != SiCQuickHelpManager.EHelpState.eHS_Undefined)
            {
                _defaultHelpState = helpState;
                CurrentHelpState = _defaultHelpState;
            }
            else
            {
                _defaultHelpState = helpState != SiCQuickHelpManager.EHelpState.eHS_Undefined ? helpState : SiCQuickHelpManager.EHelpState.eHS_Minimized;
                LoadHelpState();
            }

            // The default location is always recalculated from the current main window geometry,
            // even when a stored location then replaces it.
            _defaultFloatingLocation = ConvertPanelPositionToScreenCoord(position, dHorizontalOffset, dVerticalOffset);

            // A stored location is kept unless none is available or the caller forces the message
            // position.
            if (!LoadFloatingLocation() || bForcePosition)
            {
                FloatingLocation = _defaultFloatingLocation;
            }

            Log($"Options from message applied. New state: open: {IsOpen} (forced: {bForceOpen}, toggle: {toggleOpen}) state: {CurrentHelpState} (forced: {bForceState}) position: {FloatingLocation} (forced: {bForcePosition})");
        }

        #endregion

        #region Commands

        private bool CanDoHelpCloseCommand(object parameter)
        {
            return true;
        }

        private bool CanDoHelpMinimizeCommand(object parameter)
        {
            return true;
        }

        private bool CanDoHelpMaximizeCommand(object parameter)
        {
            return true;
        }

        /// <summary>
        /// The navigation checks use the view's current position, which is -1 when nothing is
        /// current.
        /// </summary>
        private bool CanDoHelpNavLeftCommand(object parameter)
        {
            return _helpItemsView.CurrentPosition > 0;
        }

        private bool CanDoHelpNavRightCommand(object parameter)
        {
            return _helpItemsView.CurrentPosition < (_items.Count - 1);
        }

        /// <summary>
        /// Closing is requested by posting a help-close message rather than by setting IsOpen here.
        /// </summary>
        private void DoHelpCloseCommand(object parameter)
        {
            SiSMessageWFAHelpData data = new SiSMessageWFAHelpData(SiEHelpMenuFunction.eHelpClose);
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAHelp(data));

            Log("Help closed");
        }

        /// <summary>
        /// Minimize and maximize only change CurrentHelpState, which saves it and raises
        /// HelpStateChanged.
        /// </summary>
        private void DoHelpMinimizeCommand(object parameter)
        {
            Log($"Help minimized");
            CurrentHelpState = SiCQuickHelpManager.EHelpState.eHS_Minimized;
        }

        private void DoHelpMaximizeCommand(object parameter)
        {
            Log($"Help maximized");
            CurrentHelpState = SiCQuickHelpManager.EHelpState.eHS_Maximized;
        }

        private void DoHelpNavLeftCommand(object parameter)
        {
            _helpItemsView.MoveCurrentToPrevious();
        }

        private void DoHelpNavRightCommand(object parameter)
        {
            _helpItemsView.MoveCurrentToNext();
        }

        /// <summary>
        /// Does nothing unless the command parameter is a ListBox.
        /// </summary>
        private void DoHelpSelectionChangedCommand(object parameter)
        {
            ListBox helpItemsListBox = parameter as ListBox;
            if (helpItemsListBox != null)
            {
                helpItemsListBox.ScrollIntoView(SelectedItem);
            }
        }

        #endregion

        #region event handler methods

        /// <summary>
        /// Null locations are neither saved nor debounced. Once the location differs from the
        /// loaded one the marker is dropped, so the later tick logs the move.
        /// </summary>
        protected virtual void HandleFloatingLocationChanged()
        {
            var currentFloatingLocation = FloatingLocation;

            if (currentFloatingLocation.HasValue)
            {
                SaveFloatingLocation();

                if (_loadedFloatingLocation.HasValue &&
                    _loadedFloatingLocation != currentFloatingLocation)
                {
                    _loadedFloatingLocation = null;
                }

                RestartWindowMovementTimer();
            }
        }

        /// <summary>
        /// Undefined is never saved, so the initial state set in the constructor does not overwrite
        /// a stored state; listeners are told in every case.
        /// </summary>
        private void HandleCurrentHelpStateChanged()
        {
            if (CurrentHelpState != SiCQuickHelpManager.EHelpState.eHS_Undefined)
            {
                SaveHelpState();
            }

            OnHelpStateChanged();
        }

        private void HandleIsOpenChanged()
        {
            SaveIsOpen();
            OnIsOpenChanged();
        }

        /// <summary>
        /// A null current item, as with an empty view, clears SelectedItem but keeps _selectedID so
        /// a later rebuild can restore the selection.
        /// </summary>
        private void HelpItemsView_CurrentChanged(object sender, EventArgs e)
        {
            SelectedItem = _helpItemsView.CurrentItem as SiCHelpItemViewModel;
            if (SelectedItem != null)
            {
                if (_selectedID != SelectedItem.ItemID)
                {
                    Log($"Current item changed to {SelectedItem.ItemCaption}");
                }
                _selectedID = SelectedItem.ItemID;
            }
        }

        /// <summary>
        /// Reloads when the new subsystem keys settings by subsystem, or when leaving such a
        /// subsystem, e.g. leaving eSystemBIOS for a step-keyed subsystem. The previous subsystem
        /// is recorded after that check.
        /// </summary>
        private void HandleSubsystemChanged(object sender, EventArgs e)
        {
            if (IsSelectedStepOrSubSystemRelevantForPosition() == false || _subsystemsWithoutStepBasedPositions.Contains(_lastSubsystem))
            {
                HandleSubsystemOrStepChanged();
            }

            _lastSubsystem = SiCWFLevel1States.Instance.ActiveSubsystem;
        }

        /// <summary>
        /// Step changes matter only while settings are keyed by step; under subsystem keying or
        /// with no key they are ignored.
        /// </summary>
        private void HandleStepChanged(object sender, EventArgs e)
        {
            if (IsSelectedStepOrSubSystemRelevantForPosition() == true)
            {
                HandleSubsystemOrStepChanged();
            }
        }

        /// <summary>
        /// Dispatcher.CurrentDispatcher is the dispatcher of the thread raising the change, so the
        /// reload runs later on that thread at Render priority.
        /// </summary>
        private void HandleSubsystemOrStepChanged()
        {
            // This dispatching allows the helper functions "IsSelectedStepOrSubSystemRelevantForPosition" and "GetConfigSubPath"
            // to return a new Configuration Path value AFTER the _SelectedStepMenuItem/ActiveSubSystem has been changed.
            // Otherwise a reposition of the HelpPanel happens too slow.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(DelayedHandleSubsystemOrStepChanged), DispatcherPriority.Render);
        }

        /// <summary>
        /// Clears the cached sub path so the reload reads the new step's or subsystem's keys. State
        /// and location are loaded only when an open flag is stored there; otherwise the current
        /// values stay.
        /// </summary>
        private void DelayedHandleSubsystemOrStepChanged()
        {
            _cachedConfigSubPath = null;

            if (LoadIsOpen())
            {
                LoadHelpState();
                LoadFloatingLocation();
            }
        }

        #endregion

        #region SiISelectionList<T> implementation

        public void ListUpdateStarted()
        { }

        /// <summary>
        /// Finds the selected item again by ID after the list has been changed, because the old
        /// instance may have been removed.
        /// </summary>
        public void ListUpdateCompleted()
        {
            SelectedItem = GetHelpItemModelByID(_selectedID);
            _helpItemsView.MoveCurrentTo(SelectedItem);
        }

        /// <summary>
        /// Null items are skipped, so AddRange can pass entries that failed the cast.
        /// </summary>
        public void AddItem(SiCHelpItemViewModel item)
        {
            if (item != null)
            {
                _items.Add(item);
                SetSelectedID(item);
            }
        }

        public void AddRange(IList list)
        {
            foreach (object listItem in list)
            {
                AddItem(listItem as SiCHelpItemViewModel);
            }
        }

        public void UpdateRange(IList list)
        {
            foreach (object listItem in list)
            {
                UpdateItem(listItem as SiCHelpItemViewModel);
            }
        }

        /// <summary>
        /// Copies the new data into the existing instance instead of replacing it, so the view and
        /// bindings keep the same object. Returns false when no item has that ID.
        /// </summary>
        public bool UpdateItem(SiCHelpItemViewModel item)
        {
            SiCHelpItemViewModel oldItem = GetHelpItemModelByID(item.ItemID);

            if (oldItem == null)
            {
                return false;
            }

            oldItem.Update(item);
            SetSelectedID(item);

            return true;
        }

        public void RemoveRange(IList list)
        {
            foreach(object listItem in list)
            {
                RemoveItem(listItem as SiCHelpItemViewModel);
            }
        }

        /// <summary>
        /// Removes the stored item with the same ID, which need not be the instance passed in;
        /// _selectedID is left unchanged.
        /// </summary>
        public bool RemoveItem(SiCHelpItemViewModel item)
        {
            SiCHelpItemViewModel oldItem = GetHelpItemModelByID(item.ItemID);

            if (oldItem == null)
            {
                return false;
            }

            bool result = _items.Remove(oldItem);

            return result;
        }

        /// <summary>
        /// Fields are written directly, so no PropertyChanged is raised for SelectedItem or
        /// CurrentHelpContext, and the context returns to eContextCommon.
        /// </summary>
        public void ClearItems()
        {
            _items.Clear();
            _selectedItem = null;
            _selectedID = 0;
            _helpContext = SiEHelpContext.eContextCommon;
        }

        public Type ContainerType
        {
            get { return null; } // Contents must be directly visible in host
        }

        private SiESelectionListType _selectionListType;
        public SiESelectionListType SelectionListType
        {
            get { return _selectionListType; }
            // These properties use the SetField helper on this instance rather than calling
            // OnPropertyChanged directly as the properties above do.
            set { this.SetField(ref _selectionListType, value); }
        }

        private bool _isVisible;
        public virtual bool IsVisible
        {
            get { return _isVisible; }
            set { this.SetField(ref _isVisible, value); }
        }

        private bool _isEnabled;
        public virtual bool IsEnabled
        {
            get { return _isEnabled; }
            set { this.SetField(ref _isEnabled, value); }
        }

        public bool ShowOnCrystalLayer()
        {
            return false; // Irrelevant here
        }

        #endregion

        #endregion
    }
}
