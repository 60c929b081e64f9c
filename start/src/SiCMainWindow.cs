using System.Windows;
using FenraNo.Manager;
using SiCommonGUI;
using SiCommonGUI.Controls.Mill.Status;
using SiCommonGUI.Managers;
using SiConfiguration;
using VelleVan;
using VelleVan.Consts;

namespace Start
{
    /// <summary>
    /// The main window of the program: the common main window, started over the message layer.
    /// </summary>
    public partial class SiCMainWindow : SiCCommonMainWindow
    {
        private bool _isGuiStarted;
        private bool _isUserInteractionTimerStarted;

        /// <summary>
        /// The window's template (SiCMainWindow.xaml) holds the parts that the common main window
        /// looks up: the main scene, the layers over it, the header bar, the side panels and the
        /// bottom dock area.
        /// </summary>
        public SiCMainWindow()
        {
            InitializeComponent();
        }

        private static SiCApp App
        {
            get { return (SiCApp)Application.Current; }
        }

        public override SiICommonAPIHandler ApiHandler
        {
            get { return App; }
        }

        /// <summary>
        /// The program needs its region and the evaluated API.
        /// </summary>
        public override bool IsAppRequirements()
        {
            return SiCApplicationInformationManager.Instance.RegionCountryID != 0 && GetAppRequirementsDetailCode() == 0;
        }

        /// <summary>
        /// 1 while the API is not evaluated, else 0.
        /// </summary>
        public override int GetAppRequirementsDetailCode()
        {
            return App.IsAPIEvaluated ? 0 : 1;
        }

        public override bool IsGuiStarted()
        {
            return _isGuiStarted;
        }

        /// <summary>
        /// Sends the core the start-application workflow action; false while the API is not
        /// evaluated.
        /// </summary>
        public override bool StartGui()
        {
            if (!App.IsAPIEvaluated)
            {
                return false;
            }
            new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateStartApplicationLevel1).Post();
            _isGuiStarted = true;
            return true;
        }

        /// <summary>
        /// False when the GUI was not started.
        /// </summary>
        public override bool StopGui()
        {
            bool wasStarted = _isGuiStarted;
            _isGuiStarted = false;
            return wasStarted;
        }

        /// <summary>
        /// Starts the managers of the common GUI that take core messages and that nothing on the
        /// way from the start creates, so that none of their messages is lost.
        /// </summary>
        protected override void InitProductManagers()
        {
            _ = SiCCEFBrowserManager.Instance;
            SiCUsersManager.Instance.CanStartApplication += OnCanStartApplication;
            SiCPortalManager.InitInstance();
            SiCDeviceChangeManager.InitInstance();
            SiCCameraStatusManager.InitInstance();
            SiCCompactParametersManager.InitInstance();
            SiCMediaPlayerManager.InitInstance();
            SiCMovingLegendManager.InitInstance();
            SiCThumbnailDragDropManager.InitInstance();
            SiCCountdownManager.InitInstance();
            SiCAcquireDeviceManager.InitInstance();
            _ = SiCDockBarIconVisibilityManager.Instance;
            _ = SiCSubsystemManager.Instance;
            _ = SiCMillStatusManager.Instance;
        }

        /// <summary>
        /// The users manager lets the application start after each sign-in at the hub (or at once
        /// without one): the core gets the sign-in's tokens, and the idle time after which the
        /// sign-in is asked again starts counting, once.
        /// </summary>
        private void OnCanStartApplication(object sender, System.EventArgs e)
        {
            SiCUsersManager.Instance.SendTokensToCore();
            if (!_isUserInteractionTimerStarted)
            {
                _isUserInteractionTimerStarted = true;
                SiCUsersManager.Instance.InitiateUserInteractionTimer();
            }
        }

        /// <summary>
        /// The licence agreement of the launcher's first-start dialog must be accepted; without it
        /// the program ends.
        /// </summary>
        protected override bool CheckStartupConditions()
        {
            return SiCConfigurationManagerBase.Instance.GetLicenseAgreementAccepted();
        }

        /// <summary>
        /// The texts of the common GUI and of the core.
        /// </summary>
        protected override void LoadLanguageResources()
        {
            SiCLanguageManager.AddResourceDictionary("SiCommonResources", "SiCommonCoreResources");
            SiCLanguageManager.AddResourceDictionary("SiCommonSysResources", "SiCommonSysCoreResources");
        }
    }
}
