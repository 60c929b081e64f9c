namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Singleton that keeps the state of the scan live view that the dock bar and the step menus
    /// depend on.
    /// </summary>
    public class SiCScanLiveViewManager
    {
        private static SiCScanLiveViewManager instance;

        public static SiCScanLiveViewManager Instance
        {
            get { return instance ?? (instance = new SiCScanLiveViewManager()); }
        }

        /// <summary>
        /// Whether the live mode is shown together with the object list; set by the view that
        /// shows them.
        /// </summary>
        public bool ShowLiveModeAndObjectList { get; set; }
    }
}
