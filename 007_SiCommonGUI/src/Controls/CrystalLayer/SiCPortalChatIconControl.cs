/*
 * Shows a portal chat icon that starts hidden and reacts to API messages of one type. When loaded,
 * it creates a command queue and registers the queue's Enqueue with the message handler. Each
 * message the queue then raises through ProcessCommand is acted on by its action: Create, Update,
 * Activate or Delete. Unloading unregisters that same delegate and detaches the handlers, so it
 * expects OnLoaded to have run first. Clicking posts a different API message, and culture changes
 * re-translate Text.
 */
using System.ComponentModel;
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
        /// Points the default style key at this type so its theme style applies, and makes
        /// Collapsed the default visibility for every instance, so the icon stays hidden until a
        /// message shows it.
        /// </summary>
        static SiCPortalChatIconControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCPortalChatIconControl),
                new FrameworkPropertyMetadata(typeof(SiCPortalChatIconControl)));

            UIElement.VisibilityProperty.OverrideMetadata(typeof(SiCPortalChatIconControl),
                new PropertyMetadata(Visibility.Collapsed));
        }
        public SiCPortalChatIconControl()
        {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            // Built in the constructor so the command exists before any binding reads it; whether
            // it can run follows IsEnabled.
            IconClickCommand = new SiCRelayCommand(DoIconClickCommand, CanDoItemClickCommand);
        }
        private SiCCommandQueue<SiSMessageGUIPortalChatIconData> messageQueue;
        /// <summary>
        /// Set true by a Create message and false by Delete; Update and Activate leave it as it is.
        /// </summary>
        public bool isInCreatedState = false;

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // A fresh queue is made on each load; OnUnloaded relies on this field still holding
            // that same queue to remove the matching delegate.
            messageQueue = new SiCCommandQueue<SiSMessageGUIPortalChatIconData>();
            messageQueue.ProcessCommand += MessageQueueController_Process;
            SiCLanguageManager.CultureChanged += onCultureChanged;
            // The cast turns the method group into the handler's delegate type; incoming messages
            // are only enqueued here and are acted on when the queue raises ProcessCommand.
            SiCAPIMessageManager.Instance
                .GetHandler(typeof(SiCAPIMessageGUIPortalChatIconLevel1)).Register(
                    (SiCAPIMessageHandler<SiSMessageGUIPortalChatIconData>.
                    MsgDelegate)messageQueue.Enqueue);
            
        }

        private void onCultureChanged(object sender, CultureChangeEventArgs e)
        {
            string chatText = SiCLanguageManager.TranslateString(
                "IDS_ActiveCorner_ConnectChat", "");
            // An empty or missing translation keeps the previous Text instead of blanking it.
            if (!string.IsNullOrEmpty(chatText))
            {
                Text = chatText;
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Delegates compare equal by target and method, so a delegate rebuilt from the same
            // queue's Enqueue removes the one registered in OnLoaded.
            SiCAPIMessageManager.Instance
                .GetHandler(typeof(SiCAPIMessageGUIPortalChatIconLevel1)).Unregister(
                    (SiCAPIMessageHandler<SiSMessageGUIPortalChatIconData>.
                    MsgDelegate)messageQueue.Enqueue);
            messageQueue.ProcessCommand -= MessageQueueController_Process;
            SiCLanguageManager.CultureChanged -= onCultureChanged;
        }

        private void MessageQueueController_Process(object sender, SiCHandledEventArgs<SiSMessageGUIPortalChatIconData> e)
        {
            SiSMessageGUIPortalChatIconData messageGUIPortalChatIconData = e.Data;
            // A message without data is ignored.
            if (messageGUIPortalChatIconData == null)
            {
                return;
            }

            // The action is read through the base item type; any action not listed below changes
            // nothing.
            switch (((SiSPortalItemInfoBase)messageGUIPortalChatIconData).eMsgAction)
            {
                case SiEMessageAction.Create:
                    isInCreatedState = true;
                    UpdateByIconData(messageGUIPortalChatIconData);
                    break;
                case SiEMessageAction.Update:
                case SiEMessageAction.Activate:
                    UpdateByIconData(messageGUIPortalChatIconData);
                    break;
                case SiEMessageAction.Delete:
                    // Delete only hides the icon and clears the created flag.
                    Visibility = Visibility.Collapsed;
                    isInCreatedState = false;
                    break;
            }
        }

        #region Properties

        #region IconClickCommandProperty
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("IconClickCommand")]
        public SiCRelayCommand IconClickCommand
        {
            get => (SiCRelayCommand)GetValue(IconClickCommandProperty);
            set => SetValue(IconClickCommandProperty, value);
        }
        public static readonly DependencyProperty IconClickCommandProperty =
            DependencyProperty.Register("IconClickCommand",
            typeof(SiCRelayCommand), typeof(SiCPortalChatIconControl));

        private void DoIconClickCommand(object Parameter)
        {
            // A click only posts a message and changes no state of this control.
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPortalChatIconLevel1());
        }

        private bool CanDoItemClickCommand(object Parameter)
        {
            // The command is allowed only while the control is enabled.
            return IsEnabled;
        }
        #endregion IconClickCommandProperty

        #region IsSelectedProperty
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("IsSelected")]
        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected",
            typeof(bool), typeof(SiCPortalChatIconControl),
            new FrameworkPropertyMetadata(false));
        #endregion IsSelectedProperty

        #region MessageCountProperty

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("MessageCount")]
        public int MessageCount
        {
            get => (int)GetValue(MessageCountProperty);
            set => SetValue(MessageCountProperty, value);
        }

        public static readonly DependencyProperty MessageCountProperty =
            DependencyProperty.Register("MessageCount",
            typeof(int), typeof(SiCPortalChatIconControl),
            new FrameworkPropertyMetadata(0));
        #endregion MessageCountProperty

        #region TextProperty

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Text")]
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text",
            typeof(string), typeof(SiCPortalChatIconControl));
        #endregion TextProperty

        #endregion Properties

        /// <summary>
        /// One shared control made when the type is first initialized; like any instance, it
        /// registers for messages only if it is loaded into a visual tree.
        /// </summary>
        public static SiCPortalChatIconControl Instance => _instance;
        private static readonly SiCPortalChatIconControl _instance = new SiCPortalChatIconControl();
    }
}
