/*
 * Stores and looks up the answers a user chose to remember for message boxes, in the
 * RememberedAnswers section of the user configuration. Keys are MD5 hashes of an explicit ID, or
 * of caption, text and type. Version-specific answers also pass the product version from the main
 * window's API handler. Registering as proxy callback lets SiCAPIMessageBoxRegistryManager ask
 * here for a remembered answer. Reset messages write 32000 under both the general and the
 * version-specific key of each listed ID.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using System;

namespace SiCommonGUI.Managers
{
    public class SiCMessageBoxRegistryManager
    {
        private static SiCMessageBoxRegistryManager _instance;
        /// <summary>
        /// Instance calls InitInstance only while the field is null, but each direct InitInstance
        /// call builds and registers a new manager and replaces the stored one.
        /// </summary>
        public static SiCMessageBoxRegistryManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    InitInstance();
                }

                return _instance;
            }
        }

        private SiCMessageBoxRegistryManager()
        {
            Register();
        }

        public static void InitInstance()
        {
            _instance = new SiCMessageBoxRegistryManager();
        }

        // ########################################################################
        // ########################################################################

        private void Register()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIMessageBoxReset)).Register((SiCAPIMessageHandler<SiSMessageBoxResetInfo>.MsgDelegate)ProcessMessage);
            SiCAPIMessageBoxRegistryManager.Instance.RegisterProxyCallback(HandleDataFromCallbackRoute);
        }

        private void Unregister()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIMessageBoxReset)).Unregister((SiCAPIMessageHandler<SiSMessageBoxResetInfo>.MsgDelegate)ProcessMessage);
        }

        // ########################################################################
        // ########################################################################

        // MessageBoxReset: gemerkte Antworten werden zurückgesetzt
        private void ProcessMessage(SiSMessageBoxResetInfo info)
        {
            string sVersion = (System.Windows.Application.Current.MainWindow as SiCCommonMainWindow)?.ApiHandler.GetProductInfo()?.sVersion;
            // 32000 is also what GetRememberedAnswer returns when nothing is stored, so after a
            // reset the key reads the same as an unset one.
            int nStdAnswer = 32000;

            foreach (string sGuid in info.m_idList)
            {
                SiSMessageBoxData data = new SiSMessageBoxData()
                {
                    sOptionalId = sGuid,
                    tsIsVersionSpecific = false
                };
                // The same data object is written twice with the flag flipped, covering both the
                // general and the version-specific entry for the ID.
                this.RememberAnswer(data, nStdAnswer);

                data.tsIsVersionSpecific = true;
                this.RememberAnswer(data, nStdAnswer);
            }
        }

        // ########################################################################
        // ########################################################################

        /// <summary>
        /// Anhand der Daten der Messagebox wird bestimmt, ob der User vorher beim Messagebox-Aufruf ausgesucht hatte,
        /// dass es kein Dialog geben soll sondern dass die Frage immer einfach mit "ja" beantwortet werden soll.
        /// 
        /// Falls folgendes in den gemerkten Antworten des Users eingetragen wurde:
        ///    "ConfirmAllOkCheckboxesForAutomaticTests"=dword:00000001
        /// Dann werden alle "Are you sure?" auch so beantwortet.
        /// </summary>
        /// <param name="data">Informationen aus der MessageBox, die eigentlich gerade angezeigt werden soll.</param>
        /// <returns>gecastetes Enum EMessageBoxResult</returns>
        private EMessageBoxResult HandleDataFromCallbackRoute(SiSMessageBoxData data)
        {
            try
            {
                // The stored integer is cast straight to EMessageBoxResult, so values without a
                // named member pass through as well; any exception during lookup yields UNKNOWN.
                return (EMessageBoxResult)this.GetRememberedAnswer(data);
            }
            catch
            {
                return EMessageBoxResult.UNKNOWN;
            }
        }

        public string GenerateRememberKey(SiSMessageBoxData data)
        {
            string input = null;
            // An explicit ID wins unless it is null or marked as ignore by SiSStringTemplates.
            // Otherwise caption, text and the type's number are concatenated: caption "Save", text
            // "Go on?" and type 2 hash the string "SaveGo on?2".
            if (data.sOptionalId != null && !SiSStringTemplates.IsIgnore(data.sOptionalId))
            {
                input = data.sOptionalId;
            }
            else
            {
                input = data.sCaption + data.sText + ((int)data.eType).ToString();
            }

            string key = SiCMD5Helper.GetMd5Hash(input);

            return key;
        }

        public void RememberAnswer(SiSMessageBoxData data, int value)
        {
            // Version-specific answers are written with the current product version as an extra
            // argument, so each version keeps its own value for the same key.
            if (data.tsIsVersionSpecific == true)
            {
                string sVersion = (System.Windows.Application.Current.MainWindow as SiCCommonMainWindow)?.ApiHandler.GetProductInfo()?.sVersion;
                SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.RememberedAnswers,
                    sVersion, GenerateRememberKey(data), value,
                    false);
            }
            else
            {
                SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.RememberedAnswers,
                    GenerateRememberKey(data), value);
            }
        }

        public int GetRememberedAnswer(SiSMessageBoxData data)
        {
            int nStdAnswer = 32000;

            // For CONFIRM boxes a nonzero ConfirmAllOkCheckboxesForAutomaticTests value returns 1
            // before any stored key is read.
            if (data.eType == EMessageBoxType.CONFIRM)
            {
                bool bAutomaticConfirmationActive = SiCConfigurationManager.Instance.GetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.RememberedAnswers,
                    "ConfirmAllOkCheckboxesForAutomaticTests", 0, true) != 0;
                if (bAutomaticConfirmationActive)
                {
                    return 1;
                }
            }

            // The version-specific lookup is used only when the flag equals true; otherwise the
            // general key is read, with 32000 as the default.
            if (data.tsIsVersionSpecific == true)
            {
                string sVersion = (System.Windows.Application.Current.MainWindow as SiCCommonMainWindow)?.ApiHandler.GetProductInfo()?.sVersion;
                return SiCConfigurationManager.Instance.GetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.RememberedAnswers,
                    sVersion, GenerateRememberKey(data), nStdAnswer, false, false);
            }
            else
            {
                return SiCConfigurationManager.Instance.GetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.RememberedAnswers,
                    GenerateRememberKey(data), nStdAnswer, false);
            }
        }
    }
}
