/*
 * Manages the logged-in user and the startup and lock sequence against a hub, as a singleton whose
 * first access registers OnMessageArrived for users-management messages from the core. A message
 * carrying a hub IP either opens the modal login screen or raises CanStartApplication directly; a
 * successful login stores tokens and derives display names, and closing the login screen without
 * success also raises CanStartApplication. User menu commands post action messages back to the
 * core. An inactivity DispatcherTimer, restarted by every mouse move or key press on the main
 * window, reopens the login screen when it elapses. Timeout length and on/off switch live in the
 * user configuration.
 */
using IdentityModel.OidcClient;
using SiCommonGUI.ViewModel.SidePanel;
using VelleVan;
using VelleVan.Consts;
using FenraNo.Commands;
using FenraNo.CustomControls;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using ElteLix.ViewModel.SidePanel;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Exposes user data and menu state through INotifyPropertyChanged so views can bind to the
    /// shared Instance.
    /// </summary>
    public class SiCUsersManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Default idle time after the last mouse move or key press on the main window before the
        /// login screen is shown again; the user's choice is stored under LockTimeoutIntervalKey.
        /// </summary>
        private readonly TimeSpan _lockTimeoutInterval = TimeSpan.FromMinutes(5);
        /// <summary>
        /// Configuration key, User scope and Usability section, read with the 5 minute default
        /// above.
        /// </summary>
        private const string LockTimeoutIntervalKey = "LockTimeoutInterval";
        /// <summary>
        /// Configuration key in the same section; reads default to true when it is absent.
        /// </summary>
        private const string IsLockTimeoutEnabledKey = "IsLockTimeoutEnabled";

        /// <summary>
        /// Created by InitInstance, which also registers the message handler for it.
        /// </summary>
        private static SiCUsersManager _instance;
        /// <summary>
        /// Null until the first StartTimer call, which creates it and hooks its Tick handler once.
        /// </summary>
        private DispatcherTimer _userInteractionTimer;
        
        /// <summary>
        /// The token fields are filled by SaveLoginResult and read by SendTokensToCore.
        /// </summary>
        private string _identityToken = string.Empty;
        private string _accessToken = string.Empty;
        private string _refreshToken = string.Empty;
        private string _userProfileLink = string.Empty;

        //hubIP:11016/ids/
        private const string _hubIPStringFormat = "https://{0}:11016/ids/";
        
        /// <summary>
        /// Set true by every non-null message and false by INVALID_DEVICE; the lock timer only acts
        /// while it is true.
        /// </summary>
        private bool _hubAvailable;
        /// <summary>
        /// Decides whether a hub IP message opens the login screen or starts the application
        /// directly, and gates the lock timer.
        /// </summary>
        private bool _showLoginAtStartup;
        /// <summary>
        /// Expiration time from the login result, kept as text for the token message.
        /// </summary>
        private string _tokenExpirationDate;

        private string _guid = string.Empty;
        private string _userFirstName = string.Empty;
        private string _userLastName = string.Empty;
        private string _fullName = string.Empty;
        private string _shortName = string.Empty;
        private string _veryShortName = string.Empty;
        private string _roles = string.Empty;
        private string _description = string.Empty;
        private string _academicDegree = string.Empty;
        private bool _isEnabled;
        
        private bool _isVisible;
        /// <summary>
        /// Raises PropertyChanged only when the value changes; set from the isEnabled field of
        /// incoming messages.
        /// </summary>
        public bool IsEnabled 
        {
            get => _isEnabled;
            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    OnPropertyChanged(nameof(IsEnabled));
                }
            }
        }
        
        /// <summary>
        /// Set true after a login result is saved and false when the application starts without
        /// login.
        /// </summary>
        public bool IsVisible 
        {
            get => _isVisible;
            set
            {
                if (_isVisible != value)
                {
                    _isVisible = value;
                    OnPropertyChanged(nameof(IsVisible));
                }
            }
        }
        
        /// <summary>
        /// Holds the hub address built from the message's hub IP with the format string; empty
        /// until such a message arrives, and handed to each new login screen.
        /// </summary>
        public string HubIP { get; set; } = string.Empty;

        /// <summary>
        /// Unlike IsEnabled and IsVisible, this and the following name setters raise
        /// PropertyChanged on every set, even with an unchanged value.
        /// </summary>
        public string Guid
        {
            get => _guid;
            set
            {
                _guid = value;
                OnPropertyChanged(nameof(Guid));
            }
        }

        public string UserFirstName
        {
            get => _userFirstName;
            set
            {
                _userFirstName = value;
                OnPropertyChanged(nameof(UserFirstName));
            }
        }
        
        public string UserLastName
        {
            get => _userLastName;
            set
            {
                _userLastName = value;
                OnPropertyChanged(nameof(UserLastName));
            }
        }
        
        public string FullName
        {
            get => _fullName;
            set
            {
                _fullName = value;
                OnPropertyChanged(nameof(FullName));
            }
        }
        
        public string ShortName
        {
            get => _shortName;
            set
            {
                _shortName = value;
                OnPropertyChanged(nameof(ShortName));
            }
        }
        
        public string VeryShortName
        {
            get => _veryShortName;
            set
            {
                _veryShortName = value;
                OnPropertyChanged(nameof(VeryShortName));
            }
        }
        
        public string Roles
        {
            get => _roles;
            set
            {
                _roles = value;
                OnPropertyChanged(nameof(Roles));
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }
        
        public string AcademicDegree
        {
            get => _academicDegree;
            set
            {
                _academicDegree = value;
                OnPropertyChanged(nameof(AcademicDegree));
            }
        }
        

        /// <summary>
        /// Private so that the only instance comes from InitInstance.
        /// </summary>
        private SiCUsersManager()
        {

        }
        
        /// <summary>
        /// Runs InitInstance on every get, so the first read creates and registers the singleton.
        /// </summary>
        public static SiCUsersManager Instance
        {
            get
            {
                InitInstance();
                return _instance;
            }
        }

        /// <summary>
        /// Creates and registers only while no instance exists; later calls do nothing.
        /// </summary>
        public static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCUsersManager();
                _instance.Register();
            }
        }
        
        private bool _isUserMenuOpened;

        /// <summary>
        /// Set true by the open-menu command and false after each of the profile, switch-user and
        /// logout commands.
        /// </summary>
        public bool IsUserMenuOpened
        {
            get => _isUserMenuOpened;
            set
            {
                _isUserMenuOpened = value;
                OnPropertyChanged(nameof(IsUserMenuOpened));
            }
        }

        // Commands
        private SiCRelayCommand _openUserMenuCommand;
        /// <summary>
        /// Each command is created on first read and the same object is returned afterwards.
        /// </summary>
        public SiCRelayCommand OpenUserMenuCommand
        {
            get
            {
                if (_openUserMenuCommand == null)
                {
                    _openUserMenuCommand = new SiCRelayCommand(DoOpenUserMenuCommand);
                }

                return _openUserMenuCommand;
            }
        }

        public SiCRelayCommand EnterProfileCommand
        {
            get
            {
                if (_enterProfileCommand == null)
                {
                    _enterProfileCommand = new SiCRelayCommand(DoEnterProfileCommand);
                }

                return _enterProfileCommand;
            }
        }

        public SiCRelayCommand SwitchUserCommand
        {
            get
            {
                if (_switchUserCommand == null)
                {
                    _switchUserCommand = new SiCRelayCommand(DoSwitchUserCommand);
                }

                return _switchUserCommand;
            }
        }

        public SiCRelayCommand LogoutCommand
        {
            get
            {
                if (_logoutCommand == null)
                {
                    _logoutCommand = new SiCRelayCommand(DoLogoutCommand);
                }

                return _logoutCommand;
            }
        }

        private SiCRelayCommand _enterProfileCommand;
        private SiCRelayCommand _switchUserCommand;
        private SiCRelayCommand _logoutCommand;
        
        
        private void DoOpenUserMenuCommand(object obj)
        {
            IsUserMenuOpened = true;
        }
        
        /// <summary>
        /// The profile screen opens modally after the menu is closed, so this call blocks until
        /// that screen is closed.
        /// </summary>
        private void DoEnterProfileCommand(object obj)
        {
            SendDataToCore(SiEActionType.PROFILE);
            IsUserMenuOpened = false;
            
            ShowUserProfile();
        }

        private void DoSwitchUserCommand(object obj)
        {
            SendDataToCore(SiEActionType.SWITCH_USER);
            IsUserMenuOpened = false;
        }

        private void DoLogoutCommand(object obj)
        {
            SendDataToCore(SiEActionType.LOGOUT);
            IsUserMenuOpened = false;
        }

        /// <summary>
        /// Subscribes OnMessageArrived to the handler for users-management GUI messages; runs once,
        /// from InitInstance.
        /// </summary>
        private void Register()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIUsersManagement)).Register(new SiCAPIMessageHandler<SiSUsersManagementInfo>.MsgDelegate(OnMessageArrived));
        }

        public void Unregister()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIUsersManagement)).Unregister(new SiCAPIMessageHandler<SiSUsersManagementInfo>.MsgDelegate(OnMessageArrived));
        }

        /// <summary>
        /// Handles a message in a fixed order: enabled flag, guid, action type, then hub IP. A
        /// message carrying both RESTART and a hub IP reaches RestartApplication before the hub IP
        /// branch.
        /// </summary>
        private void OnMessageArrived(SiSUsersManagementInfo data)
        {
            if (data != null)
            {
                _hubAvailable = true;
                
                if (data.isEnabled != null)
                {
                    IsEnabled = (bool)data.isEnabled;
                }

                // Ignore markers and empty values leave the previous Guid in place.
                if (!SiSStringTemplates.IsIgnore(data.m_sGuid) && !string.IsNullOrEmpty(data.m_sGuid))
                {
                    Guid = data.m_sGuid;
                }

                // An invalid device lets the application start but marks the hub unavailable, so
                // the lock timer never opens the login screen.
                if (data.m_eActionType == SiEActionType.INVALID_DEVICE)
                {
                    _hubAvailable = false;
                    RaiseCanStartApplication();
                }
                else if (data.m_eActionType == SiEActionType.RESTART)
                {
                    RestartApplication();
                }
                
                // A hub IP triggers the startup step; with login at startup this call blocks in
                // ShowDialog until the login screen closes.
                if (!SiSStringTemplates.IsIgnore(data.m_sHubIP) && !string.IsNullOrEmpty(data.m_sHubIP))
                {
                    HubIP = string.Format(_hubIPStringFormat,data.m_sHubIP);
                    
                    if(_showLoginAtStartup)
                    {
                        ShowLoginWindow();
                    }
                    else
                    {
                        RaiseCanStartApplication();
                        IsVisible = false;
                    }
                }
            }
        }
        
        
        // Event managing the startup process
        public event EventHandler CanStartApplication;

        /// <summary>
        /// Raised with null sender and null args, from several paths: invalid device, no login at
        /// startup, successful login and a closed login screen.
        /// </summary>
        public void RaiseCanStartApplication()
        {
            CanStartApplication?.Invoke(null, null);
        }

        public event EventHandler LoginScreenClosed;


        private SiCHubLoginScreen _loginScreen;

        /// <summary>
        /// Moves the Closed, LoginSuccessful and IsVisibleChanged subscriptions from the old screen
        /// to the new one, so only the current screen's events reach this manager; setting null
        /// just detaches.
        /// </summary>
        public SiCHubLoginScreen LoginScreen
        {
            get => _loginScreen;
            set
            {
                if(_loginScreen != null)
                {
                    _loginScreen.Closed -= OnLoginScreenClosed;
                    _loginScreen.LoginSuccessful -= OnLoginSuccessful;
                    _loginScreen.IsVisibleChanged -= OnUserManagementScreenIsVisibleChanged;
                }
                
                _loginScreen = value;

                if (_loginScreen != null)
                {
                    _loginScreen.Closed += OnLoginScreenClosed;
                    _loginScreen.LoginSuccessful += OnLoginSuccessful;
                    _loginScreen.IsVisibleChanged += OnUserManagementScreenIsVisibleChanged;
                }
            }
        }

        /// <summary>
        /// Builds a fresh screen for each call, replacing the previous one in LoginScreen, and
        /// blocks in ShowDialog until it closes.
        /// </summary>
        public void ShowLoginWindow()
        {
            LoginScreen = new SiCHubLoginScreen(HubIP);
            LoginScreen.ShowLoginBrowser();
            LoginScreen.ShowDialog();
        }

        /// <summary>
        /// Stores tokens and derives names, e.g. first "Abcde" and last "Fg" give FullName "Abcde
        /// Fg", ShortName "ABC"+"FG" = "ABCFG", VeryShortName "AF"; with only "Ab" they give "Ab",
        /// "AB", "A". The last name is not set here, so it keeps its previous value. With no names
        /// the display fields stay unchanged, while IsVisible still becomes true.
        /// </summary>
        public void SaveLoginResult(LoginResult result)
        {
            _identityToken = result.IdentityToken;
            _accessToken = result.AccessToken;
            _refreshToken = result.RefreshToken;
            _tokenExpirationDate = result.AccessTokenExpiration.ToString();
            
            //process remaining claims
            UserFirstName = result.User.Identity.Name;

            bool hasFirstName = !string.IsNullOrEmpty(UserFirstName);
            bool hasLastName = !string.IsNullOrEmpty(UserLastName);
            if (hasFirstName && hasLastName)
            {
                FullName = UserFirstName + " " + UserLastName;
                // The Length > 3 checks keep Substring in range; names of three characters or
                // fewer are used whole.
                ShortName = UserFirstName.Length > 3 ? UserFirstName.Substring(0, 3).ToUpper() : UserFirstName.ToUpper();
                ShortName = UserLastName.Length > 3
                    ? ShortName + UserLastName.Substring(0, 3).ToUpper()
                    : ShortName + UserLastName.ToUpper();
                VeryShortName = UserFirstName.Substring(0, 1).ToUpper() + UserLastName.Substring(0, 1).ToUpper();
            }
            else if (hasFirstName || hasLastName)
            {
                string name = hasFirstName ? UserFirstName : UserLastName;
                FullName = name;
                ShortName = name.Length > 3 ? name.Substring(0, 3).ToUpper() : name.ToUpper();
                VeryShortName = name.Substring(0, 1).ToUpper();
            }
            
            IsVisible = true;
        }

        /// <summary>
        /// Does nothing unless the main window is a SiCCommonMainWindow; otherwise starts the idle
        /// period and restarts it on each previewed mouse move or key press.
        /// </summary>
        public void InitiateUserInteractionTimer()
        {
            SiCCommonMainWindow siCMainWindow = Application.Current.MainWindow as SiCCommonMainWindow;
            if (siCMainWindow != null)
            {
                StartTimer();
                siCMainWindow.PreviewMouseMove += OnMainWindowPreviewMouseMove;
                siCMainWindow.PreviewKeyDown += OnMainWindowPreviewKeyDown;
            }
        }

        /// <summary>
        /// Interval is read from configuration only when the timer is created; later changes arrive
        /// through SetLockTimeoutInterval.
        /// </summary>
        public void StartTimer()
        {
            // Stop followed by Start makes the lock timeout count from this call, not from the
            // previous start.
            if(_userInteractionTimer!=null)
                _userInteractionTimer.Stop();
            else if (_userInteractionTimer == null)
            {
                _userInteractionTimer = new DispatcherTimer();
                // Each tick locks only when the hub has answered and login at startup is on. While
                // the scanner subsystem has an acquisition started, the lock waits until the
                // status is EXPORT_END. A skipped tick leaves the timer running, so the check
                // repeats every lock timeout period.
                _userInteractionTimer.Tick += (object sender, EventArgs args) =>
                {
                    // If HUB is accessible, show login only if inactive during treatment
                    if (_hubAvailable && _showLoginAtStartup && GetIsLockTimeoutEnabled())
                    {
                        // Show login screen only if not treatment
                        if (SiCSubsystemManager.Instance.CurrentSubSystem != ESubsystemMap.SCANNER || 
                            (SiCSubsystemManager.Instance.CurrentSubSystem == ESubsystemMap.SCANNER &&
                            (!SiCAcquireDeviceModel.Instance.AcquireDeviceStarted ||
                             SiCAcquireDeviceModel.Instance.AcquireDeviceStatus == EGUIAcquireDeviceStatus.EXPORT_END)))
                        {
                            // Stopped before ShowLoginWindow blocks in ShowDialog, so no further tick
                            // opens another login screen while this one is open. The next mouse move
                            // or key press on the main window starts a new lock timeout period.
                            _userInteractionTimer.Stop();
                            ShowLoginWindow();
                        }
                    }
                };
                // With the default, 5 minutes without input on the main window trigger the lock
                // check.
                _userInteractionTimer.Interval = TimeSpan.FromMinutes(GetLockTimeoutInterval());
            }
            
            _userInteractionTimer.Start();
        }

        /// <summary>
        /// The stored idle time in minutes before the login screen locks the GUI.
        /// </summary>
        public int GetLockTimeoutInterval()
        {
            // Falls back to 5 minutes when the user configuration has no value.
            return SiCConfigurationManager.Instance.GetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability, LockTimeoutIntervalKey, (int)_lockTimeoutInterval.TotalMinutes);
        }

        /// <summary>
        /// Stores the idle time in minutes; a running timer takes it for its next period.
        /// </summary>
        public void SetLockTimeoutInterval(int minutes)
        {
            SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability, LockTimeoutIntervalKey, minutes);
            if (_userInteractionTimer != null)
            {
                _userInteractionTimer.Interval = TimeSpan.FromMinutes(minutes);
            }
        }

        public bool GetIsLockTimeoutEnabled()
        {
            return SiCConfigurationManager.Instance.GetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability, IsLockTimeoutEnabledKey, true);
        }

        public void SetIsLockTimeoutEnabled(bool isEnabled)
        {
            SiCConfigurationManager.Instance.SetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability, IsLockTimeoutEnabledKey, isEnabled);
        }

        /// <summary>
        /// Does nothing until both an access token and a refresh token have been saved, that is
        /// before a successful login.
        /// </summary>
        public void SendTokensToCore()
        {
            if (String.IsNullOrEmpty(_accessToken) || String.IsNullOrEmpty(_refreshToken))
            {
                return;
            }

            SiSUsersManagementInfo info = new SiSUsersManagementInfo();
            info.m_sAccessToken = _accessToken;
            info.m_sRefreshToken = _refreshToken;
            info.m_sTokenExpiration = _tokenExpirationDate;

            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAUsersManagement(info));
        }

        /// <summary>
        /// Sets only the action type; the message's other fields keep their defaults.
        /// </summary>
        private void SendDataToCore(SiEActionType userActionType)
        {
            SiSUsersManagementInfo info = new SiSUsersManagementInfo();
            info.m_eActionType = userActionType;

            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAUsersManagement(info));
        }

        /// <summary>
        /// The profile screen also drives the lock activation layer while visible; its handlers are
        /// removed again when it closes.
        /// </summary>
        private void ShowUserProfile()
        {
            var scr = new SiCUserProfileScreen(_userProfileLink);
            scr.IsVisibleChanged += OnUserManagementScreenIsVisibleChanged;
            scr.Closed += OnUserProfileWindowClosed;
            scr.ShowDialog();
        }

        /// <summary>
        /// Starts a new process from the base directory and the domain's friendly name, hides the
        /// side panels and main window, then shuts down. Without a SiCCommonMainWindow no new
        /// process starts, but the application still shuts down.
        /// </summary>
        private void RestartApplication()
        {
            var siCMainWindow = Application.Current?.MainWindow as SiCCommonMainWindow;
            if (siCMainWindow != null)
            {
                siCMainWindow.ShutDownAllowed = true;
                
                string currentProcessName = AppDomain.CurrentDomain.FriendlyName;
                Process.Start(AppDomain.CurrentDomain.BaseDirectory + currentProcessName);
                
                SiCSidePanelManager.Instance.HideSidePanels();
                siCMainWindow.Visibility = Visibility.Hidden;
            }
            
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Enables the main window's lock activation layer while a login or profile screen is
        /// visible and disables it when that screen hides.
        /// </summary>
        private void OnUserManagementScreenIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Window window = sender as Window;
            SiCCommonMainWindow mainWindow = Application.Current?.MainWindow as SiCCommonMainWindow;
            if(window != null && mainWindow != null && mainWindow.LockActivationLayerInstance != null)
            {
                if(window.IsVisible)
                {
                    mainWindow.LockActivationLayerInstance.IsEnabled = true;
                }
                else
                {
                    mainWindow.LockActivationLayerInstance.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Detaches Closed before the screen closes, so OnLoginScreenClosed does not run for a
        /// successful login; IsVisibleChanged stays attached so the lock layer is disabled when the
        /// screen hides.
        /// </summary>
        private void OnLoginSuccessful(object sender, EventArgs e)
        {
            LoginScreen.LoginSuccessful -= OnLoginSuccessful;
            LoginScreen.Closed -= OnLoginScreenClosed;
            SaveLoginResult((sender as SiCHubLoginScreen).LoginResult);
            RaiseCanStartApplication();
        }
        
        /// <summary>
        /// Reached only when the login screen closes without success: sets ShutDownAllowed on the
        /// main window and still lets the application start.
        /// </summary>
        private void OnLoginScreenClosed(object sender, EventArgs e)
        {
            var siCMainWindow = Application.Current?.MainWindow as SiCCommonMainWindow;
            if (siCMainWindow != null)
            {
                siCMainWindow.ShutDownAllowed = true;
            }
            RaiseCanStartApplication();
        }
        
        private void OnUserProfileWindowClosed(object sender, EventArgs e)
        {
            SiCUserProfileScreen window = sender as SiCUserProfileScreen;
            if (window != null)
            {
                window.IsVisibleChanged -= OnUserManagementScreenIsVisibleChanged;
                window.Closed -= OnUserProfileWindowClosed;
            }
        }

        /// <summary>
        /// Each input restarts the idle period from now.
        /// </summary>
        private void OnMainWindowPreviewMouseMove(object sender, MouseEventArgs e)
        {
            StartTimer();
        }

        private void OnMainWindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            StartTimer();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Callers pass nameof explicitly; CallerMemberName only fills the name when it is omitted.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
