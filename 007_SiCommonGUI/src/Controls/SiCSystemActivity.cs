using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Class for System Activity information
    /// </summary>
    public class SiCSystemActivity
    {
        #region C'tor

        /// <summary>
        /// Default Constructor
        /// </summary>
        private SiCSystemActivity()
        {
        }

        /// <summary>
        /// Initialisierung der SiCSystemActivity-Instanz (Singelton)
        /// </summary>
        public static void InitInstance()
        {
            // The handler is registered together with creation, so repeated calls do not add
            // further handlers.
            if (_instance == null)
            {
                _instance = new SiCSystemActivity();
                _instance.RegisterMessages();
            }
        }

        /// <summary>
        /// Registrierung der GUI-Messages, die von der SiCSystemActivity bearbeitet werden
        /// müssen
        /// </summary>
        private void RegisterMessages()
        {
            // Subscribes to system activity messages through the shared message manager.
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUISystemActivity)).Register(SystemActivityMessageArrived);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the Singleton instance.
        /// </summary>
        public static SiCSystemActivity Instance
        {
            // Every access goes through InitInstance, so callers need not initialise the singleton
            // first.
            get
            {
                InitInstance();
                return _instance;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Empfangsroutine; die Message (SiSSystemInfo) wird entgegen genommen und in der Klasse weiterverarbeitet.
        /// </summary>
        /// <param name="data">Message.</param>
        private void SystemActivityMessageArrived(SiSSystemActivityInfo data)
        {
        }
        #endregion

        #region Fields
        private static SiCSystemActivity _instance;
        #endregion
    }
}
