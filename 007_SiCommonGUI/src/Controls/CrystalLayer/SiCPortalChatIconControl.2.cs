/*
 * Shows a chat icon driven by API messages. While the control is loaded, its command queue's
 * Enqueue is registered with the portal chat icon handler, and the queue passes each message to a
 * processor that shows, updates or hides the icon. Show and update messages copy the count and the
 * optional selected and enabled flags into dependency properties. Clicking posts a portal chat
 * icon workflow message, and the label text follows culture changes while the control is loaded.
 */
using System.Windows;
using System.Windows.Controls;

using VelleVan;
using VelleVan.Consts;
using FenraNo;
using FenraNo.Base;
using FenraNo.Commands;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.CrystalLayer
{
    public partial class SiCPortalChatIconControl : Control
    {
        /// <summary>
        /// A new queue is created on every Loaded event and fed by the handler registration. It is
        /// null until the first load, so OnUnloaded depends on Loaded having run first.
        /// </summary>
        private SiCCommandQueue<SiSMessageGUIPortalChatIconData> messageQueue;
        /// <summary>
        /// Set true by a Visualize message and back to false by Clear; Update and ClearAndCreate
        /// leave it unchanged.
        /// </summary>
        public bool isInCreatedState = false;

        #region Static Constructor
        /// <summary>
        /// Creates the shared instance returned by Instance. It then makes this type the default
        /// style key, so the type's own themed style is looked up, and makes the icon collapsed by
        /// default so it stays hidden until a message shows it.
        /// </summary>
        static SiCPortalChatIconControl()
        {
            _instance = new SiCPortalChatIconControl();

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCPortalChatIconControl), new FrameworkPropertyMetadata(typeof(SiCPortalChatIconControl)));
            VisibilityProperty.OverrideMetadata(typeof(SiCPortalChatIconControl), new PropertyMetadata(Visibility.Collapsed));
        }

        #endregion Statische Constructoren

        #region Singleton

        public SiCPortalChatIconControl()
            : base()
        {
            this.Loaded += this.OnLoaded;
            this.Unloaded += this.OnUnloaded;

            // The command's can-execute check reads IsEnabled, so the command reports it cannot
            // execute while that property is false.
            IconClickCommand = new SiCRelayCommand(DoIconClickCommand, CanDoItemClickCommand);
        }

        private static readonly SiCPortalChatIconControl _instance;

        public static SiCPortalChatIconControl Instance
        {
            get
            {
                return _instance;
            }
        }

        #region DependencyProperty

        #region IconClickCommand 

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("IconClickCommand")]
        public SiCRelayCommand IconClickCommand
        {
            get { return (SiCRelayCommand)GetValue(IconClickCommandProperty); }
            set { SetValue(IconClickCommandProperty, value); }
        }

        public static readonly DependencyProperty IconClickCommandProperty =
            DependencyProperty.Register(
                "IconClickCommand",
                typeof(SiCRelayCommand),
                typeof(SiCPortalChatIconControl)
            );

        #endregion IconClickCommand

        #region IsSelected

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("IsSelected")]
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(
                "IsSelected",
                typeof(bool),
                typeof(SiCPortalChatIconControl),
                new FrameworkPropertyMetadata(false)
            );

        #endregion IsSelected

        #region IsEnabled

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("IsEnabled")]
        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        /// <summary>
        /// Registered for this type under the name IsEnabled with a default of true. The property
        /// above hides the inherited IsEnabled, so code in this class reads this value.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.Register(
                "IsEnabled",
                typeof(bool),
                typeof(SiCPortalChatIconControl),
                new FrameworkPropertyMetadata(true)
            );

        #endregion IsEnabled

        #region MessageCount

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("MessageCount")]
        public int MessageCount
        {
            get { return (int)GetValue(MessageCountProperty); }
            set { SetValue(MessageCountProperty, value); }
        }

        /// <summary>
        /// Defaults to 0 and is overwritten with the message's count on every show or update
        /// message.
        /// </summary>
        public static readonly DependencyProperty MessageCountProperty =
            DependencyProperty.Register(
                "MessageCount",
                typeof(int),
                typeof(SiCPortalChatIconControl),
                new FrameworkPropertyMetadata(0)
            );

        #endregion MessageCount

        #region Text

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Text")]
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Its metadata has no default, so it stays null until a culture change supplies a
        /// non-empty translation.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(
                "Text",
                typeof(string),
                typeof(SiCPortalChatIconControl)
            );
        #endregion Text

        #endregion DependencyProperty

        #endregion Singleton

        #region MessageController

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.messageQueue = new SiCCommandQueue<SiSMessageGUIPortalChatIconData>();
            this.messageQueue.ProcessCommand += this.MessageQueueController_Process;
            // The text follows culture changes only between this subscription and its removal in
            // OnUnloaded.
            SiCLanguageManager.CultureChanged += onCultureChanged;

            // Register message
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalChatIconLevel1)).Register(new SiCAPIMessageHandler<SiSMessageGUIPortalChatIconData>.MsgDelegate(this.messageQueue.Enqueue));

            return;
        }

        private void onCultureChanged(object sender, CultureChangeEventArgs e)
        {
            // Looks up the chat label key with an empty second argument; an empty or null result
            // leaves the previous text in place.
            string IDSTextTranslated = SiCLanguageManager.TranslateString("IDS_ActiveCorner_ConnectChat", "");
            if (!string.IsNullOrEmpty(IDSTextTranslated))
            {
                this.Text = IDSTextTranslated;
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Passes a new delegate over the same queue's Enqueue. .NET delegates with the same
            // target and method compare equal, so a handler that removes by equality finds the one
            // registered on load.
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPortalChatIconLevel1)).Unregister(new SiCAPIMessageHandler<SiSMessageGUIPortalChatIconData>.MsgDelegate(this.messageQueue.Enqueue));
            this.messageQueue.ProcessCommand -= this.MessageQueueController_Process;
            SiCLanguageManager.CultureChanged -= onCultureChanged;

            return;
        }

        private void MessageQueueController_Process(object sender, SiCHandledEventArgs<SiSMessageGUIPortalChatIconData> e)
        {
            SiSMessageGUIPortalChatIconData chatIconMessage = e.Data;
            // A message without data is ignored.
            if (chatIconMessage is null)
            {
                return;
            }

            switch (chatIconMessage.eMsgAction)
            {
                // Visualize marks the icon as created before showing it with the message's values.
                case SiEMessageAction.Visualize:
                {
                        isInCreatedState = true;
                        UpdateByIconData(chatIconMessage);
                    break;
                }
                // Update and ClearAndCreate also show the icon, even if no Visualize came first,
                // and leave the created flag as it is.
                case SiEMessageAction.Update:
                case SiEMessageAction.ClearAndCreate:
                    {
                        UpdateByIconData(chatIconMessage);

                    break;
                }
                // Clear only hides the icon and resets the flag; the count, selection and enabled
                // values keep their last values until the next show.
                case SiEMessageAction.Clear:
                {
                        this.Visibility = Visibility.Collapsed;
                        isInCreatedState = false;
                    break;
                }
                // Any other action is ignored.
                default:
                    break;
            }

            return;
        }

        /// <summary>
        /// Shows the icon with the data's count; a flag the data leaves null keeps its value.
        /// </summary>
        private void UpdateByIconData(SiSMessageGUIPortalChatIconData data)
        {
            Visibility = Visibility.Visible;
            // The count is always replaced, unlike the two flags below, which change only when the
            // message carries a value.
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

        #endregion MessageController

        #region Command

        private void DoIconClickCommand(object Parameter)
        {
            // Posts a new portal chat icon workflow message with no data; the command parameter is
            // not used.
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalChatIconLevel1() { });
        }

        private bool CanDoItemClickCommand(object Parameter)
        {
            // Reads this class's own IsEnabled, which a message may change, not the inherited
            // UIElement property.
            return this.IsEnabled;
        }
        #endregion Command
    }
}
