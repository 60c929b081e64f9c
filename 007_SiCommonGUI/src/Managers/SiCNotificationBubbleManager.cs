/*
 * Shows notification bubbles on request from API messages and reports back how the user dealt with
 * them. Incoming bubble messages are queued in a command queue, and its ProcessCommand event
 * routes each one by action to the create or delete handlers. Creating a bubble builds its header,
 * text and button, radio button and check box definitions, and stores the bubble under its ID in
 * _currentBubbles. When a control is clicked or the bubble closes, SendResponse posts a reply
 * carrying the clicked control and the current states of all controls. The bubble is then closed
 * and removed, and its Closed handler is detached first so that only one reply is sent.
 */
using System;

using System.Collections.Generic;

using System.Linq;

using System.Windows;

using System.Windows.Controls;

using System.Windows.Media;

using VelleVan;

using VelleVan.Consts;

using FenraNo;

using FenraNo.Base;

using FenraNo.CustomControls;

using FenraNo.Diagnostics;

using FenraNo.Manager;



namespace SiCommonGUI.Managers

{

    /// <summary>
    /// Singleton reached through Instance, which creates the object and registers it for bubble
    /// messages on first access.
    /// </summary>
    public class SiCNotificationBubbleManager

    {

        private static SiCNotificationBubbleManager _instance;

        

        /// <summary>
        /// Buffers incoming messages so they are handled one by one through
        /// _dataQueue_ProcessCommand rather than directly in the message callback.
        /// </summary>
        private SiCCommandQueue<SiSMessageGUINotificationBubbleData> _dataQueue;

        /// <summary>
        /// Open bubbles keyed by the ID from the create message; responses read control states from
        /// here, so an entry must stay until its response has been sent.
        /// </summary>
        private Dictionary<string, SiCNotificationBubble> _currentBubbles = new Dictionary<string, SiCNotificationBubble>();





        private SiCNotificationBubbleManager()

        {

            _dataQueue = new SiCCommandQueue<SiSMessageGUINotificationBubbleData>();

            // Subscribed before any message can arrive, because Register only runs after this
            // constructor returns.
            _dataQueue.ProcessCommand += _dataQueue_ProcessCommand;

        }



        public static SiCNotificationBubbleManager Instance

        {

            get

            {

                InitInstance();

                return _instance;

            }

        }



        /// <summary>
        /// Creates the instance and registers it for bubble messages only when none exists, so
        /// repeated calls add no second message subscription.
        /// </summary>
        public static void InitInstance()

        {

            if (_instance == null)

            {

                _instance = new SiCNotificationBubbleManager();

                _instance.Register();

            }

        }

        

        private void Register()

