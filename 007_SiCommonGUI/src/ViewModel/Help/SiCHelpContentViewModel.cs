/*
 * Backs a help panel. It keeps help items in an observable collection, exposes them through the
 * collection's default view, and tracks the selected item by ID. It also exposes the panel's open
 * flag, minimized/maximized state and floating location, with commands that change them. The open
 * flag, help state and location are persisted through SiCConfigurationManager in the local
 * temporary diagnostics section, under a subpath named after the selected step or the active
 * subsystem, so each context keeps its own panel layout. Changes to the active subsystem or
 * selected step are observed on two singletons and, after a deferred dispatcher call, reload the
 * stored values for the new context. ApplyOptions merges options from a message with these stored
 * values, and Cleanup detaches the handlers the constructor registers.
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

namespace SiCommonGUI.ViewModel.Help
{
    /// <summary>
    /// View model that holds information for the help content display.
    /// </summary>
    public class SiCHelpContentViewModel :
        SiCViewModelBase,
        SiISelectionList<SiCHelpItemViewModel, SiESelectionListType>
    {
        // Private variables
        private static readonly string _regKeyFloatingLocationX = "Help_FloatingLocationX";
        private static readonly string _regKeyFloatingLocationY = "Help_FloatingLocationY";
        private static readonly string _regKeyHelpState = "Help_State";
        private static readonly string _regKeyHelpIsOpen = "Help_IsOpen";
        private static readonly string _quickHelpLoggerName = "Diagnostics.QuickHelp";
        /// <summary>
        /// Sentinel stored for X and Y when no location is recorded; LoadFloatingLocation treats
        /// either coordinate equal to it as nothing stored.
        /// </summary>
        private static readonly int _nullFloatingValue = int.MaxValue;
        /// <summary>
        /// Panel size in device-independent units, used by the view and by
        /// ConvertPanelPositionToScreenCoord to align the panel against the main window's edges or
        /// center.
        /// </summary>
        private static readonly double _panelWidth = 265;
        private static readonly double _panelHeight = 483;
        /// <summary>
        /// Offsets used only by the eHPP_Default case, which places the panel near the top-right
        /// corner of the main window instead of applying the caller's offsets.
        /// </summary>
        private static double _defaultHorizontalOffset = -95;
        private static double _defaultVerticalOffset = 80;

        /// <summary>
        /// While the active subsystem is in this list, IsSelectedStepOrSubSystemRelevantForPosition
        /// returns false whatever the step, so settings are stored under the subsystem name rather
        /// than a step name.
        /// </summary>
        private static readonly List<ESubsystemMap> _subsystemsWithoutStepBasedPositions =
            new List<ESubsystemMap>()
        {
            ESubsystemMap.eSSM_Undefined
        };

        /// <summary>
        /// Lets short names be read as help states; values written by SaveHelpState are enum member
        /// names and are read back through Enum.TryParse instead.
        /// </summary>
        private static readonly Dictionary<string, SiCQuickHelpManager.EHelpState> _helpStateMappings =
            new Dictionary<string, SiCQuickHelpManager.EHelpState>()
        {
            { "Undefined", SiCQuickHelpManager.EHelpState.eHS_Undefined },
            { "Minimized", SiCQuickHelpManager.EHelpState.eHS_Minimized },
            { "Maximized", SiCQuickHelpManager.EHelpState.eHS_Maximized }
        };

        // Properties
        public double PanelWidth
        {
            get { return _panelWidth; }
        }
        public double PanelHeight
        {
            get { return _panelHeight; }
        }
        /// <summary>
        /// Default view over _items; its current item drives SelectedItem and the enabled state of
        /// the left/right navigation commands.
        /// </summary>
        public ICollectionView HelpItemsView
        {
            get { return _helpItemsView; }
        }
        public SiCHelpItemViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // Setting this does not move the collection view's current item;
                // ChangeSelectedItem and ListUpdateCompleted update both the property and the
                // view.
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
        /// Same-value writes are ignored; a real change notifies bindings, stores the state for the
        /// current context unless it is eHS_Undefined, and raises HelpStateChanged.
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
        /// <summary>
        /// A real change is written to the configuration at once and raises IsOpenChanged;
        /// LoadIsOpen goes through this setter too, so a loaded value that differs is also written
        /// back and announced.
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
        /// Point? inequality is true when HasValue differs or either coordinate differs; a real
        /// change to a non-null value is saved and restarts the movement timer through
        /// HandleFloatingLocationChanged.
        /// </summary>
        public Point? FloatingLocation
        {
            get { return _floatingLocation; }
            set
            {
                if (_floatingLocation != value)
                {
                    _floatingLocation = value;
                    OnPropertyChanged(nameof(FloatingLocation));
                    HandleFloatingLocationChanged();
                }
            }
        }
        /// <summary>
        /// Layout values for the view; like the alignments below they only notify on an actual
        /// change and are never persisted.
        /// </summary>
        public Thickness ControlMargin
        {
            get { return _controlMargin; }
            set
            {
                if(_controlMargin != value)
                {
                    _controlMargin = value;
                    OnPropertyChanged(nameof(ControlMargin));
                }
            }
        }
        public HorizontalAlignment ControlHorizontalAlignment
        {
            get { return _controlHorizontalAlignment; }
            set
            {
                if (_controlHorizontalAlignment != value)
                {
                    _controlHorizontalAlignment = value;
                    OnPropertyChanged(nameof(ControlHorizontalAlignment));
                }
            }
        }
        public VerticalAlignment ControlVerticalAlignment
        {
            get { return _controlVerticalAlignment; }
            set
            {
                if (_controlVerticalAlignment != value)
                {
                    _controlVerticalAlignment = value;
                    OnPropertyChanged(nameof(ControlVerticalAlignment));
                }
            }
        }
        /// <summary>
        /// Plain notified flag; no code in this class reads or stores it.
        /// </summary>
        public bool IsFloating
        {
            get
            {
                return _isFloating;
            }
            set
            {
                if (_isFloating != value)
                {
                    _isFloating = value;
                    OnPropertyChanged(nameof(IsFloating));
                }
            }
        }

        // Commands
        public ICommand CloseCommand
        {
            get
            {
                // Each command is created on first access and then reused, so bindings always see
                // the same instance.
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
        public ICommand SelectedStepChangedCommand
        {
            get
            {
                if (_selectedStepChangedCommand == null)
                {
                    // Expects the ListBox as command parameter and keeps the selected help item
                    // scrolled into view; it is built without a can-execute delegate.
                    _selectedStepChangedCommand = new SiCRelayCommand(DoHelpSelectionChangedCommand, null);
                }

                return _selectedStepChangedCommand;
            }
        }

        // Events/Delegates
        public event Action<SiCQuickHelpManager.EHelpState> HelpStateChanged;
        /// <summary>
        /// Raised after the backing field is updated, so handlers receive the new state.
        /// </summary>
        protected virtual void OnHelpStateChanged()
        {
            HelpStateChanged?.Invoke(CurrentHelpState);
        }
        public event Action<bool> IsOpenChanged;
        protected virtual void OnIsOpenChanged()
        {
            IsOpenChanged?.Invoke(IsOpen);
        }

        // Constructors
        public SiCHelpContentViewModel()
        {
            // Initialize the collections
            _items = new ObservableCollection<SiCHelpItemViewModel>();
            // GetDefaultView returns the same shared view for the same collection, so any other
            // consumer of this collection's default view shares its current item.
            _helpItemsView = CollectionViewSource.GetDefaultView(_items);

            // Every move of the view's current item, including MoveCurrentTo calls from
            // ChangeSelectedItem and ListUpdateCompleted, reaches SelectedItem through this
            // handler.
            _helpItemsView.CurrentChanged += HelpItemsView_CurrentChanged;

            // Register to change in global system state
            _lastSubsystem = SiCWFLevel1States.Instance.ActiveSubsystem;
            // The subsystem at construction seeds _lastSubsystem so HandleSubsystemChanged can
            // compare with the previous value; both registrations keep references to this instance
            // until Cleanup.
            RegisterForActiveSubsystemChanged();
            RegisterForSelectedStepMenuItemChanged();

            // Start with an invisible
            this.CurrentHelpState = SiCQuickHelpManager.EHelpState.eHS_Undefined;
        }

        // Public methods
        public void Cleanup()
        {
            // Detaches from both singletons; without it the property descriptor and the step
            // manager's event keep this view model reachable and its handlers keep firing.
            UnregisterFromActiveSubsystemChanged();
            UnregisterFromSelectedStepMenuItemChanged();
        }
        /// <summary>
        /// Returns false and leaves the selection untouched when no item has the ID. _selectedID is
        /// set before MoveCurrentTo, so the CurrentChanged handler sees no ID change and writes no
        /// log entry.
        /// </summary>
        public bool ChangeSelectedItem(uint itemID)
        {
            SiCHelpItemViewModel item = GetHelpItemModelByID(itemID);
            if (item != null)
            {
                _selectedID = itemID;
                SelectedItem = item;
                _helpItemsView.MoveCurrentTo(item);

                return true;
            }

            return false;
        }
        /// <summary>
        /// Open flag, in priority order: a forced explicit value, then a toggle of the current
        /// value, then the value stored for the current context, otherwise isOpen or, if that is
        /// null, true. Forcing without a value falls through to the toggle check. Example:
        /// bForceOpen false, toggleOpen null, nothing stored and isOpen null gives IsOpen = true.
        /// </summary>
        public void ApplyOptions(bool? isOpen, bool bForceOpen, bool? toggleOpen, SiCQuickHelpManager.EHelpState helpState, bool bForceState, SiEHelpPanelPosition position, double dHorizontalOffset, double dVerticalOffset, bool bForcePosition = false)
        {
            if (bForceOpen && isOpen.HasValue)
            {
                IsOpen = isOpen.Value;
            }
            else if (toggleOpen.HasValue && toggleOpen.Value == true)
            {
                IsOpen = !IsOpen;
            }
            else if(!(LoadIsOpen()))
            {
                if (isOpen.HasValue)
                {
                    IsOpen = isOpen.Value;
                }
                else
                {
                    IsOpen = true;
                }
            }

            // A forced state other than eHS_Undefined becomes both default and current. Otherwise
            // eHS_Undefined is replaced by eHS_Minimized as the default, and LoadHelpState uses it
            // only if no stored state is found; with null relevance the current state is left as
            // it is.
            if (bForceState && helpState != SiCQuickHelpManager.EHelpState.eHS_Undefined)
            {
                _defaultHelpState = helpState;
                CurrentHelpState = _defaultHelpState;
            }
            else
            {
                _defaultHelpState = (helpState == SiCQuickHelpManager.EHelpState.eHS_Undefined) ? SiCQuickHelpManager.EHelpState.eHS_Minimized : helpState;
                LoadHelpState();
            }

            // The default location is always computed from the current main window but applied
            // only when nothing was stored or the position is forced; a forced position overwrites
            // a just-loaded one and, when they differ, saves it.
            _defaultFloatingLocation = ConvertPanelPositionToScreenCoord(position, dHorizontalOffset, dVerticalOffset);
            bool bloadedLoaction = LoadFloatingLocation();
            if (!bloadedLoaction || bForcePosition)
            {
                FloatingLocation = _defaultFloatingLocation;
            }

            // Logging
            Log($"Options from message applied. " +
                $"New state: open: {IsOpen} (forced: {bForceOpen}, toggle: {toggleOpen}) state: {CurrentHelpState} (forced: {bForceState}) position: {FloatingLocation} (forced: {bForcePosition})");
        }

        // Commands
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
        /// Enabled only when a previous item exists. With three items at positions 0 to 2 this is
        /// true at 1 and 2, while NavRight is true at 0 and 1; for an empty list, position -1
        /// enables neither.
        /// </summary>
        private bool CanDoHelpNavLeftCommand(object parameter)
        {
            return _helpItemsView.CurrentPosition > 0;
        }
        private bool CanDoHelpNavRightCommand(object parameter)
        {
            return _helpItemsView.CurrentPosition < _items.Count - 1;
        }
        /// <summary>
        /// Does not change IsOpen itself; it only posts a close request through
        /// SiCAPIMessageManager and logs.
        /// </summary>
        private void DoHelpCloseCommand(object parameter)
        {
            // Send a message to close the help
            SiCAPIMessageWFAHelp messageWFA = new SiCAPIMessageWFAHelp(new SiSMessageWFAHelpData(SiEHelpMenuFunction.eHMF_Close));
            SiCAPIMessageManager.Instance.Post(messageWFA);

            // Logging
            Log("Help closed");
        }
        /// <summary>
        /// Logs before the change; the setter then saves the state and raises HelpStateChanged only
        /// if the state really changes.
        /// </summary>
        private void DoHelpMinimizeCommand(object parameter)
        {
            // Change state to minimized
            Log("Help minimized");
            CurrentHelpState = SiCQuickHelpManager.EHelpState.eHS_Minimized;
        }
        private void DoHelpMaximizeCommand(object parameter)
        {
            Log("Help maximized");
            CurrentHelpState = SiCQuickHelpManager.EHelpState.eHS_Maximized;
        }
        private void DoHelpNavLeftCommand(object parameter)
        {
            // Moving the view's current item updates SelectedItem through
            // HelpItemsView_CurrentChanged; CanDoHelpNavLeftCommand guards against moving before
            // the first item.
            _helpItemsView.MoveCurrentToPrevious();
        }
        private void DoHelpNavRightCommand(object parameter)
        {
            _helpItemsView.MoveCurrentToNext();
        }
        private void DoHelpSelectionChangedCommand(object parameter)
        {
            // Any parameter that is not a ListBox becomes null through the cast and is ignored.
            ListBox list = parameter as ListBox;
            list?.ScrollIntoView(SelectedItem);
        }

        // Protected/Private methods
        private void RegisterForActiveSubsystemChanged()
        {
            // Watch for change in selected subsystem
            var dpd1 = DependencyPropertyDescriptor
                .FromProperty(SiCWFLevel1States.ActiveSubsystemProperty, typeof(SiCWFLevel1States));
            // AddValueChanged keeps a reference to this handler on the singleton until
            // RemoveValueChanged runs in Cleanup.
            dpd1.AddValueChanged(SiCWFLevel1States.Instance, HandleSubsystemChanged);
        }
        private void UnregisterFromActiveSubsystemChanged()
        {
            var dpd1 = DependencyPropertyDescriptor
                .FromProperty(SiCWFLevel1States.ActiveSubsystemProperty, typeof(SiCWFLevel1States));
            // Removal matches because the method group yields an equal delegate for the same
            // instance and method.
            dpd1.RemoveValueChanged(SiCWFLevel1States.Instance, HandleSubsystemChanged);
        }
        private void RegisterForSelectedStepMenuItemChanged()
        {
            SiCStepMenuManager.Instance.SelectedStepMenuItemChanged += HandleStepChanged;
        }
        private void UnregisterFromSelectedStepMenuItemChanged()
        {
            SiCStepMenuManager.Instance.SelectedStepMenuItemChanged -= HandleStepChanged;
        }
        /// <summary>
        /// Linear search that returns the first item with the ID, skips null entries, and returns
        /// null when nothing matches.
        /// </summary>
        private SiCHelpItemViewModel GetHelpItemModelByID(uint id)
        {
            return _items.FirstOrDefault(item =>
            {
                return item != null && item.ItemID == id;
            });
        }
        /// <summary>
        /// Keeps _selectedID in step with the item's IsSelected flag. A selected item claims the
        /// selection, and a deselected item clears it to 0 only if it was the one selected.
        /// </summary>
        private void SetSelectedID(SiCHelpItemViewModel item)
        {
            if (item.IsSelected)
            {
                _selectedID = item.ItemID;
            }
            else if(_selectedID == item.ItemID)
            {
                _selectedID = 0;
            }
        }

        /// <summary>
        /// Returns true only when a stored string exists and parses as a boolean, such as True or
        /// false; otherwise IsOpen is unchanged. With null relevance nothing is read at all.
        /// </summary>
        private bool LoadIsOpen()
        {
            bool bLoaded = false;
            bool? isValidPosition = IsSelectedStepOrSubSystemRelevantForPosition();
            if (isValidPosition.HasValue)
            {
                // Marker default that tells a missing entry apart from a stored value.
                string stringNotAvailable = "<NotAvailable>";
                string isOpenString = SiCConfigurationManager.Instance.GetConfigString(SiConfiguration.SiEConfigScope.eCS_LocalTemp, SiConfiguration.SiEConfigSection.eCST_Diagnostics,
                    GetConfigSubPath(), _regKeyHelpIsOpen, stringNotAvailable);


                if (!(string.Equals(isOpenString, stringNotAvailable)) && Boolean.TryParse(isOpenString, out bool isOpenBool))
                {
                    IsOpen = isOpenBool;
                    bLoaded = true;
                }
            }

            return bLoaded;
        }
        /// <summary>
        /// Writes True or False, which Boolean.TryParse reads back in LoadIsOpen; nothing is
        /// written when relevance is null.
        /// </summary>
        private void SaveIsOpen()
        {
            bool? isValidPosition = IsSelectedStepOrSubSystemRelevantForPosition();
            if (isValidPosition.HasValue)
            {
                SiCConfigurationManager.Instance.SetConfigString(SiConfiguration.SiEConfigScope.eCS_LocalTemp, SiConfiguration.SiEConfigSection.eCST_Diagnostics,
                    GetConfigSubPath(), _regKeyHelpIsOpen, IsOpen.ToString());
            }
        }
        private bool LoadFloatingLocation()
        {
            bool bLoaded = false;
            bool? isValidPosition = IsSelectedStepOrSubSystemRelevantForPosition();
            if (isValidPosition.HasValue)
            {
                // Makes SaveFloatingLocation skip the write that the setter below triggers, so a
                // value just read is not written back.
                _isLoadingLocation = true;

                int floatingValueX, floatingValueY;
                floatingValueX = SiCConfigurationManager.Instance.GetConfigInt(SiConfiguration.SiEConfigScope.eCS_LocalTemp, SiConfiguration.SiEConfigSection.eCST_Diagnostics,
                    GetConfigSubPath(), _regKeyFloatingLocationX, _nullFloatingValue);
                floatingValueY = SiCConfigurationManager.Instance.GetConfigInt(SiConfiguration.SiEConfigScope.eCS_LocalTemp, SiConfiguration.SiEConfigSection.eCST_Diagnostics,
                    GetConfigSubPath(), _regKeyFloatingLocationY, _nullFloatingValue);

                // Both coordinates must be present; if either is missing, the location stays
                // unchanged and false is returned.
                if (floatingValueX != _nullFloatingValue && floatingValueY != _nullFloatingValue)
                {
                    FloatingLocation = new Point(floatingValueX, floatingValueY);
                    // Remembering the loaded value lets WindowMovementTimer_Tick tell a load apart
                    // from a user move.
                    _loadedFloatingLocation = FloatingLocation;
                    bLoaded = true;
                }

                _isLoadingLocation = false;
            }

            return bLoaded;
        }
        private void SaveFloatingLocation()
        {
            if (_isLoadingLocation)
            {
                // When loading the location from registry, the location setter is called and the SaveFloatingLocation method is invoked
                // This would lead to a loop with the next if, in which the location would be loaded again with the setter.
                // So we need to skip this if we are currently loading, to prevent this.
                return;
            }

            bool? isValidPosition = IsSelectedStepOrSubSystemRelevantForPosition();
            if (isValidPosition.HasValue)
            {
                int floatingValueX, floatingValueY;

                if (!FloatingLocation.HasValue)
                {
                    // A missing location is stored as the sentinel in both coordinates, which
                    // LoadFloatingLocation reads as nothing stored.
                    floatingValueX = _nullFloatingValue;
                    floatingValueY = _nullFloatingValue;
                }
                else
                {
                    // Convert.ToInt32 rounds to the nearest integer with halves to even, so 120.5
                    // is stored as 120 and 121.5 as 122.
                    floatingValueX = Convert.ToInt32(FloatingLocation.Value.X);
                    floatingValueY = Convert.ToInt32(FloatingLocation.Value.Y);
                }

                SiCConfigurationManager.Instance.SetConfigInt(SiConfiguration.SiEConfigScope.eCS_LocalTemp, SiConfiguration.SiEConfigSection.eCST_Diagnostics,
                    GetConfigSubPath(), _regKeyFloatingLocationX, floatingValueX);
                SiCConfigurationManager.Instance.SetConfigInt(SiConfiguration.SiEConfigScope.eCS_LocalTemp, SiConfiguration.SiEConfigSection.eCST_Diagnostics,
                    GetConfigSubPath(), _regKeyFloatingLocationY, floatingValueY);
            }
        }
        /// <summary>
        /// Uses the stored state when it maps or parses, otherwise _defaultHelpState; the
        /// assignment saves and announces it only if it differs from the current state.
        /// </summary>
        private void LoadHelpState()
        {
            bool? isValidPosition = IsSelectedStepOrSubSystemRelevantForPosition();
            if (isValidPosition.HasValue)
            {
                CurrentHelpState = GetConfigEnum(_regKeyHelpState, _defaultHelpState, _helpStateMappings);
            }
        }
        private void SaveHelpState()
        {
            bool? isValidPosition = IsSelectedStepOrSubSystemRelevantForPosition();
            if (isValidPosition.HasValue)
            {
                // Stores the enum member name, for example eHS_Maximized, which TryGetConfigEnum
                // reads back through Enum.TryParse.
                SiCConfigurationManager.Instance.SetConfigString(SiConfiguration.SiEConfigScope.eCS_LocalTemp, SiConfiguration.SiEConfigSection.eCST_Diagnostics,
                    GetConfigSubPath(), _regKeyHelpState, CurrentHelpState.ToString());
            }
        }
        /// <summary>
        /// The subpath stays cached until DelayedHandleSubsystemOrStepChanged clears it, so all
        /// loads and saves between context changes use one key set. An empty subpath fails the
        /// IsNullOrEmpty check and is recomputed on every call.
        /// </summary>
        private string GetConfigSubPath()
        {
            if (!string.IsNullOrEmpty(_cachedConfigSubPath))
            {
                // Cache subpath
                return _cachedConfigSubPath;
            }

            string subpath;
            bool? isValidPosition = IsSelectedStepOrSubSystemRelevantForPosition();
            // true selects per-step storage, false per-subsystem storage and null an empty
            // subpath; the load and save methods already skip the null case.
            if(isValidPosition == true)
            {
                subpath = SiCStepMenuManager.Instance.SelectedStepMenuItem.ToString();
            }
            else if(isValidPosition == false)
            {
                subpath = SiCWFLevel1States.Instance.ActiveSubsystem.ToString();
            }
            else
            {
                subpath = string.Empty;
            }

            // Cache subpath
            _cachedConfigSubPath = subpath;
            return subpath;
        }
        /// <summary>
        /// Tri-state result. If the active subsystem is in _subsystemsWithoutStepBasedPositions the
        /// result is false, whatever the step. Otherwise an undefined step gives null and a defined
        /// step gives true. Example: a listed subsystem with a defined step yields false, and an
        /// unlisted subsystem with step eMIF_Undefined yields null, so nothing is loaded or saved.
        /// </summary>
        private static bool? IsSelectedStepOrSubSystemRelevantForPosition()
        {
            bool? isValidPosition = true;

            // If neither step nor subsystem is selected, use fall back settings
            if(SiCStepMenuManager.Instance.SelectedStepMenuItem == SiEMenuItemFunction.eMIF_Undefined)
            {
                isValidPosition = false;
            }

            // If the current subsystem has no step based help positions, use fallback settings
            if (_subsystemsWithoutStepBasedPositions.Contains(SiCWFLevel1States.Instance.ActiveSubsystem))
            {
                isValidPosition = false;
            }
            else if(isValidPosition == false)
            {
                isValidPosition = null;
            }

            return isValidPosition;
        }
        /// <summary>
        /// Starts from the main window's top-left screen position, adds an anchor offset for the
        /// chosen position, then adds the caller's offsets. Example: window at (100, 50), size 1200
        /// x 800, eHPP_Bottom with zero offsets gives X = 100 + 600 - 132.5 = 567.5 and Y = 50 +
        /// 800 - 483 = 367. Without a main window the result is (0, 0); an unlisted position gives
        /// the window origin.
        /// </summary>
        private Point ConvertPanelPositionToScreenCoord(SiEHelpPanelPosition position, double dHorizontalOffset, double dVerticalOffset)
        {
            Point targetScreenPosition = new Point(0, 0);

            if (Application.Current?.MainWindow != null)
            {
                targetScreenPosition = Application.Current.MainWindow.PointToScreen(new Point(0, 0));

                double dMainWindowWidth = Application.Current.MainWindow.ActualWidth;
                double dMainWindowHeight = Application.Current.MainWindow.ActualHeight;

                switch (position)
                {
                    case SiEHelpPanelPosition.eHPP_Bottom:
                        targetScreenPosition.X += (dMainWindowWidth / 2) - (_panelWidth / 2) + dHorizontalOffset;
                        targetScreenPosition.Y += dMainWindowHeight - _panelHeight + dVerticalOffset;
                        break;
                    case SiEHelpPanelPosition.eHPP_Center:
                        targetScreenPosition.X += (dMainWindowWidth / 2) - (_panelWidth / 2) + dHorizontalOffset;
                        targetScreenPosition.Y += (dMainWindowHeight / 2) - (_panelHeight / 2) + dVerticalOffset;
                        break;
                    case SiEHelpPanelPosition.eHPP_Top:
                        targetScreenPosition.X += (dMainWindowWidth / 2) + dHorizontalOffset;
                        targetScreenPosition.Y += 0 + dVerticalOffset;
                        break;
                    case SiEHelpPanelPosition.eHPP_BottomLeft:
                        targetScreenPosition.X += 0 + dHorizontalOffset;
                        targetScreenPosition.Y += dMainWindowHeight - _panelHeight + dVerticalOffset;
                        break;
                    case SiEHelpPanelPosition.eHPP_CenterLeft:
                        targetScreenPosition.X += 0 + dHorizontalOffset;
                        targetScreenPosition.Y += (dMainWindowHeight / 2) - (_panelHeight / 2) + dVerticalOffset;
                        break;
                    case SiEHelpPanelPosition.eHPP_TopLeft:
                        targetScreenPosition.X += 0 + dHorizontalOffset;
                        targetScreenPosition.Y += 0 + dVerticalOffset;
                        break;
                    case SiEHelpPanelPosition.eHPP_BottomRight:
                        targetScreenPosition.X += dMainWindowWidth - _panelWidth + dHorizontalOffset;
                        targetScreenPosition.Y += dMainWindowHeight - _panelHeight + dVerticalOffset;
                        break;
                    case SiEHelpPanelPosition.eHPP_CenterRight:
                        targetScreenPosition.X += dMainWindowWidth - _panelWidth + dHorizontalOffset;
                        targetScreenPosition.Y += (dMainWindowHeight / 2) - (_panelHeight / 2) + dVerticalOffset;
                        break;
                    case SiEHelpPanelPosition.eHPP_TopRight:
                        targetScreenPosition.X += dMainWindowWidth - _panelWidth + dHorizontalOffset;
                        targetScreenPosition.Y += 0 + dVerticalOffset;
                        break;
                    case SiEHelpPanelPosition.eHPP_Default:
                        // For the window above this gives X = 100 + 1200 - 265 - 95 = 940 and Y =
                        // 50 + 80 = 130.
                        targetScreenPosition.X += dMainWindowWidth - _panelWidth + _defaultHorizontalOffset;
                        targetScreenPosition.Y += 0 + _defaultVerticalOffset;
                        break;
                    default:
                        break;
                }
            }

            return targetScreenPosition;
        }
        private TEnum GetConfigEnum<TEnum>(string registryKey, TEnum defaultValue, IDictionary<string, TEnum> mappings = null) where TEnum : struct
        {
            // The struct constraint alone admits any value type, so the enum check happens at run
            // time; a value that cannot be read falls back to defaultValue.
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("The generic type argument 'TEnum' must be an enum type!");
            }

            TEnum configValue;
            bool bFound = TryGetConfigEnum(registryKey, out configValue, mappings);
            if (!bFound)
            {
                configValue = defaultValue;
            }

            return configValue;
        }
        /// <summary>
        /// Mappings take priority over Enum.TryParse, which matches member names case-sensitively
        /// and also accepts numeric strings. A missing entry reads as the empty string, which
        /// matches no mapping and fails to parse, so false is returned.
        /// </summary>
        private bool TryGetConfigEnum<TEnum>(string registryKey, out TEnum configValue, IDictionary<string, TEnum> mappings = null) where TEnum : struct
        {
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("The generic type argument 'TEnum' must be an enum type!");
            }

            bool bFound;
            string configString = SiCConfigurationManager.Instance.GetConfigString(SiConfiguration.SiEConfigScope.eCS_LocalTemp, SiConfiguration.SiEConfigSection.eCST_Diagnostics,
                GetConfigSubPath(), registryKey, string.Empty);

            if (mappings != null && mappings.ContainsKey(configString))
            {
                configValue = mappings[configString];
                bFound = true;
            }
            else
            {
                bFound = Enum.TryParse(configString, out configValue);
            }

            return bFound;
        }

        // Event handling
        protected virtual void HandleFloatingLocationChanged()
        {
            // Save the changes when moving the window. Also start a timer to detect if the end of moving has been reached
            if (FloatingLocation != null)
            {
                // Only non-null locations reach this point; setting FloatingLocation to null
                // leaves the stored value and the timer untouched.
                SaveFloatingLocation();

                // If the window was resetted to the loaded floating location, we want to reset that too
                if(_loadedFloatingLocation != null && _loadedFloatingLocation != FloatingLocation)
                {
                    // Any location that differs from the last loaded one clears it, so the timer
                    // tick logs a move. LoadFloatingLocation assigns _loadedFloatingLocation only
                    // after this handler has run.
                    _loadedFloatingLocation = null;
                }

                // Wait for end of moving
                RestartWindowMovementTimer();
            }
        }
        private void HandleCurrentHelpStateChanged()
        {
            // Save state
            if (CurrentHelpState != SiCQuickHelpManager.EHelpState.eHS_Undefined)
            {
                // eHS_Undefined is never saved, but HelpStateChanged is raised for every real
                // change, including a change to eHS_Undefined.
                SaveHelpState();
            }

            OnHelpStateChanged();
        }
        private void HandleIsOpenChanged()
        {
            // Save state
            SaveIsOpen();

            OnIsOpenChanged();
        }
        private void HelpItemsView_CurrentChanged(object sender, EventArgs e)
        {
            // CurrentItem is null when the view is before the first or after the last item;
            // SelectedItem then becomes null while _selectedID keeps its last value.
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
        private void HandleSubsystemChanged(object sender, EventArgs e)
        {
            // Only use automatic switching when a step is selected
            // or on an subsystem that has no step based help positions
            bool? isValidPosition = IsSelectedStepOrSubSystemRelevantForPosition();
            // Reloads when the new context falls back to subsystem storage, or when leaving a
            // subsystem that had no step-based layout. _lastSubsystem is updated after the check
            // so the next change compares against this one.
            if (isValidPosition == false || _subsystemsWithoutStepBasedPositions.Contains(_lastSubsystem))
            {
                HandleSubsystemOrStepChanged();
            }
            
            // Cache subsystem
            _lastSubsystem = SiCWFLevel1States.Instance.ActiveSubsystem;
        }
        private void HandleStepChanged(object sender, EventArgs e)
        {
            // Only use help positions specific for the step
            bool? isValidPosition = IsSelectedStepOrSubSystemRelevantForPosition();
            // Step changes matter here only when the step itself keys the storage; in fallback or
            // null contexts they are ignored.
            if (isValidPosition == true)
            {
                HandleSubsystemOrStepChanged();
            }
        }
        private void HandleSubsystemOrStepChanged()
        {
            // Clear the cached subpath as a subsystem or step has changed
            // delay execution to make sure, the settings are applied after the steps are set
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
                new Action(() => DelayedHandleSubsystemOrStepChanged()),
                System.Windows.Threading.DispatcherPriority.Render);
        }
        private void DelayedHandleSubsystemOrStepChanged()
        {
            // The cache is cleared first so the loads below read the keys of the new context.
            // State and location are reloaded only when an open flag was stored for it, so a
            // context without stored settings keeps the current panel state.
            _cachedConfigSubPath = null;

            // Update position and state when yet initialized
            if (LoadIsOpen())
            {
                LoadHelpState();
                LoadFloatingLocation();
            }
        }

        // Window movement timer
        private const int WindowMovementTime = 150;
        /// <summary>
        /// Created on demand and discarded at each tick; null means no movement is pending.
        /// </summary>
        private DispatcherTimer _WindowMovementDispatcherTimer = null;
        private void RestartWindowMovementTimer()
        {
            if (_WindowMovementDispatcherTimer == null)
            {
                // Runs on this view model's Dispatcher at Send priority with a 150 ms interval.
                _WindowMovementDispatcherTimer = new DispatcherTimer(
                new TimeSpan(0, 0, 0, 0, WindowMovementTime),
                DispatcherPriority.Send, new EventHandler(WindowMovementTimer_Tick), Dispatcher);
            }
            else
            {
                // Stopping and starting again resets the interval, so the tick fires only 150 ms
                // after the last change.
                _WindowMovementDispatcherTimer.Stop();
            }

            _WindowMovementDispatcherTimer.Start();
        }
        private void StopWindowMovementTimer()
        {
            if (_WindowMovementDispatcherTimer != null)
            {
                // Stops, unhooks and drops the timer; the next location change creates a fresh
                // one.
                _WindowMovementDispatcherTimer.Stop();
                _WindowMovementDispatcherTimer.Tick -= WindowMovementTimer_Tick;
                _WindowMovementDispatcherTimer = null;
            }
        }
        private bool IsWindowMovementTimerEnabled()
        {
            bool bReturn = false;
            if (_WindowMovementDispatcherTimer != null)
            {
                bReturn = _WindowMovementDispatcherTimer.IsEnabled;
            }
            return bReturn;
        }
        /// <summary>
        /// This timer is used to check if a movement of the drag and drop dialog has been ended. To do so we always start this timer, when the window moves (means when the Top and Left properties are set) and stop it, if the top or left properties changed again (this is necessary because this method is fired on every call of the setters). After the timer has reached its interval time, we have the position of the new external location.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void WindowMovementTimer_Tick(object sender, EventArgs args)
        {
            // Check if the timer ended, but the and saved location is identical
            // to the current one. If they are not identical, the change is logged
            if (_loadedFloatingLocation != FloatingLocation)
            {
                Log($"Floating location changed to {FloatingLocation}");
            }

            // Discarding the timer after its first tick means each burst of movement produces at
            // most one log entry.
            StopWindowMovementTimer();
        }

        // Logging
        private void Log(string logMessage, [CallerMemberName] string callerMember = null, [CallerFilePath] string callerFile = null, [CallerLineNumber] int callerLine = -1)
        {
            // Each entry is written at debug level to the quick-help logger, prefixed with the
            // active subsystem and selected step; caller member, file and line come from the
            // caller-info attributes.
            SiCLogger.LogWithLoggerName(
                SiELogLevel.eLL_Debug,
                _quickHelpLoggerName,
                $"Phase: {SiCWFLevel1States.Instance.ActiveSubsystem} " +
                $"Step: {SiCStepMenuManager.Instance.SelectedStepMenuItem} " +
                $"Event: {logMessage}",
                callerMember,
                callerFile,
                callerLine
                );
        }

        // Selection Lists
        public void ListUpdateStarted()
        {
        }
        public void ListUpdateCompleted()
        {
            // Move the selected item after all changes have been performed. 
            // If we would move during an add, the add would not succeed, because you can not add while performing a move
            SelectedItem = GetHelpItemModelByID(_selectedID);
            _helpItemsView.MoveCurrentTo(SelectedItem);
        }
        public void AddItem(SiCHelpItemViewModel item)
        {
            // Null items are ignored. An added item with IsSelected set only records its ID here;
            // ListUpdateCompleted applies the selection later.
            if (item != null)
            {
                _items.Add(item);

                SetSelectedID(item);
            }
        }
        public void AddRange(System.Collections.IList list)
        {
            foreach (object obj in list)
            {
                // Entries that are not SiCHelpItemViewModel become null through the cast and are
                // skipped by AddItem.
                AddItem(obj as SiCHelpItemViewModel);
            }
        }
        public void UpdateRange(System.Collections.IList list)
        {
            foreach (object obj in list)
            {
                UpdateItem(obj as SiCHelpItemViewModel);
            }
        }
        public bool UpdateItem(SiCHelpItemViewModel item)
        {
            // Merges into the stored instance with the same ID instead of replacing it, so the
            // collection and view keep the same object. Returns false without adding when the ID
            // is unknown, and takes the selection flag from the incoming item.
            SiCHelpItemViewModel foundItem = GetHelpItemModelByID(item.ItemID);

            if (foundItem == null)
            {
                return false;
            }

            foundItem.Update(item);

            SetSelectedID(item);

            return true;
        }
        public void RemoveRange(System.Collections.IList list)
        {
            foreach (object obj in list)
            {
                RemoveItem(obj as SiCHelpItemViewModel);
            }
        }
        public bool RemoveItem(SiCHelpItemViewModel item)
        {
            // Removes the stored instance matched by ID, not necessarily the object passed in;
            // _selectedID is left unchanged.
            SiCHelpItemViewModel foundItem = GetHelpItemModelByID(item.ItemID);

            if (foundItem == null)
            {
                return false;
            }

            return _items.Remove(foundItem);
        }
        public void ClearItems()
        {
            // Writes the backing fields directly, so no change notification is raised for
            // SelectedItem or CurrentHelpContext; HelpTopic and the panel state are kept.
            _items.Clear();
            _selectedItem = null;
            _selectedID = 0;
            _helpContext = SiEHelpContext.eHC_Undefined;
        }

        /// <summary>
        /// Fixed values returned for SiISelectionList; ContainerType is always null and
        /// ShowOnCrystalLayer always false.
        /// </summary>
        public Type ContainerType
        {
            get { return null; }
        }
        public SiESelectionListType SelectionListType
        {
            get { return _selectionListType; }
            set { SetField(ref _selectionListType, value, nameof(SelectionListType)); }
        }
        public virtual bool IsVisible
        {
            get { return _isVisible; }
            set { SetField(ref _isVisible, value, nameof(IsVisible)); }
        }
        public virtual bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetField(ref _isEnabled, value, nameof(IsEnabled)); }
        }
        public bool ShowOnCrystalLayer()
        {
            return false;
        }

        public object GetSelectedItem()
        {
            return SelectedItem;
        }

        // Private variables for properties and fields
        private Thickness _controlMargin = new Thickness(0, 0, 0, 0);
        private HorizontalAlignment _controlHorizontalAlignment = HorizontalAlignment.Center;
        private VerticalAlignment _controlVerticalAlignment = VerticalAlignment.Center;

        // SelectionLists
        private SiESelectionListType _selectionListType;
        private bool _isVisible;
        private bool _isEnabled;

        // Properties
        private bool _isLoadingLocation;
        /// <summary>
        /// Backing store for HelpItemsView; within this class items are added, removed and cleared
        /// only through the selection-list methods.
        /// </summary>
        private ObservableCollection<SiCHelpItemViewModel> _items;
        private ICollectionView _helpItemsView;
        /// <summary>
        /// ID of the item to select, with 0 meaning none; it is recorded during list updates and
        /// applied to SelectedItem by ListUpdateCompleted.
        /// </summary>
        private uint _selectedID;
        private SiCHelpItemViewModel _selectedItem;
        private string _helpTopic;
        private SiEHelpContext _helpContext;
        private SiCQuickHelpManager.EHelpState _currentHelpState;
        /// <summary>
        /// Fallback used by LoadHelpState when nothing valid is stored; ApplyOptions sets it before
        /// each load.
        /// </summary>
        private SiCQuickHelpManager.EHelpState _defaultHelpState;
        private Point? _floatingLocation;
        private bool _isFloating;
        private Point? _defaultFloatingLocation;

        private bool _isOpen;
        /// <summary>
        /// Last location read from configuration; it is cleared once the location differs from it,
        /// and the timer tick compares against it to decide whether to log.
        /// </summary>
        private Point? _loadedFloatingLocation;

        /// <summary>
        /// Subsystem active before the latest change, read by HandleSubsystemChanged before it is
        /// replaced.
        /// </summary>
        private ESubsystemMap _lastSubsystem;
        private string _cachedConfigSubPath;

        // Commands
        private ICommand _maximizeCommand;
        private ICommand _minimizeCommand;
        private ICommand _closeCommand;
        private ICommand _navLeftCommand;
        private ICommand _navRightCommand;
        private ICommand _selectedStepChangedCommand;
    }
}
