/*
 * Keeps the embedded browser's visibility and URL for data binding, driven by show-browser
 * messages from the API message manager. The message handler is attached when Instance first
 * creates the shared object and is detached only by calling Unregister. Both setters notify on
 * every assignment, even when the value is unchanged.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

using VelleVan;
using VelleVan.Consts;

using SiCommonGUI.ViewModels;

using FenraNo;
using ControlCommands = FenraNo.Commands;
using SiCommonGUI.Views;

namespace SiCommonGUI.Managers
{
    public class SiCCEFBrowserManager : INotifyPropertyChanged
    {
        private bool _isBrowserVisible;
        private string _browserUrl;
        private static SiCCEFBrowserManager _instance;

        /// <summary>
        /// Private so the only instance comes through Instance; it starts hidden with an empty URL.
        /// </summary>
        private SiCCEFBrowserManager()
        {
            _isBrowserVisible = false;
            _browserUrl = string.Empty; 
        }

        public bool IsBrowserVisible 
        {
            get { return _isBrowserVisible; }
            set 
            {
                // No equality check here, so repeated assignments of the same value still notify.
                _isBrowserVisible = value;
                OnPropertyChanged("IsBrowserVisible");
            }
        }

        public string BrowserURL 
        {
            get { return _browserUrl; }
            set 
            {
                _browserUrl = value;
                OnPropertyChanged("BrowserURL");
            }
        }

        public static SiCCEFBrowserManager Instance
        {
            get
            {
                InitInstance();
                return _instance;
            }
        }

        private static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCCEFBrowserManager();
                _instance.Register();
            }
        }

        private void Register() 
        {
            SiCAPIMessageManager.Instance.GetHandler(
                typeof(SiCAPIMessageGUIShowBrowser)).Register(
                    new SiCAPIMessageHandler<SiSShowBrowserInfo>.MsgDelegate(
                        OnMessageGUICEFBrowser));
        }

        public void Unregister()
        {
            SiCAPIMessageManager.Instance.GetHandler(
                typeof(SiCAPIMessageGUIShowBrowser)).Unregister(
                    new SiCAPIMessageHandler<SiSShowBrowserInfo>.MsgDelegate(
                        OnMessageGUICEFBrowser));
        }

        /// <summary>
        /// Visibility is applied before the URL is examined. For example, a message with visibility
        /// true and an ignore-marker URL only shows the browser, while a message with visibility
        /// true and a blank URL ends up hidden.
        /// </summary>
        private void OnMessageGUICEFBrowser(SiSShowBrowserInfo data) 
        {
            if (data == null) 
            {
                return;
            }

            if (data.m_tsIsVisible != null)
            {
                IsBrowserVisible = data.m_tsIsVisible.Value;
            }

            if (SiSStringTemplates.IsIgnore(data.m_sURL))
            {
                return;
            }

            // A null, empty or whitespace-only URL hides the browser and keeps the previously set
            // URL.
            if (data.m_sURL.IsNullOrEmpty() || string.IsNullOrWhiteSpace(data.m_sURL))
            {
                IsBrowserVisible = false;
                return;
            }

            BrowserURL = data.m_sURL;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Callers in this class pass the property name explicitly, so the caller-name default is
        /// not relied on.
        /// </summary>
        protected virtual void OnPropertyChanged
            ([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