        {

            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUINotificationBubble)).Register((SiCAPIMessageHandler<SiSMessageGUINotificationBubbleData>.MsgDelegate)OnMessageArrived);

        }



        public void Unregister()

        {

            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUINotificationBubble)).Unregister((SiCAPIMessageHandler<SiSMessageGUINotificationBubbleData>.MsgDelegate)OnMessageArrived);

        }



        private void OnMessageArrived(SiSMessageGUINotificationBubbleData data)

        {

            _dataQueue.Enqueue(data);

        }



        /// <summary>
        /// Routes a queued message by its action; a message whose action is not create, update or
        /// delete is dropped without effect.
        /// </summary>
        private void _dataQueue_ProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUINotificationBubbleData> e)

        {

            if (e.Data.eMsgAction == SiEMessageAction.eMA_Create)

            {

                ProcessCreateMessage(e.Data);

            }

            else if (e.Data.eMsgAction == SiEMessageAction.eMA_Update)

            {

                ProcessUpdateMessage(e.Data);

            }

            else if (e.Data.eMsgAction == SiEMessageAction.eMA_Delete)

            {

                ProcessDeleteMessage(e.Data);

            }

        }



        /// <summary>
        /// Rejects a create with an empty or ignore-template ID, or an ID that is already open, so
        /// each ID maps to at most one bubble.
        /// </summary>
        private void ProcessCreateMessage(SiSMessageGUINotificationBubbleData data)

        {

            if (string.IsNullOrEmpty(data.m_sId) || SiSStringTemplates.IsIgnore(data.m_sId))

            {

                SiCDebugHelper.ErrorWithSource(this, "eMA_Create - No ID has been specified when creating a NotificationBubble!");

                return;

            }

            if (_currentBubbles.ContainsKey(data.m_sId))

            {

                SiCDebugHelper.ErrorWithSource(this, "eMA_Create - A NotificationBubble with the ID '{0}' already exists!", data.m_sId);

                return;

            }

            ShowNewBubble(data);

        }



        private void ProcessUpdateMessage(SiSMessageGUINotificationBubbleData siSMessageGUINotificationBubbleData)

        {

            throw new NotSupportedException("Update-Nachrichten für NotificationBubbles werden aktuell noch nicht unterstützt!");

        }



        /// <summary>
        /// Deleting an ID that is not open only calls Remove on the dictionary, which changes
        /// nothing.
        /// </summary>
        private void ProcessDeleteMessage(SiSMessageGUINotificationBubbleData data)

        {

            CloseAndRemoveBubble(data.m_sId);

        }





        /// <summary>
        /// The bubble is added to _currentBubbles before it is shown, so a response triggered from
        /// it can find it by ID.
        /// </summary>
        private void ShowNewBubble(SiSMessageGUINotificationBubbleData data)

        {

            SiCNotificationBubble bubble = new SiCNotificationBubble

            {

                Id = data.m_sId

            };

            _currentBubbles.Add(bubble.Id, bubble);



            bubble.HeaderText = GetStringValue(data.m_sHeaderText, data.m_sHeaderTextResourceKey);



            // The icon is set only when a main window exists to search for the resource; otherwise
            // HeaderIcon is left untouched.
            if (Application.Current != null && Application.Current.MainWindow != null)

            {

                object iconResLookup = Application.Current.MainWindow.TryFindResource(data.m_sHeaderIconResourceKey);

                // The resource may be an ImageBrush or a bare ImageSource; a brush is unwrapped to
                // its image, and any other resource type leaves the icon null.
                ImageBrush iconAsImageBrush = iconResLookup as ImageBrush;

                ImageSource iconAsImageSource = iconResLookup as ImageSource;

                if (iconAsImageBrush != null)

                {

                    iconAsImageSource = iconAsImageBrush.ImageSource;

                }

                bubble.HeaderIcon = iconAsImageSource;

            }



            SiCNotificationBubbleDefaultContent defaultContent = new SiCNotificationBubbleDefaultContent();

            defaultContent.ContentText = GetStringValue(data.m_sContentText, data.m_sContentTextResourceKey);



            // Splitting by type keeps each kind in its own list in the order the message gave it.
            IEnumerable<SiSControlDefinition> buttonDefs = from controlDef in data.m_aControls where controlDef.m_eControlType == SiEControlType.eCT_PushButton select controlDef;

            IEnumerable<SiSControlDefinition> radioButtonDefs = from controlDef in data.m_aControls where controlDef.m_eControlType == SiEControlType.eCT_RadioButton select controlDef;

            IEnumerable<SiSControlDefinition> checkBoxDefs = from controlDef in data.m_aControls where controlDef.m_eControlType == SiEControlType.eCT_CheckBox select controlDef;



            // CreateControls is lazy, so the control definitions are only built when the foreach
            // loops below enumerate them.
            IEnumerable<SiCControlDefinition> buttonControlDefs = CreateControls(buttonDefs, data.m_sId);

            IEnumerable<SiCControlDefinition> radioButtonControlDefs = CreateControls(radioButtonDefs, data.m_sId);

            IEnumerable<SiCControlDefinition> checkBoxControlDefs = CreateControls(checkBoxDefs, data.m_sId);



            foreach (SiCButtonDefinition buttonDef in buttonControlDefs.OfType<SiCButtonDefinition>())

            {

                // With the bold rubber stamp style, each default button goes to the front; for
                // buttons A, B (default), C (default) the result is C, B, A.
                if (SiCThemeSettings.CurrentControlStyle == EControlStyle.eCS_BoldRubberStamps && buttonDef.IsDefault)

                {

                    defaultContent.Buttons.Insert(0, buttonDef);

                }

                else

                {

                    defaultContent.Buttons.Add(buttonDef);

                }

            }

            foreach (SiCRadioButtonDefinition radioButtonDef in radioButtonControlDefs.OfType<SiCRadioButtonDefinition>())

            {

                defaultContent.RadioButtons.Add(radioButtonDef);

            }

            foreach (SiCCheckBoxDefinition checkBoxDef in checkBoxControlDefs.OfType<SiCCheckBoxDefinition>())

            {

                defaultContent.CheckBoxes.Add(checkBoxDef);

            }



            bubble.Content = defaultContent;



            // bubble_Closed handles a close not started by this manager, such as the header close
            // button.
            bubble.Closed += bubble_Closed;

            bubble.Show();

        }



        /// <summary>
        /// Detaches bubble_Closed before closing so that closing here does not raise a second
        /// response; the dictionary entry is removed even when no bubble was found.
        /// </summary>
        private void CloseAndRemoveBubble(string bubbleId)

        {

            SiCNotificationBubble bubble = GetBubble(bubbleId);

            if (bubble != null)

            {

                bubble.Closed -= bubble_Closed;

                bubble.Close();

            }

            _currentBubbles.Remove(bubbleId);

        }



        /// <summary>
        /// Sends the response before removing the bubble, because GetCoreControlDefinitions looks
        /// the bubble up in _currentBubbles to read its control states.
        /// </summary>
        private void bubble_Closed(object sender, EventArgs e)

        {

            SiCNotificationBubble bubble = sender as SiCNotificationBubble;

            if (bubble != null)

            {

                SendResponse(bubble.Id);

                CloseAndRemoveBubble(bubble.Id);

            }

        }





        /// <summary>
        /// Iterator that maps each message control definition to a GUI definition; an unsupported
        /// type yields null, which the OfType calls in ShowNewBubble drop.
        /// </summary>
        private IEnumerable<SiCControlDefinition> CreateControls(IEnumerable<SiSControlDefinition> coreControlDefs, string bubbleId)

        {

            foreach (SiSControlDefinition coreControlDef in coreControlDefs)

            {

                SiCControlDefinition controlDef = null;

                if (coreControlDef.m_eControlType == SiEControlType.eCT_PushButton)

                {

                    controlDef = CreateButton(coreControlDef, bubbleId);

                }

                else if (coreControlDef.m_eControlType == SiEControlType.eCT_RadioButton)

                {

                    controlDef = CreateRadioButton(coreControlDef, bubbleId);

                }

                else if (coreControlDef.m_eControlType == SiEControlType.eCT_CheckBox)

                {

                    controlDef = CreateCheckBox(coreControlDef, bubbleId);

                }

                yield return controlDef;

            }

        }



        private SiCButtonDefinition CreateButton(SiSControlDefinition coreButtonDef, string bubbleId)

        {

            SiCButtonDefinition buttonDef = CreateControl<SiCButtonDefinition>(coreButtonDef, bubbleId);

            // A missing default flag is read as false.
            buttonDef.IsDefault = coreButtonDef.m_tsIsDefault.GetValueOrDefault();



            // Every push button closes its bubble after its click has been reported in
            // HandleControlClick.
            buttonDef.ClosesOnClick = true;



            return buttonDef;

        }



        private SiCRadioButtonDefinition CreateRadioButton(SiSControlDefinition coreRadioButtonDef, string bubbleId)

        {

            SiCRadioButtonDefinition radioButtonDef = CreateControl<SiCRadioButtonDefinition>(coreRadioButtonDef, bubbleId);



            // A missing selection value is read as unchecked.
            radioButtonDef.IsChecked = coreRadioButtonDef.isSelected.GetValueOrDefault();



            return radioButtonDef;

        }



        private SiCCheckBoxDefinition CreateCheckBox(SiSControlDefinition coreCheckBoxDef, string bubbleId)

        {

            SiCCheckBoxDefinition checkBoxDef = CreateControl<SiCCheckBoxDefinition>(coreCheckBoxDef, bubbleId);



            checkBoxDef.IsChecked = coreCheckBoxDef.isSelected.GetValueOrDefault();



            return checkBoxDef;

        }



        /// <summary>
        /// Shared setup for all control kinds: the identifier carries both bubble and control ID so
        /// a click can be traced back to its bubble, and the label follows the same text rules as
        /// the header.
        /// </summary>
        private TControlDef CreateControl<TControlDef>(SiSControlDefinition coreControlDef, string bubbleId) where TControlDef : SiCControlDefinition, new()

        {

            TControlDef controlDef = new TControlDef();

            controlDef.Identifier = GetControlIdentifier(bubbleId, coreControlDef.m_sId);

            controlDef.Content = GetStringValue(coreControlDef.m_sContentText, coreControlDef.m_sContentTextResourceKey);

            controlDef.ClickAction = HandleControlClick;

            return controlDef;

        }



        /// <summary>
        /// Click callback for every control; it reports the clicked control's ID first and only
        /// then closes the bubble when the control asks for it, so the reported states are read
        /// while the bubble is still registered.
        /// </summary>
        private void HandleControlClick(object obj)

        {

            SiCControlDefinition controlDef = obj as SiCControlDefinition;

            if (controlDef != null)

            {

                SiCBubbleControlIdentifier controlIdentifier = controlDef.Identifier as SiCBubbleControlIdentifier;

                if (controlIdentifier != null)

                {

                    string bubbleId = controlIdentifier.BubbleId;

                    SendResponse(bubbleId, controlIdentifier.ControlId);

                    if (controlDef.ClosesOnClick)

                    {

                        CloseAndRemoveBubble(bubbleId);

                    }

                }

            }

        }



        /// <summary>
        /// A null clickedButtonId marks a close without a control click; the reply then reports an
        /// empty button ID and sets the header close flag.
        /// </summary>
        private void SendResponse(string bubbleId, string clickedButtonId = null)

        {

            SiSMessageWFANotificationBubbleData data = new SiSMessageWFANotificationBubbleData(bubbleId);

            // Captures all control states at the moment of the response; an ID that is no longer
            // open gives an empty list.
            data.m_aControls = GetCoreControlDefinitions(bubbleId);

            data.m_bIsClosedViaHeaderButton = (clickedButtonId == null);

            data.m_sClickedButtonId = clickedButtonId ?? string.Empty;

            (new SiCAPIMessageWFANotificationBubble(data)).Post();

        }



        private List<SiSControlDefinition> GetCoreControlDefinitions(string bubbleId)

        {

            List<SiSControlDefinition> coreDefs = new List<SiSControlDefinition>();

            SiCNotificationBubble bubble = GetBubble(bubbleId);

            if (bubble != null)

            {

                SiCNotificationBubbleDefaultContent defaultContent = bubble.Content as SiCNotificationBubbleDefaultContent;

                if (defaultContent != null)

                {

                    // Order of the reply list is check boxes, then radio buttons, then push
                    // buttons, regardless of their order on screen.
                    List<SiSControlDefinition> checkBoxes = GetCoreControlDefinitions(defaultContent.CheckBoxes, SiEControlType.eCT_CheckBox);

                    List<SiSControlDefinition> radioButtons = GetCoreControlDefinitions(defaultContent.RadioButtons, SiEControlType.eCT_RadioButton);

                    List<SiSControlDefinition> buttons = GetCoreControlDefinitions(defaultContent.Buttons, SiEControlType.eCT_PushButton);

                    coreDefs.AddRange(checkBoxes);

                    coreDefs.AddRange(radioButtons);

                    coreDefs.AddRange(buttons);

                }

            }

            return coreDefs;

        }



        private SiCNotificationBubble GetBubble(string bubbleId)

        {

            SiCNotificationBubble bubble;

            if (_currentBubbles.TryGetValue(bubbleId, out bubble))

            {

                return bubble;

            }

            return null;

        }



        private static List<SiSControlDefinition> GetCoreControlDefinitions(IEnumerable<SiCControlDefinition> controlDefs, SiEControlType controlType)

        {

            List<SiSControlDefinition> coreControlDefs = new List<SiSControlDefinition>();

            foreach (SiCControlDefinition controlDef in controlDefs)

            {

                SiSControlDefinition coreControlDef = GetCoreControlDefinition(controlDef, controlType);

                coreControlDefs.Add(coreControlDef);

            }

            return coreControlDefs;

        }



        /// <summary>
        /// Rebuilds a message control definition with type and ID; the selection state is copied
        /// only for check boxes and radio buttons, so push buttons are returned without it.
        /// </summary>
        private static SiSControlDefinition GetCoreControlDefinition(SiCControlDefinition controlDef, SiEControlType controlType)

        {

            SiSControlDefinition coreControlDef = new SiSControlDefinition();

            coreControlDef.m_eControlType = controlType;

            SiCBubbleControlIdentifier controlIdentifier = controlDef.Identifier as SiCBubbleControlIdentifier;

            if (controlIdentifier != null)

            {

                coreControlDef.m_sId = controlIdentifier.ControlId;

            }

            if (controlType == SiEControlType.eCT_CheckBox || controlType == SiEControlType.eCT_RadioButton)

            {

                SiCToggleButtonDefinition toggleDef = controlDef as SiCToggleButtonDefinition;

                if (toggleDef != null)

                {

                    coreControlDef.isSelected = toggleDef.IsChecked;

                }

            }

            return coreControlDef;

        }



        private static object GetControlIdentifier(string bubbleId, string controlId)

        {

            return new SiCBubbleControlIdentifier

            {

                BubbleId = bubbleId,

                ControlId = controlId

            };

        }



        /// <summary>
        /// A literal text wins over its resource key, and empty or ignore-template values count as
        /// absent; with text "Save" and any key the result is "Save", with no text and a valid key
        /// it is the translated string, and with neither it is empty.
        /// </summary>
        private static string GetStringValue(string value, string resourceKey)

        {

            if (!string.IsNullOrEmpty(value) && !SiSStringTemplates.IsIgnore(value))

            {

                return value;

            }

            else if (!string.IsNullOrEmpty(resourceKey) && !SiSStringTemplates.IsIgnore(resourceKey))

            {

                return SiCLanguageManager.TranslateString(resourceKey, string.Empty);

            }

            return string.Empty;

        }





        /// <summary>
        /// Links a control definition to its bubble and its ID from the message, so click and
        /// response handling can find both from the control alone.
        /// </summary>
        private class SiCBubbleControlIdentifier

        {

            public string BubbleId { get; set; }



            public string ControlId { get; set; }

        }



    }

}
