using VelleVan;
using VelleVan.Consts;
using VelleVan.Defines;
using FenraNo.InputControls;
using FenraNo.Manager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SiCommonGUI.Managers;
using CommandBinding = System.Windows.Input.CommandBinding;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Tile presenter item for the server network configuration option.
    /// </summary>
    [TemplatePart(Name = "PART_IPAddress", Type = typeof(SiCIPAddressTextBox))]
    [TemplatePart(Name = "PART_IPPort", Type = typeof(SiCIPPortTextBox))]
    [TemplatePart(Name = "PART_DiscoveryIPAddress", Type = typeof(SiCIPAddressTextBox))]
    [TemplatePart(Name = "PART_DiscoveryIPPort", Type = typeof(SiCIPPortTextBox))]
    class SiCTilePresenterItemControlConfigOptionsEvvovikServer : SiCTilePresenterItemControl
    {

        /// <summary>
        /// This is one entry of the lock timeout choice list, shown through ToString.
        /// </summary>
        public class LockTimeoutIntervalItem
        {
            public int Minutes { get; set; }

            public override string ToString()
            {
                // This is the display text for each list entry, for example "15 " followed by the
                // translated minutes word.
                return Minutes.ToString() + " "+SiCLanguageManager.TranslateString("IDS_eCO_EvvovikServerMinutes", "");
            }
        }

        private int _selectedLockTimeoutIndex = 0;
        private bool _isLockTimeoutEnabled = false;
        public List<LockTimeoutIntervalItem> LockTimeoutIntervalItemsList
        {
            get
            {
                // The selection is kept as a position in this list, not as minutes. Reordering or
                // inserting entries therefore changes which interval an index means. A new list is
                // built on every access, so item identity is not stable between calls.
                List<LockTimeoutIntervalItem> lockTimeoutIntervalItemsList = new List<LockTimeoutIntervalItem>() {
                    new LockTimeoutIntervalItem() { Minutes = 5 },
                    new LockTimeoutIntervalItem() { Minutes = 10 },
                    new LockTimeoutIntervalItem() { Minutes = 15 },
                    new LockTimeoutIntervalItem() { Minutes = 30 },
                    new LockTimeoutIntervalItem() { Minutes = 60 }
                   
                };
                return lockTimeoutIntervalItemsList;
            }
        }

        /// <summary>
        /// This is an index into LockTimeoutIntervalItemsList, or -1 when the stored interval
        /// matches no entry.
        /// </summary>
        public int SelectedLockTimeoutIndex
        {
            get => _selectedLockTimeoutIndex;
            set
            {
                if (_selectedLockTimeoutIndex != value)
                {
                    _selectedLockTimeoutIndex = value;
                    OnPropertyChanged(nameof(SelectedLockTimeoutIndex));
                }
            }
        }
        public bool IsLockTimeoutEnabled
        {
            get => _isLockTimeoutEnabled;
            set
            {
                if(_isLockTimeoutEnabled != value)
                {
                    _isLockTimeoutEnabled = value;
                    OnPropertyChanged(nameof(IsLockTimeoutEnabled));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
             // Listeners are notified before the value is persisted, so bound controls update even
             // if the manager call throws.
             PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // A negative index means no list entry is selected, and indexing the list with it
            // would throw. So the interval is persisted only for a real selection.
            if (propertyName == nameof(SelectedLockTimeoutIndex) && SelectedLockTimeoutIndex > -1)
            {
                SiCUsersManager.Instance.SetLockTimeoutInterval(LockTimeoutIntervalItemsList[SelectedLockTimeoutIndex].Minutes);
                return;
            }
            if (propertyName == nameof(IsLockTimeoutEnabled))
            {
                SiCUsersManager.Instance.SetIsLockTimeoutEnabled(IsLockTimeoutEnabled);
                return;
            }

        }


        /// <summary>
        /// Each tile instance gets its own RoutedCommand, owned by this type.
        /// </summary>
        private readonly RoutedCommand _testCommand =
            new RoutedCommand("TestCommand", typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer));
        public RoutedCommand TestCommand => _testCommand;

        /// <summary>
        /// Initializing constructor
        /// </summary>
        public SiCTilePresenterItemControlConfigOptionsEvvovikServer()
        {
            // The binding sits on the control itself, so TestCommand raised from inside the
            // template routes up to these handlers.
            this.CommandBindings.Add(new CommandBinding(_testCommand, OnTestExecuted, OnTestCanExecute));

            int storedInterval = SiCUsersManager.Instance.GetLockTimeoutInterval();
            // FindIndex returns -1 when the stored interval is not one of the five offered values.
            // In that case the setter still raises a change, but OnPropertyChanged skips the
            // write-back because of its > -1 guard. When the stored value is found at a non-zero
            // index, that same change writes the stored minutes straight back to SiCUsersManager.
            // For example, 30 gives index 3, and 30 is written again.
            SelectedLockTimeoutIndex = LockTimeoutIntervalItemsList.FindIndex(item => item.Minutes == storedInterval);

            // The backing field starts as false, so a stored true raises a change here and is
            // written back to SiCUsersManager once during construction. A stored false raises no
            // change.
            IsLockTimeoutEnabled = SiCUsersManager.Instance.GetIsLockTimeoutEnabled();

        }

        #region Properties
        #region EvvovikServerIP

        /// <summary>
        /// DependencyProperty für die IP-Adresse vom Server.
        /// </summary>
        public static readonly DependencyProperty EvvovikServerIPProperty =
            DependencyProperty.Register("EvvovikServerIP", typeof(string), typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
            new FrameworkPropertyMetadata(string.Empty, EvvovikServerIPPropertyChanged));

        /// <summary>
        /// Gibt zurück oder setzt die Evvovik Server IP Adresse.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt die Evvovik Server IP Adresse.")]
        public string EvvovikServerIP
        {
            get { return (string)this.GetValue(EvvovikServerIPProperty); }
            set { this.SetValue(EvvovikServerIPProperty, value); }
        }

        /// <summary>
        /// Propertychange callback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private static void EvvovikServerIPPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            if (element != null && args.NewValue != null)
            {
                string newValue = (string)args.NewValue;
                // The data context carries the values last received from the core. Each field
                // callback sends only when the new value differs from that copy. This keeps values
                // that arrive from the core from being sent straight back.
                var dataContext = element.DataContext as ViewModel.Data.SiCConfigOptionInfoViewModel;
                if (dataContext != null)
                {
                    string oldValue = dataContext.CustomData;
                    // With no core value yet (null), nothing is sent, so an initial empty binding
                    // does not produce a message.
                    if (oldValue != null && !oldValue.Equals(newValue))
                    {
                        element.SendMessage();
                    }
                }
            }
        }
        #endregion
        #region EvvovikServerIPPort

        /// <summary>
        /// DependencyProperty für den entsprechenden Port vom Server.
        /// </summary>
        public static readonly DependencyProperty EvvovikServerIPPortProperty =
            DependencyProperty.Register("EvvovikServerIPPort", typeof(string), typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
            new FrameworkPropertyMetadata(string.Empty, EvvovikServerIPPortPropertyChanged));

        /// <summary>
        /// Gibt zurück oder setzt den entsprechenden Port zur Evvovik Server IP Adresse.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt den entsprechenden Port zur Evvovik Server IP Adresse.")]
        public string EvvovikServerIPPort
        {
            get { return (string)this.GetValue(EvvovikServerIPPortProperty); }
            set { this.SetValue(EvvovikServerIPPortProperty, value); }
        }

        /// <summary>
        /// Propertychange callback For EvvovikServerIPPort.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private static void EvvovikServerIPPortPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            if (element != null && args.NewValue != null)
            {
                string newValue = (string)args.NewValue;
                var dataContext = element.DataContext as ViewModel.Data.SiCConfigOptionInfoViewModel;
                if (dataContext != null)
                {
                    uint? oldValue = dataContext.CustomInt;
                    // The port is compared as text against the core's number. CustomInt 104
                    // against "104" is equal and sends nothing, but "0104" differs as text and
                    // does send.
                    if (oldValue != null && !oldValue.ToString().Equals(newValue))
                    {
                        element.SendMessage();
                    }
                }
            }
        }
        #endregion
        #region DiscoveryIP

        /// <summary>
        /// DependencyProperty für die IP-Adresse vom Discovery Server.
        /// </summary>
        public static readonly DependencyProperty DiscoveryIPProperty =
            DependencyProperty.Register("DiscoveryIP", typeof(string), typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
            new FrameworkPropertyMetadata(string.Empty, DiscoveryIPPropertyChanged));

        /// <summary>
        /// Gibt zurück oder setzt die Dicovery IP Adresse.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt die Dicovery IP Adresse.")]
        public string DiscoveryIP
        {
            get { return (string)this.GetValue(DiscoveryIPProperty); }
            set { this.SetValue(DiscoveryIPProperty, value); }
        }

        /// <summary>
        /// Propertychange callback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private static void DiscoveryIPPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            if (element != null && args.NewValue != null)
            {
                string newValue = (string)args.NewValue;
                var dataContext = element.DataContext as ViewModel.Data.SiCConfigOptionInfoViewModel;
                if (dataContext != null)
                {
                    string oldValue = dataContext.CustomData2;
                    if (oldValue != null && !oldValue.Equals(newValue))
                    {
                        element.SendMessage();
                    }
                }
            }
        }
        #endregion
        #region DiscoveryIPPort

        /// <summary>
        /// DependencyProperty für die das Port vom Discovery Server.
        /// </summary>
        public static readonly DependencyProperty DiscoveryIPPortProperty =
            DependencyProperty.Register("DiscoveryIPPort", typeof(string), typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
            new FrameworkPropertyMetadata(string.Empty, DiscoveryIPPortPropertyChanged));

        /// <summary>
        /// Gibt zurück oder setzt den entsprechenden Port zur Dicovery IP Adresse.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt den entsprechenden Port zur Dicovery IP Adresse.")]
        public string DiscoveryIPPort
        {
            get { return (string)this.GetValue(DiscoveryIPPortProperty); }
            set { this.SetValue(DiscoveryIPPortProperty, value); }
        }

        /// <summary>
        /// Propertychange callback For DiscoveryIPPort.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private static void DiscoveryIPPortPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            if (element != null && args.NewValue != null)
            {
                string newValue = (string)args.NewValue;
                var dataContext = element.DataContext as ViewModel.Data.SiCConfigOptionInfoViewModel;
                if (dataContext != null)
                {
                    uint? oldValue = dataContext.CustomInt2;
                    // This uses the same text comparison as the server port, against the core's
                    // CustomInt2.
                    if (oldValue != null && !oldValue.ToString().Equals(newValue))
                    {
                        element.SendMessage();
                    }
                }
            }
        }
        #endregion
        #region IsEvvovikServerIPAuto

        /// <summary>
        /// DependencyProperty für das False vom True vom bool value.
        /// </summary>
        public static readonly DependencyProperty IsEvvovikServerIPAutoProperty =
            DependencyProperty.Register("IsEvvovikServerIPAuto", typeof(bool), typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
            new FrameworkPropertyMetadata(false, IsEvvovikServerIPAutoPropertyChanged));

        /// <summary>
        /// Gibt zurück oder setzt einen Wert, der festlegt ob die Evvovik Server IP Adresse automatisch gesucht wird True oder manuell gesetzt werden muss False.
        /// Auf Basis dieser Einstellung wird die manuelle Eingabe erst freigeschaltet.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt ob die Evvovik Server IP Adresse automatisch gesucht wird True oder manuell gesetzt werden muss False. Auf Basis dieser Einstellung wird die manuelle Eingabe erst freigeschaltet.")]
        public bool IsEvvovikServerIPAuto
        {
            get { return (bool)this.GetValue(IsEvvovikServerIPAutoProperty); }
            set { this.SetValue(IsEvvovikServerIPAutoProperty, value); }
        }

        /// <summary>
        /// Propertychanged callback.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private static void IsEvvovikServerIPAutoPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            if (element != null && args.NewValue != null)
            {
                bool newValue = (bool)args.NewValue;
                // Only the flag that turns true reports. Auto and manual behave as a radio pair,
                // so reacting to the one that turns false as well would send a second message for
                // the same switch.
                if (newValue)
                {
                    var dataContext = element.DataContext as ViewModel.Data.SiCConfigOptionInfoViewModel;
                    if (dataContext != null)
                    {
                        bool oldValue = dataContext.BoolValue;
                        // BoolValue true means the core currently has auto, matching
                        // GenerateMessageData. A message goes out only when the core holds manual,
                        // so a value loaded from the core that already says auto is not echoed.
                        if (!oldValue.Equals(newValue))
                        {
                            // The send is deferred to Render priority so the message is built
                            // after the current property change has finished. GenerateMessageData
                            // then reads the auto and manual flags as they stand at that point
                            // rather than in the middle of the switch.
                            element.Dispatcher.BeginInvoke(
                                   new Action(() =>
                                   {
                                       element.SendMessage();
                                   }),
                                   System.Windows.Threading.DispatcherPriority.Render);
                        }
                    }
                }
            }
        }
        #endregion
        #region IsEvvovikServerIPManual
        /// <summary>
        /// DependencyProperty für das True vom False vom bool value.
        /// </summary>
        public static readonly DependencyProperty IsEvvovikServerIPManualProperty =
            DependencyProperty.Register("IsEvvovikServerIPManual", typeof(bool), typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
            new FrameworkPropertyMetadata(false, IsEvvovikServerIPManualPropertyChanged));
        /// <summary>
        /// Gibt zurück oder setzt einen Wert, der festlegt ob die Evvovik Server IP Adresse manuell gesetzt wird True oder automatisch gesucht wird False.
        /// Auf Basis dieser Einstellung wird die manuelle Eingabe erst freigeschaltet.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt ob die Evvovik Server IP Adresse manuell gesetzt wird True oder automatisch gesucht wird False. Auf Basis dieser Einstellung wird die manuelle Eingabe erst freigeschaltet.")]
        public bool IsEvvovikServerIPManual
        {
            get { return (bool)this.GetValue(IsEvvovikServerIPManualProperty); }
            set { this.SetValue(IsEvvovikServerIPManualProperty, value); }
        }

        /// <summary>
        /// Propertychanged callback.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private static void IsEvvovikServerIPManualPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            if (element != null && args.NewValue != null)
            {
                bool newValue = (bool)args.NewValue;
                if (newValue)
                {
                    var dataContext = element.DataContext as ViewModel.Data.SiCConfigOptionInfoViewModel;
                    if (dataContext != null)
                    {
                        bool oldValue = dataContext.BoolValue;
                        // BoolValue true means the core currently has auto. Switching to manual
                        // therefore sends only when the core still holds auto, and nothing is sent
                        // if it already holds manual.
                        if (oldValue.Equals(newValue))
                        {
                            element.Dispatcher.BeginInvoke(
                                   new Action(() =>
                                   {
                                       element.SendMessage();
                                   }),
                                   System.Windows.Threading.DispatcherPriority.Render);
                        }
                    }
                }
            }
        }
        #endregion
        #region IsDiscoveryIPAuto

        /// <summary>
        /// DependencyProperty für die AutomaticSearch.
        /// </summary>
        public static readonly DependencyProperty IsDiscoveryIPAutoProperty =
            DependencyProperty.Register("IsDiscoveryIPAuto", typeof(bool), typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
            new FrameworkPropertyMetadata(false, IsDiscoveryIPAutoPropertyChanged));

        /// <summary>
        /// Gibt zurück oder setzt einen Wert, der festlegt ob die Evvovik Server IP Adresse automatisch gesucht wird True oder manuell gesetzt werden muss False.
        /// Auf Basis dieser Einstellung wird die manuelle Eingabe erst freigeschaltet.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt ob die Evvovik Server IP Adresse automatisch gesucht wird True oder manuell gesetzt werden muss False. Auf Basis dieser Einstellung wird die manuelle Eingabe erst freigeschaltet.")]
        public bool IsDiscoveryIPAuto
        {
            get { return (bool)this.GetValue(IsDiscoveryIPAutoProperty); }
            set { this.SetValue(IsDiscoveryIPAutoProperty, value); }
        }

        /// <summary>
        /// Propertychanged callback.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private static void IsDiscoveryIPAutoPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
           
        }
        #endregion
        #region IsDiscoveryIPManual

        /// <summary>
        /// DependencyProperty für die Manual.
        /// </summary>
        public static readonly DependencyProperty IsDiscoveryIPManualProperty =
            DependencyProperty.Register("IsDiscoveryIPManual", typeof(bool), typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
            new FrameworkPropertyMetadata(true, IsDiscoveryIPManualPropertyChanged));

        /// <summary>
        /// Gibt zurück oder setzt einen Wert, der festlegt ob die Discovery Server IP Adresse manuell gesetzt wird True oder automatisch gesucht wird False
        /// Auf Basis dieser Einstellung wird die manuelle Eingabe erst freigeschaltet.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt ob die Discovery Server IP Adresse manuell gesetzt wird True oder automatisch gesucht wird False Auf Basis dieser Einstellung wird die manuelle Eingabe erst freigeschaltet.")]
        public bool IsDiscoveryIPManual
        {
            get { return (bool)this.GetValue(IsDiscoveryIPManualProperty); }
            set { this.SetValue(IsDiscoveryIPManualProperty, value); }
        }

        /// <summary>
        /// Propertychanged callback.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private static void IsDiscoveryIPManualPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
           
        }
        #endregion
        #region RadioMsgValue

        /// <summary>
        /// DependencyProperty für den radio value.
        /// </summary>
        public static readonly DependencyProperty RadioMsgValueProperty =
            DependencyProperty.Register("RadioMsgValue", typeof(bool?), typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
            new FrameworkPropertyMetadata(null, null, RadioMsgValueCoerceValue));

        /// <summary>
        /// Beschreibung der DependencyProperty
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool? RadioMsgValue
        {
            get { return (bool?)this.GetValue(RadioMsgValueProperty); }
            set { this.SetValue(RadioMsgValueProperty, value); }
        }

        /// <summary>
        /// CoerceValueCallback callback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="baseValue"></param>
        /// <returns></returns>
        private static object RadioMsgValueCoerceValue(DependencyObject sender, object baseValue)
        {
            var element = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            if (element != null && baseValue != null)
            {
                // This maps the core-side radio value onto the two flags: true selects auto, false
                // selects manual, and null touches neither. The other flag is not cleared here.
                // SetCurrentValue is used so that bindings on the flags survive.
                bool newValue = (bool)baseValue;
                if (newValue)
                    element.SetCurrentValue(IsEvvovikServerIPAutoProperty, true);
                else
                    element.SetCurrentValue(IsEvvovikServerIPManualProperty, true);
            }
            return baseValue;
        }

        #endregion

        #region RadioMsgAddValue

        /// <summary>
        /// DependencyProperty für den AutoDiscovery.
        /// </summary>
        public static readonly DependencyProperty RadioMsgAddValueProperty =
            DependencyProperty.Register("RadioMsgAddValue", typeof(bool?), typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
            new FrameworkPropertyMetadata(null, null, RadioMsgAddValueCoerceValue));

        /// <summary>
        /// Beschreibung der DependencyProperty
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool? RadioMsgAddValue
        {
            get { return (bool?)this.GetValue(RadioMsgAddValueProperty); }
            set { this.SetValue(RadioMsgAddValueProperty, value); }
        }

        /// <summary>
        /// CoerceValueCallback callback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="baseValue"></param>
        /// <returns></returns>
        private static object RadioMsgAddValueCoerceValue(DependencyObject sender, object baseValue)
        {
            var element = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            if (element != null && baseValue != null)
            {
                bool newValue = (bool)baseValue;
            }
            return baseValue;
        }

        #endregion
        #region IsNetworkScanCheckedMsgValue

        /// <summary>
        /// DependencyProperty für den kernseitigen Wert der IsNetworkScanActive Checkbox
        /// </summary>
        public static readonly DependencyProperty IsNetworkScanCheckedMsgValueProperty = DependencyProperty.Register("IsNetworkScanCheckedMsgValue", typeof(bool), typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer), new FrameworkPropertyMetadata(true,null,IsNetworkScanCheckedMsgValueCoerceValue));
        /// <summary>
        /// Kernseitiger Wert für die IsNetworkScanActive Checkbox
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Kernseitiger Wert für die IsNetworkScanActive Checkbox")]
        public bool IsNetworkScanCheckedMsgValue
        {
            get { return (bool)this.GetValue(IsNetworkScanCheckedMsgValueProperty); }
            set { this.SetValue(IsNetworkScanCheckedMsgValueProperty, value); }
        }

        /// <summary>
        /// Coerce value callback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="baseValue"></param>
        /// <returns></returns>
        private static object IsNetworkScanCheckedMsgValueCoerceValue(DependencyObject sender, object baseValue)
        {
            var element = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            if (element != null && baseValue != null)
            {
                bool newValue = (bool)baseValue;
                // This mirrors the core-side value into the GUI checkbox. SetCurrentValue leaves
                // any binding on IsNetworkScanChecked in place, which a plain assignment would
                // replace. The resulting change callback then finds both values equal and sends
                // nothing.
                element.SetCurrentValue(IsNetworkScanCheckedProperty, newValue);
            }
            return baseValue;
        }

        #endregion

        #region IsNetworkScanChecked
        /// <summary>
        /// Bool GUI-seitig definierte Property für CheckBox IsNetworkScanActive
        /// </summary>
        public static readonly DependencyProperty IsNetworkScanCheckedProperty =
                DependencyProperty.Register("IsNetworkScanChecked", typeof(bool), typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer), new FrameworkPropertyMetadata(true, IsNetworkScanCheckedPropertyChanged));

        /// <summary>
        /// GUI-seitiger Wert für die IsNetworkScanActive Checkbox
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("GUI-seitiger Wert für die IsNetworkScanActive Checkbox")]
        public bool IsNetworkScanChecked
        {
            get { return (bool)this.GetValue(IsNetworkScanCheckedProperty); }
            set { this.SetValue(IsNetworkScanCheckedProperty, value); }
        }

        /// <summary>
        /// PropertyChangedCallback for IsNetworkScanChecked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private static void IsNetworkScanCheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCTilePresenterItemControlConfigOptionsEvvovikServer;
            if (element != null && args.NewValue != null)
            {
                bool newValue = (bool)args.NewValue;
                var dataContext = element.DataContext as ViewModel.Data.SiCConfigOptionInfoViewModel;

                if (dataContext != null)
                {
                    // This compares the GUI-side checkbox value with the core-side value rather
                    // than with the previous GUI value. When the change was pushed in from the
                    // core through IsNetworkScanCheckedMsgValueCoerceValue, both values are
                    // already equal and no message is echoed back. Only a user toggle that makes
                    // them differ sends.
                    if (!element.IsNetworkScanChecked.Equals(element.IsNetworkScanCheckedMsgValue))
                    {
                        element.SendMessage();
                    }
                }
            }
        }
        #endregion

        #endregion

        private void OnTestExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A test sends the full current settings, the same as a normal change, with the test
            // flag added.
            SendMessage(true);
        }

        private void OnTestCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The test is enabled only when both template parts exist and both report valid input.
            // The discovery fields play no part in this check.
            var ipAddressTextBox = Template.FindName("PART_IPAddress", this) as SiCIPAddressTextBox;
            var portTextBox = Template.FindName("PART_IPPort", this) as SiCIPPortTextBox;

            e.CanExecute = ipAddressTextBox != null &&
                           ipAddressTextBox.IsIPAddressValid &&
                           portTextBox != null &&
                           portTextBox.IsIPPortValid;
        }

        #region Private methods
        /// <summary>
        /// Helper to get the data which should be send to the kernel.
        /// </summary>
        /// <param name="runTest"></param>
        private SiSConfigOptionInfo GenerateMessageData(bool runTest = false)
        {

            // The message always carries every field of the network configuration, not only the
            // one that changed. The receiver therefore gets a complete snapshot each time.
            SiSConfigOptionInfo data = new SiSConfigOptionInfo();
            data.m_eOption = SiEConfigOptions.netCfg;
            uint port;
            // An empty, non-numeric or negative port becomes 0; for example "", "abc" and "-1" all
            // give 0. Parsing only requires a uint, so a value such as 70000 passes through
            // unchanged.
            if (uint.TryParse(this.EvvovikServerIPPort, out port))
                data.m_uiCustomInt = port;
            else
                data.m_uiCustomInt = 0;

            // The discovery port follows the same rule: anything that does not parse as uint is
            // sent as 0.
            if (uint.TryParse(this.DiscoveryIPPort, out port))
                data.m_uiCustomInt2 = port;
            else
                data.m_uiCustomInt2 = 0;

            // If both flags are set, auto takes precedence. If neither is set, null is sent so the
            // receiver can tell that no choice was made from a manual choice.
            if (IsEvvovikServerIPAuto)
                data.m_boolValue = true;
            else if (IsEvvovikServerIPManual)
                data.m_boolValue = false;
            else
                data.m_boolValue = default(bool?);

            // IsDiscoveryIPManual defaults to true and nothing in this control changes the
            // discovery flags. So unless a binding sets them, this sends false.
            if (IsDiscoveryIPAuto)
                data.m_additionalBoolValue = true;
            else if (IsDiscoveryIPManual)
                data.m_additionalBoolValue = false;
            else
                data.m_additionalBoolValue = default(bool?);

            // Null, empty and whitespace-only addresses are all sent as an empty string, never as
            // null.
            if (!String.IsNullOrWhiteSpace(this.EvvovikServerIP))
                data.m_sCustomData = this.EvvovikServerIP;
            else
                data.m_sCustomData = String.Empty;

            if (!String.IsNullOrWhiteSpace(this.DiscoveryIP))
                data.m_sCustomData2 = this.DiscoveryIP;
            else
                data.m_sCustomData2 = String.Empty;

            // The test flag is set only for a test run; otherwise it keeps the value a new
            // SiSConfigOptionInfo starts with.
            if (runTest)
                data.m_thirdBoolValue = true;

            // The network scan checkbox travels in m_tsIsEvvovikServerEnabled; this uses the
            // GUI-side value, not the core-side one.
            data.m_tsIsEvvovikServerEnabled = IsNetworkScanChecked;

            return data;
        }

        private void SendMessage(bool runTest = false)
        {

            VelleVan.Consts.SiSMessageWFASelectionListData mData =
                new VelleVan.Consts.SiSMessageWFASelectionListData();

            mData.m_ConfigOptionInfo = GenerateMessageData(runTest);
            // selectionListKey tells the receiver which selection list entry this configuration
            // belongs to.
            mData.selectionListKey = SelectionListKey;

            SiCSelectionListManager.Instance.Send(mData);
        }
        #endregion
    }
}
