using SiCommonGUI.ViewModel.Help;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Holds the view model of the quick help panel; created with the help manager.
    /// </summary>
    public class SiCQuickHelpManager
    {
        private static SiCQuickHelpManager _instance;

        public enum EHelpState
        {
            eHS_Undefined,
            eHS_Minimized,
            eHS_Maximized
        }

        private SiCQuickHelpManager()
        {
            HelpContentViewModel = new SiCHelpContentViewModel();
        }

        public static SiCQuickHelpManager Instance
        {
            get
            {
                InitInstance();
                return _instance;
            }
        }

        public SiCHelpContentViewModel HelpContentViewModel { get; private set; }

        public static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCQuickHelpManager();
            }
        }
    }
}
