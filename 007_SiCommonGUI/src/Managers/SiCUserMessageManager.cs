/*
 * Keeps one shared dictionary of saved user notification data, keyed by string and created on
 * first access through Instance or InitInstance.
 */
using System.Collections.Generic;
using VelleVan.Consts;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Keeps the user messages saved for the restoration elements, by restoration element id.
    /// </summary>
    public class SiCUserMessageManager
    {
        /// <summary>
        /// Stays null until InitInstance runs and is never reset afterwards.
        /// </summary>
        private static SiCUserMessageManager _instance;

        private readonly Dictionary<string, SiSUserNotificationData> _savedMessages = new Dictionary<string, SiSUserNotificationData>();

        public static SiCUserMessageManager Instance
        {
            get
            {
                // Creates the instance when needed, so this getter never returns null.
                InitInstance();
                return _instance;
            }
        }

        public static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCUserMessageManager();
            }
        }

        public Dictionary<string, SiSUserNotificationData> SavedMessages
        {
            // Returns the live dictionary, so changes made by callers alter the shared state
            // directly.
            get { return _savedMessages; }
        }
    }
}
