using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.InputControls;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Represents an element of the Config Options Selection List. This element show the Options of SiEConfigOptions.SiMsgEvvovikHardwareData
    /// </summary>
    [TemplatePart(Name = "PART_IPAddress", Type = typeof(SiCIPAddressTextBox))]
    [TemplatePart(Name = "PART_IPPort", Type = typeof(SiCIPPortTextBox))]
    [TemplatePart(Name = "PART_DiscoveryIPAddress", Type = typeof(SiCIPAddressTextBox))]
    [TemplatePart(Name = "PART_DiscoveryIPPort", Type = typeof(SiCIPPortTextBox))]
    internal partial class SiCTilePresenterItemControlConfigOptionsEvvovikServer : SiCTilePresenterItemControl
    {

        #region routed commands

        /// <summary>
        /// Gets a command to test.
        /// </summary>
        public RoutedCommand TestCommand
        {
            // Template elements bind to this to trigger OnTestExecuted, which is gated by
            // OnTestCanExecute.
            get { return _testCommand; }
        }

        /// <summary>
        /// The command is an instance field, so each tile exposes its own RoutedCommand object to
        /// its template.
        /// </summary>
        readonly RoutedCommand _testCommand = new RoutedCommand("TestCommand", typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer));

        #endregion

        #region dependency properties

        #region EvvovikServerIP
        /// <summary>
        /// DependencyProperty für 'EvvovikServerIP'.
        /// </summary>
        public static readonly DependencyProperty EvvovikServerIPProperty =
            DependencyProperty.Register("EvvovikServerIP", typeof(string),
                typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
                new FrameworkPropertyMetadata(string.Empty, EvvovikServerIPPropertyChanged));

        /// <summary>
        /// Behandelt das PropertyChanged-Ereignis der 'EvvovikServerIP'-Eigenschaft.
        /// </summary>
        /// <param name="sender">Control, dessen Eigenschaft sich geändert hat.</param>
        /// <param name="args">Beschreibt, was sich geändert hat.</param>
        private static void EvvovikServerIPPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // The callback is static and shared by all instances, so it recovers the instance from
            // sender. It does nothing for other types.
            var control = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            // The null check on NewValue guards the string cast. A cleared binding that yields
            // null sends nothing.
            if (control != null && args.NewValue != null)
            {
                string newValue = (string)args.NewValue;
                // Without a SiCConfigOptionInfoViewModel as DataContext, there is nothing to
                // compare against, and no message is sent.
                SiCConfigOptionInfoViewModel pTViewModel = control.DataContext as SiCConfigOptionInfoViewModel;
                if (pTViewModel != null)
                {
                    // If the new text equals the view model's CustomData, the change is taken to
                    // come from the view model, and no message is sent back. If CustomData is
                    // null, no message is ever sent for this field.
                    if (pTViewModel.CustomData != null && !pTViewModel.CustomData.Equals(newValue))
                    {
                        control.SendMessage();
                    }
                }
            }
        }
        #endregion

        #region EvvovikServerIPPort
        /// <summary>
        /// Behandelt das PropertyChanged-Ereignis der 'EvvovikServerIPPort'-Eigenschaft.
        /// </summary>
        /// <param name="sender">Control, dessen Eigenschaft sich geändert hat.</param>
        /// <param name="args">Beschreibt, was sich geändert hat.</param>
        private static void EvvovikServerIPPortPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            if (control != null && args.NewValue != null)
            {
                string newValue = (string)args.NewValue;
                // As with the server address, a different DataContext type disables sending for
                // this field.
                SiCConfigOptionInfoViewModel pTViewModel = control.DataContext as SiCConfigOptionInfoViewModel;
                if (pTViewModel != null)
                {
                    // This compares the view model's integer as text against the box's text. For
                    // example, CustomInt 8080 and text "8080" are equal, so nothing is sent. Text
                    // "08080" differs and does trigger a send. If CustomInt is null, no send
                    // happens.
                    if (pTViewModel.CustomInt != null && !pTViewModel.CustomInt.ToString().Equals(newValue))
                    {
                        control.SendMessage();
                    }
                }
            }
        }
        #endregion

        #region DiscoveryIP
        /// <summary>
        /// Behandelt das PropertyChanged-Ereignis der 'DiscoveryIP'-Eigenschaft.
        /// </summary>
        /// <param name="sender">Control, dessen Eigenschaft sich geändert hat.</param>
        /// <param name="args">Beschreibt, was sich geändert hat.</param>
        private static void DiscoveryIPPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            if (control != null && args.NewValue != null)
            {
                string newValue = (string)args.NewValue;
                SiCConfigOptionInfoViewModel pTViewModel = control.DataContext as SiCConfigOptionInfoViewModel;
                if (pTViewModel != null)
                {
                    // This works the same as the server address check, but against CustomData2. A
                    // null CustomData2 suppresses sending.
                    if (pTViewModel.CustomData2 != null && !pTViewModel.CustomData2.Equals(newValue))
                    {
                        control.SendMessage();
                    }
                }
            }
        }
        #endregion

        #region DiscoveryIPPort
        /// <summary>
        /// Behandelt das PropertyChanged-Ereignis der 'DiscoveryIPPort'-Eigenschaft.
        /// </summary>
        /// <param name="sender">Control, dessen Eigenschaft sich geändert hat.</param>
        /// <param name="args">Beschreibt, was sich geändert hat.</param>
        private static void DiscoveryIPPortPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            if (control != null && args.NewValue != null)
            {
                string newValue = (string)args.NewValue;
                SiCConfigOptionInfoViewModel pTViewModel = control.DataContext as SiCConfigOptionInfoViewModel;
                if (pTViewModel != null)
                {
                    // This works the same as the server port check, but against CustomInt2. A null
                    // CustomInt2 suppresses sending.
                    if (pTViewModel.CustomInt2 != null && !pTViewModel.CustomInt2.ToString().Equals(newValue))
                    {
                        control.SendMessage();
                    }
                }
            }
        }
        #endregion

        #region IsEvvovikServerIPAuto
        /// <summary>
        /// Behandelt das PropertyChanged-Ereignis der 'IsEvvovikServerIPAuto'-Eigenschaft.
        /// </summary>
        /// <param name="sender">Control, dessen Eigenschaft sich geändert hat.</param>
        /// <param name="args">Beschreibt, was sich geändert hat.</param>
        private static void IsEvvovikServerIPAutoPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            if (control != null && args.NewValue != null)
            {
                bool newValue = (bool)args.NewValue;
                // Only the transition to true is handled. When one radio is checked and its
                // partner unchecks, only the newly checked side can send a message.
                if (newValue == true)
                {
                    // The comparison uses the view model's BoolValue, which holds the last known
                    // server mode: true for automatic, false for manual.
                    SiCConfigOptionInfoViewModel pTViewModel = control.DataContext as SiCConfigOptionInfoViewModel;
                    if (pTViewModel != null)
                    {
                        // If the view model already reports automatic mode, checking the radio
                        // sends nothing. This keeps changes that arrive from the message side from
                        // being echoed back.
                        if (!pTViewModel.BoolValue.Equals(newValue))
                        {
                            // The send is queued at Render priority rather than run inline.
                            // GenerateMessageData then reads the Auto and Manual flags after work
                            // queued at higher priority has run, not partway through this property
                            // change.
                            control.Dispatcher.BeginInvoke(
                                new Action(() =>
                                {
                                    control.SendMessage();
                                }), System.Windows.Threading.DispatcherPriority.Render);
                        }
                    }
                }
            }
        }
        #endregion

        #region IsEvvovikServerIPManual
        /// <summary>
        /// Behandelt das PropertyChanged-Ereignis der 'IsEvvovikServerIPManual'-Eigenschaft.
        /// </summary>
        /// <param name="sender">Control, dessen Eigenschaft sich geändert hat.</param>
        /// <param name="args">Beschreibt, was sich geändert hat.</param>
        private static void IsEvvovikServerIPManualPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            if (control != null && args.NewValue != null)
            {
                bool newValue = (bool)args.NewValue;
                if (newValue == true)
                {
                    SiCConfigOptionInfoViewModel pTViewModel = control.DataContext as SiCConfigOptionInfoViewModel;
                    if (pTViewModel != null)
                    {
                        if (pTViewModel.BoolValue.Equals(newValue))
                        {
                            // This is queued in the same way as the automatic case, so the flags
                            // are read after higher-priority queued work has run.
                            control.Dispatcher.BeginInvoke(
                                new Action(() =>
                                {
                                    control.SendMessage();
                                }), System.Windows.Threading.DispatcherPriority.Render);
                        }
                    }
                }
            }
        }
        #endregion

        #region IsDiscoveryIPAuto
        /// <summary>
        /// DependencyProperty für 'IsDiscoveryIPAuto'.
        /// </summary>
        public static readonly DependencyProperty IsDiscoveryIPAutoProperty =
            DependencyProperty.Register("IsDiscoveryIPAuto", typeof(bool),
                typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
                new FrameworkPropertyMetadata(false, IsDiscoveryIPAutoPropertyChanged));

        /// <summary>
        /// Behandelt das PropertyChanged-Ereignis der 'IsDiscoveryIPAuto'-Eigenschaft.
        /// </summary>
        /// <param name="sender">Control, dessen Eigenschaft sich geändert hat.</param>
        /// <param name="args">Beschreibt, was sich geändert hat.</param>
        private static void IsDiscoveryIPAutoPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
          
        }
        #endregion
        
        #region IsDiscoveryIPManual
        /// <summary>
        /// DependencyProperty für 'IsDiscoveryIPManual'.
        /// </summary>
        public static readonly DependencyProperty IsDiscoveryIPManualProperty =
            DependencyProperty.Register("IsDiscoveryIPManual", typeof(bool),
                typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
                new FrameworkPropertyMetadata(true, IsDiscoveryIPManualPropertyChanged));

        /// <summary>
        /// Behandelt das PropertyChanged-Ereignis der 'IsDiscoveryIPManual'-Eigenschaft.
        /// </summary>
        /// <param name="sender">Control, dessen Eigenschaft sich geändert hat.</param>
        /// <param name="args">Beschreibt, was sich geändert hat.</param>
        private static void IsDiscoveryIPManualPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
     
        }
        #endregion

        #region RadioMsgValue
        /// <summary>
        /// DependencyProperty für 'RadioMsgValue'.
        /// </summary>
        public static readonly DependencyProperty RadioMsgValueProperty =
            DependencyProperty.Register("RadioMsgValue", typeof(bool?),
                typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
                new FrameworkPropertyMetadata(null,null, RadioMsgValueCoerceValue));

        /// <summary>
        /// Gets or sets the message value of the server address mode (true = automatic, false = manual).
        /// </summary>
        [Browsable(true), Category(@"Evvovik"), Description("Beschreibung der DependencyProperty")]
        public bool? RadioMsgValue
        {
            get { return (bool?)GetValue(RadioMsgValueProperty); }
            set { SetValue(RadioMsgValueProperty, value); }
        }

        /// <summary>
        /// Behandelt das CoerceValue-Ereignis der 'RadioMsgValue'-Eigenschaft.
        /// </summary>
        /// <param name="sender">Control, dessen Eigenschaft sich geändert hat.</param>
        /// <param name="baseValue">Neuer Eigenschaftswert.</param>
        static object RadioMsgValueCoerceValue(DependencyObject sender, object baseValue)
        {
            // The message side sets this value to report the server address mode: true checks the
            // automatic radio, false checks the manual one. SetCurrentValue is used so that any
            // bindings on those radio properties stay in place. Null leaves both radios as they
            // are. The value itself is returned unchanged, so this coercion only mirrors it into
            // the radio properties.
            var control = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            if (control != null && baseValue != null)
            {
                bool newValue = (bool)baseValue;
                if (newValue == true)
                {
                    // Setting the automatic flag runs IsEvvovikServerIPAutoPropertyChanged. That
                    // handler sends a message only when the view model's BoolValue differs from
                    // true.
                    control.SetCurrentValue(IsEvvovikServerIPAutoProperty, true);
                }
                else
                {
                    // A false value checks the manual radio. That runs
                    // IsEvvovikServerIPManualPropertyChanged, which decides whether to send.
                    control.SetCurrentValue(IsEvvovikServerIPManualProperty, true);
                }
            }
            return baseValue;
        }
        #endregion

        #region RadioMsgAddValue
        /// <summary>
        /// DependencyProperty für 'RadioMsgAddValue'.
        /// </summary>
        public static readonly DependencyProperty RadioMsgAddValueProperty =
            DependencyProperty.Register("RadioMsgAddValue", typeof(bool?),
                typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
                new FrameworkPropertyMetadata(null,null, RadioMsgAddValueCoerceValue));

        /// <summary>
        /// Gets or sets the additional radio message value.
        /// </summary>
        [Browsable(true), Category(@"Evvovik"), Description("Beschreibung der DependencyProperty")]
        public bool? RadioMsgAddValue
        {
            get { return (bool?)GetValue(RadioMsgAddValueProperty); }
            set { SetValue(RadioMsgAddValueProperty, value); }
        }

        /// <summary>
        /// Behandelt das CoerceValue-Ereignis der 'RadioMsgAddValue'-Eigenschaft.
        /// </summary>
        /// <param name="sender">Control, dessen Eigenschaft sich geändert hat.</param>
        /// <param name="baseValue">Neuer Eigenschaftswert.</param>
        static object RadioMsgAddValueCoerceValue(DependencyObject sender, object baseValue)
        {
            var control = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            if (control != null && baseValue != null)
            {
                bool newValue = (bool)baseValue;
            }
            return baseValue;
        }
        #endregion

        #region IsNetworkScanCheckedMsgValue
        /// <summary>
        /// Behandelt das CoerceValue-Ereignis der 'IsNetworkScanCheckedMsgValue'-Eigenschaft.
        /// </summary>
        /// <param name="sender">Control, dessen Eigenschaft sich geändert hat.</param>
        /// <param name="baseValue">Neuer Eigenschaftswert.</param>
        static object IsNetworkScanCheckedMsgValueCoerceValue(DependencyObject sender, object baseValue)
        {
            var control = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            // A null base value is passed through without touching the GUI-side checkbox.
            if (control != null && baseValue != null)
            {
                bool newValue = (bool)baseValue;
                // This copies the core-side value into the GUI-side property. While it runs,
                // IsNetworkScanCheckedPropertyChanged sees the flag set, so an incoming value
                // produces no outgoing message.
                control._isApplyingNetworkScanMsgValue = true;
                try
                {
                    control.SetCurrentValue(IsNetworkScanCheckedProperty, newValue);
                }
                finally
                {
                    control._isApplyingNetworkScanMsgValue = false;
                }
            }
            return baseValue;
        }

        /// <summary>
        /// True while the core-side value is being copied into the GUI-side checkbox.
        /// </summary>
        private bool _isApplyingNetworkScanMsgValue;
        #endregion

        #region IsNetworkScanChecked
        /// <summary>
        /// Behandelt das PropertyChanged-Ereignis der 'IsNetworkScanChecked'-Eigenschaft.
        /// </summary>
        /// <param name="sender">Control, dessen Eigenschaft sich geändert hat.</param>
        /// <param name="args">Beschreibt, was sich geändert hat.</param>
        static void IsNetworkScanCheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            // The checkbox handler needs a view model as DataContext before it sends, just like
            // the address fields do.
            if (control != null && args.NewValue != null)
            {
                SiCConfigOptionInfoViewModel pTViewModel = control.DataContext as SiCConfigOptionInfoViewModel;
                if (pTViewModel != null)
                {
                    // This compares the GUI value with the core value held on this control, not
                    // with the view model. A message is sent only when the user's checkbox state
                    // differs from what the core last reported.
                    if (!control._isApplyingNetworkScanMsgValue && !control.IsNetworkScanChecked.Equals(control.IsNetworkScanCheckedMsgValue))
                    {
                        control.SendMessage();
                    }
                }
            }
        }
        #endregion

        #endregion

        #region Constructor
        #endregion
        #region private methods

        /// <summary>
        /// Behandelt das Executed-Ereignis des TestCommand-Objekts.
        /// </summary>
        /// <param name="sender">Gesendet von.</param>
        /// <param name="e">Zusätzliche Argumente.</param>
        void OnTestExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A test sends the same full record as an ordinary change, with the test flag set to
            // true.
            SendMessage(true);
        }

        /// <summary>
        /// Behandelt das CanExecute-Ereignis des TestCommand-Objekts.
        /// </summary>
        /// <param name="sender">Gesendet von.</param>
        /// <param name="e">Zusätzliche Argumente.</param>
        void OnTestCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The parts are looked up each time CanExecute runs. If the template is missing either
            // part, the test command stays disabled.
            SiCIPAddressTextBox iPAddressTextBox = Template.FindName("PART_IPAddress", this) as SiCIPAddressTextBox;
            SiCIPPortTextBox iPPortTextBox = Template.FindName("PART_IPPort", this) as SiCIPPortTextBox;
            // A test is allowed only when both the server address and its port report valid input.
            // The discovery fields play no part in this check.
            e.CanExecute = ((iPAddressTextBox != null) && iPAddressTextBox.IsIPAddressValid &&
                (iPPortTextBox != null) && iPPortTextBox.IsIPPortValid);
        }

        /// <summary>
        /// This builds one complete configuration record from every field on the tile. Each send
        /// carries the full state, not only the field that changed.
        /// </summary>
        private SiSConfigOptionInfo GenerateMessageData(bool runTest = false)
        {
            SiSConfigOptionInfo siSConfigOptionInfo = new SiSConfigOptionInfo();
            // The option identifier tells the receiver which kind of configuration this record
            // holds.
            siSConfigOptionInfo.m_eOption = SiEConfigOptions.SiSiMsgEvvovikHardwareData;
            // A port that does not parse as uint is sent as 0. For example, "", "-1" and "abc" all
            // become 0. uint.TryParse does not limit the number to the port range, so "70000" is
            // sent as 70000.
            if (uint.TryParse(EvvovikServerIPPort,out uint port))
            {
                siSConfigOptionInfo.m_uiCustomInt = port;
            }
            else
            {
                siSConfigOptionInfo.m_uiCustomInt = 0;
            }
            if (uint.TryParse(DiscoveryIPPort, out uint port2))
            {
                siSConfigOptionInfo.m_uiCustomInt2 = port2;
            }
            else
            {
                siSConfigOptionInfo.m_uiCustomInt2 = 0;
            }
            // If both flags are true, Auto wins and the value is true. If neither flag is set, the
            // mode is sent as null.
            if (IsEvvovikServerIPAuto)
            {
                siSConfigOptionInfo.m_boolValue = true;
            }
            else if (IsEvvovikServerIPManual)
            {
                siSConfigOptionInfo.m_boolValue = false;
            }
            else
            {
                siSConfigOptionInfo.m_boolValue = null;
            }

            // The discovery mode is encoded the same way as the server mode: true for automatic,
            // false for manual, null when neither flag is set.
            if (IsDiscoveryIPAuto)
            {
                siSConfigOptionInfo.m_additionalBoolValue = true;
            }
            else if (IsDiscoveryIPManual)
            {
                siSConfigOptionInfo.m_additionalBoolValue = false;
            }
            else
            {
                siSConfigOptionInfo.m_additionalBoolValue = null;
            }

            // Null, empty or whitespace-only text is sent as an empty string, so the message never
            // carries null for the address.
            if (!string.IsNullOrWhiteSpace(EvvovikServerIP))
            {
                siSConfigOptionInfo.m_sCustomData = EvvovikServerIP;
            }
            else
            {
                siSConfigOptionInfo.m_sCustomData = string.Empty;
            }

            // This follows the same rule as the server address: blank text becomes an empty
            // string.
            if (!string.IsNullOrWhiteSpace(DiscoveryIP))
            {
                siSConfigOptionInfo.m_sCustomData2 = DiscoveryIP;
            }
            else
            {
                siSConfigOptionInfo.m_sCustomData2 = string.Empty;
            }

            // The test flag is only ever set to true. On a normal send the field keeps whatever
            // value SiSConfigOptionInfo gives it on construction.
            if (runTest)
            {
                siSConfigOptionInfo.m_thirdBoolValue = true;
            }

            // The GUI-side checkbox value is sent, not IsNetworkScanCheckedMsgValue, so the
            // message carries the user's current choice.
            siSConfigOptionInfo.m_tsIsEvvovikServerEnabled = IsNetworkScanChecked;

            return siSConfigOptionInfo;
        }
        /// <summary>
        /// Every change and every test run goes through this method. The tile's SelectionListKey
        /// goes with the record so that SiCSelectionListManager can attribute the message to this
        /// tile.
        /// </summary>
        private void SendMessage(bool runTest = false)
        {
            // A new message object is created for each send, so earlier sends are not affected by
            // later changes to the tile.
            SiSMessageWFASelectionListData fsmMessageData = new SiSMessageWFASelectionListData();
            fsmMessageData.m_ConfigOptionInfo = GenerateMessageData(runTest);
            // The key identifies the selection list this tile belongs to. Without it the record
            // could not be matched to a list.
            fsmMessageData.selectionListKey = this.SelectionListKey;
            // The message is handed to the shared manager instance. This tile does not wait for or
            // process any reply.
            SiCSelectionListManager.Instance.Send(fsmMessageData);
        }
        #endregion
    }
}
