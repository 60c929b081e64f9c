    /*
     * A step-menu text input for a mill's barcode that keeps the shown text, the mill status and
     * the message system in step. On load it shows the item's current data and subscribes to
     * show-info messages, and on unload it unsubscribes, so the subscription lasts only while the
     * control is loaded. Each text change stores the text in SiCMillStatusManager's barcode
     * dictionary and posts it as a response message. Incoming input messages for the GUI and mill
     * context replace the text. SetText strips one leading '*' and passes an optional part after a
     * control sequence to ManageControl.
     */
    namespace SiCommonGUI.Controls.StepMenu
    {
        using VelleVan;
        using VelleVan.Consts;
        using System.Windows;
        using VelleVan.Logger;
        using SiCommonGUI.Controls.Mill.Status;
        using System.Windows.Controls;

        public class SiCStepMenuTextInputMillEnterBarcode : SiCStepMenuTextInputBase
        {
            #region life cycle

            static SiCStepMenuTextInputMillEnterBarcode()
            {
                // Points the default style key at this type, so its own theme style applies
                // instead of the base class's.
                DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStepMenuTextInputMillEnterBarcode), new FrameworkPropertyMetadata(typeof(SiCStepMenuTextInputMillEnterBarcode)));
            }

            #endregion life cycle

            #region SiCStepMenuButtonBase

            protected override void OnLoaded(object sender, RoutedEventArgs args)
            {
                // Text is set before subscribing, so the initial value comes from the item data
                // and not from a message.
                this.SetText(GetItemDataString(false));

                RegisterMessages();
                base.OnLoaded(sender, args);
            }

            protected override void OnUnloaded(object sender, RoutedEventArgs args)
            {
                // A new delegate over the same method and instance compares equal to the delegate
                // registered in OnLoaded.
                UnregisterMessages();
                base.OnUnloaded(sender, args);
            }

            #endregion SiCStepMenuButtonBase

            #region protected methods

            /// <summary>
            /// Prefixes non-empty text with one '*': for example "123" becomes "*123", while "*123"
            /// stays as it is; empty text is sent unchanged. The response carries the input info
            /// type and a GUI and mill context key built from the serial number that
            /// SiCMillStatusManager maps from this step item's target id.
            /// </summary>
            protected override void SendMessage(string content)
            {
                //For showing the information in the header:
                //prepend the string with an *
                if (content.Length > 0)
                {
                    if (!content[0].Equals('*'))
                    {
                        content = content.Insert(0, "*");
                    }
                }
                
                SiSNewMillInfoResponse response = new SiSNewMillInfoResponse();
                response.eButtonType = ENewMillButtonType.NEW_MILL_INFO_LINE_8_MIDDLE;
                response.eInfo = ENewMillInfoType.NEW_MILL_INFO_SHOWINFO_INPUT;
                response.sResult = content;
                var myKey = SiCStepMenuHelper.GetStepMenuKey(_item);
                response.keyContext = new SiCNewMillContextKey(SiENewMillContextTarget.NEW_MILL_CONTEXT_TARGET_GUI, SiENewMillContextTargetKind.NEW_MILL_CONTEXT_KIND_MILL, SiCMillStatusManager.Instance.GetSerialNumberFromRestorationId(myKey.GetTargetID()));

                SiCAPIMessageGUINewMillShowMillInfoResponseLevel3 msgAPIResponse = new SiCAPIMessageGUINewMillShowMillInfoResponseLevel3(response);
                msgAPIResponse.Post();
            }

            /// <summary>
            /// The base handler runs first. The barcode dictionary is then updated only when the
            /// step key resolves, and the text is sent either way, after which _contentHasBeenSent
            /// is set.
            /// </summary>
            protected override void OnInputTextBox_TextChanged(object sender, TextChangedEventArgs e)
            {
                base.OnInputTextBox_TextChanged(sender, e);
                SiCMenuKey myKey = SiCStepMenuHelper.GetStepMenuKey(_item);

                if (myKey != null)
                {
                    SiCMillStatusManager.Instance.UpdateRestaurationBarcodeDictionary(myKey.GetTargetID(), InputText);
                }
                this.SendMessage(this.InputText);
                _contentHasBeenSent = true;
            }

            /// <summary>
            /// Returns the text that ends up shown, or an empty string for null, empty or
            /// IsIgnore-flagged data, in which case the box is left as it is. The data is split on
            /// the control sequence: a non-empty part after the first separator goes to
            /// ManageControl, any later parts are ignored, and the part before it loses one leading
            /// '*'. For example, "*AB12", the sequence, then "X" passes "X" to ManageControl and
            /// shows "AB12".
            /// </summary>
            protected override string SetText(string data)
            {
                if (!string.IsNullOrEmpty(data) && !SiSStringTemplates.IsIgnore(data))
                {
                    string[] control = { SiSStringTemplates.GetControlSequence() };
                    string[] substring = data.Split(control, System.StringSplitOptions.None);

                    if (substring.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(substring[1]))
                        {
                            ManageControl(substring[1]);
                        }
                    }

                    if (substring[0] != null && substring[0].Length > 0)
                    {
                        if (substring[0][0].Equals('*'))
                        {
                            substring[0] = substring[0].Substring(1);
                        }
                    }

                    // Automation receives the text with the '*' already removed, before it reaches
                    // the box.
                    DoGUIAutomation(substring[0]);

                    // Assigns the text only when it differs, so a box that already matches is left
                    // untouched.
                    if (!Equals(substring[0], InputTextBox.Text))
                    {
                        InputTextBox.Text = substring[0];
                    }
                    return substring[0];
                }
                return string.Empty;
            }

            protected void RegisterMessages()
            {
                SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUINewMillShowMillInfoLevel3)).Register(new SiCAPIMessageHandler<SiSNewMillInfoParams>.MsgDelegate(OnMessageArrived));
            }

            protected void UnregisterMessages()
            {
                SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUINewMillShowMillInfoLevel3)).Unregister(new SiCAPIMessageHandler<SiSNewMillInfoParams>.MsgDelegate(OnMessageArrived));
            }

            /// <summary>
            /// Acts only on input info whose context key targets the GUI and has the mill kind; a
            /// missing key or any other value is ignored.
            /// </summary>
            protected void OnMessageArrived(SiSNewMillInfoParams data)
            {
                if (data.eInfo == ENewMillInfoType.NEW_MILL_INFO_SHOWINFO_INPUT)
                {
                    if (data.keyContext != null)
                    {
                        if (data.keyContext.GetTarget() == SiENewMillContextTarget.NEW_MILL_CONTEXT_TARGET_GUI)
                        {
                            if (data.keyContext.GetTargetKind() == SiENewMillContextTargetKind.NEW_MILL_CONTEXT_KIND_MILL)
                            {
                                // After SetText the caret moves to the end of the new text, so
                                // further typing appends to it.
                                InputTextBox.Focus();
                                SetText(data.sInput);
                                InputTextBox.CaretIndex = InputTextBox.Text.Length;
                            }
                        }
                    }
                }
            }
            #endregion protected methods
        }
    }
