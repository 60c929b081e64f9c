/*
 * Holds the state of a chat icon as bindable properties on one shared instance. The constructor
 * hooks a command queue into the API message manager. The queue's process event then runs a switch
 * on the message action: Create, Activate and Update show the icon and apply its data, while
 * Delete hides it. The click command posts a workflow message and may run only while IsEnabled is
 * true. The Text property is filled only from culture-change events, via a translation lookup.
 */
using System.ComponentModel;
using System.Windows;
using VelleVan;
using VelleVan.Consts;
using FenraNo;
using FenraNo.Commands;
using FenraNo.Base;

namespace SiCommonGUI.Controls
{
    public partial class SiCPortalChat : DependencyObject
    {
        #region Properties

        /// <summary>
        /// Assigned in the constructor, so it is never null on a constructed instance.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("IconClickCommand")]
        public SiCRelayCommand IconClickCommand
        {
            get { return (SiCRelayCommand)GetValue(IconClickCommandProperty); }
            set { SetValue(IconClickCommandProperty, value); }
        }

        [Browsable(true), Category("Evvovik"), Description("Visibility")]
        public Visibility Visibility
        {
            get { return (Visibility)GetValue(VisibilityProperty); }
            set { SetValue(VisibilityProperty, value); }
        }

        [Browsable(true), Category("Evvovik"), Description("IsSelected")]
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        [Browsable(true), Category("Evvovik"), Description("IsEnabled")]
        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        [Browsable(true), Category("Evvovik"), Description("MessageCount")]
        public int MessageCount
        {
            get { return (int)GetValue(MessageCountProperty); }
            set { SetValue(MessageCountProperty, value); }
        }

        [Browsable(true), Category("Evvovik"), Description("Text")]
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        #endregion

        #region Fields

        private SiCCommandQueue<SiSMessageGUIPortalChatIconData> messageQueue;
        /// <summary>
        /// Set to true only by a Create message and to false only by Delete. Activate and Update
        /// leave it unchanged.
        /// </summary>
        public bool isInCreatedState = false;

        #endregion

        #region Dependency Properties
        public static readonly DependencyProperty IconClickCommandProperty = DependencyProperty.Register("IconClickCommand", typeof(SiCRelayCommand), typeof(SiCPortalChat));

        /// <summary>
        /// Collapsed by default, so the icon stays hidden until the first message that calls
        /// UpdateByIconData.
        /// </summary>
        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register("Visibility", typeof(Visibility), typeof(SiCPortalChat), new FrameworkPropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(SiCPortalChat), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// False by default, so the click command stays blocked until a message explicitly enables
        /// it.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register("IsEnabled", typeof(bool), typeof(SiCPortalChat), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty MessageCountProperty = DependencyProperty.Register("MessageCount", typeof(int), typeof(SiCPortalChat), new FrameworkPropertyMetadata(0));
        /// <summary>
        /// Has no default metadata, so Text stays null until a culture change supplies a non-empty
        /// translation.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(SiCPortalChat));

        /// <summary>
        /// Static field initializers run in textual order, so this instance is built after every
        /// dependency property above is registered. That order matters because the constructor sets
        /// IconClickCommand through IconClickCommandProperty.
        /// </summary>
        private static readonly SiCPortalChat _instance = new SiCPortalChat();

        static SiCPortalChat()
        {
            VisibilityProperty.OverrideMetadata(typeof(DependencyObject), new PropertyMetadata(Visibility.Collapsed));
        }

        #endregion Dependency Properties

        #region CTOR

        public SiCPortalChat()
        {
            // The queue and its process handler are wired up before Enqueue is registered with the
            // message manager, so every enqueued message already has a processor. Each instance
            // constructed registers its own queue with the manager.
            messageQueue = new SiCCommandQueue<SiSMessageGUIPortalChatIconData>();
            messageQueue.ProcessCommand += MessageQueueController_Process;
            // Text is not set here; it first gets a value on the next culture change.
            FenraNo.Manager.SiCLanguageManager.CultureChanged += onCultureChanged;
            // Register for all messages
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalChatIconLevel1)).Register(messageQueue.Enqueue);
            IconClickCommand = new SiCRelayCommand(DoIconClickCommand, CanDoItemClickCommand);
        }

        /// <summary>
        /// Gets the Singleton instance.
        /// </summary>
        public static SiCPortalChat Instance
        {
            get { return _instance; }
        }

        #endregion CTOR
        private void onCultureChanged(object sender, FenraNo.Manager.CultureChangeEventArgs e)
        {
            // The translated text replaces Text only when it is non-empty, so a missing
            // translation keeps the previous text.
            string cultureConnectChat = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ActiveCorner_ConnectChat", "");
            if (string.IsNullOrEmpty(cultureConnectChat) == false)
            {
                Text = cultureConnectChat;
            }
        }

        #region Methods

        private void MessageQueueController_Process(object sender, SiCHandledEventArgs<SiSMessageGUIPortalChatIconData> e)
        {
            SiSMessageGUIPortalChatIconData data = e.Data;

            // Null payloads are dropped without any state change.
            if (data != null)
            {
                switch (data.eMsgAction)
                {
                    // All three showing actions share UpdateByIconData; only Create additionally
                    // marks the created state.
                    case SiEMessageAction.Create:
                        isInCreatedState = true;
                        UpdateByIconData(data);
                        break;
                    case SiEMessageAction.Activate:
                        UpdateByIconData(data);
                        break;
                    case SiEMessageAction.Update:
                        UpdateByIconData(data);
                        break;
                    case SiEMessageAction.Delete:
                        // Delete only hides the icon. MessageCount, IsSelected and IsEnabled keep
                        // their last values, so the click guard still reflects the old IsEnabled.
                        Visibility = Visibility.Collapsed;
                        isInCreatedState = false;
                        break;
                    default:
                        break;
                }
            }

        }

        /// <summary>
        /// Shows the icon with the data's count; a flag the data leaves null keeps its value.
        /// </summary>
        private void UpdateByIconData(SiSMessageGUIPortalChatIconData data)
        {
            Visibility = Visibility.Visible;
            // The count is overwritten on every showing action, while the two nullable flags below
            // change only when the message carries a value.
            MessageCount = (int)data.m_uiMessageCount;
            if (data.m_tsIsSelected.HasValue)
            {
                IsSelected = data.m_tsIsSelected.Value;
            }
            if (data.m_tsIsEnabled.HasValue)
            {
                IsEnabled = data.m_tsIsEnabled.Value;
            }
        }

        private void DoIconClickCommand(object Parameter)
        {
            // The click carries no data; the posted message alone signals that the icon was
            // pressed.
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalChatIconLevel1());
        }

        private bool CanDoItemClickCommand(object Parameter)
        {
            // The guard reads the dependency property on each query, so it follows the latest
            // enabled flag from the messages.
            return IsEnabled;
        }

        #endregion Methods
    }

}
