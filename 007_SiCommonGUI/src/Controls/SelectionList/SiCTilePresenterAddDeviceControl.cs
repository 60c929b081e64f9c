/*
 * Collects the connection data for a device being added, either a network host and port or a
 * serial COM port and baud rate, and posts it as a message each time a relevant value changes. The
 * view model feeds the Data* properties, and their callbacks do the work. DataInterfaceList sets
 * the two visibility flags. DataComPorts and DataBaudRates apply add and remove entries to the
 * ComPorts and BaudRates lists. DataNetworkPort is copied into NetworkPort. Changes to IP,
 * NetworkPort, SelectedComport and SelectedBaudrate call SendMessage, which builds a full
 * SiSAddDeviceInfoResponse from the current property values and posts it under the
 * SelectionListKey.
 */
using VelleVan;
using VelleVan.Common;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Stellt die Eingabe der Verbindungsdaten (Netzwerk oder seriell) beim Hinzufügen eines Devices dar. 
    /// </summary>
    internal class SiCTilePresenterAddDeviceControl : SiCTilePresenterItemControl
    {
        #region Members
        /// <summary>
        /// Gibt an ob die NetworkOptions sichtbar sein sollen. 
        /// </summary>
        public bool IsNetworkOptionsActive
        {
            // Written by DataInterfaceListCoerceValue through SetCurrentValue; GenerateMessageData
            // checks this flag before IsSerialOptionsActive, so network wins when both are true.
            get { return (bool)GetValue(IsNetworkOptionsActiveProperty); }
            set	{ SetValue(IsNetworkOptionsActiveProperty, value); }
        }

        /// <summary>
        /// Identifiziert die <see cref="IsNetworkOptionsActive"/> Abhängigkeitseigenschaft. 
        /// </summary>
        public static readonly DependencyProperty IsNetworkOptionsActiveProperty = 
            DependencyProperty.Register("IsNetworkOptionsActive", typeof(bool), typeof(SiCTilePresenterAddDeviceControl),
            new UIPropertyMetadata(false));

        /// <summary>
        /// Gibt an ob die SerialOptions sichtbar sein sollen. 
        /// </summary>
        public bool IsSerialOptionsActive
        {
            // Written by DataInterfaceListCoerceValue; it only decides the interface in the
            // response when IsNetworkOptionsActive is false.
            get { return (bool)GetValue(IsSerialOptionsActiveProperty); }
            set	{ SetValue(IsSerialOptionsActiveProperty, value); }
        }

        /// <summary>
        /// Identifiziert die <see cref="IsSerialOptionsActive"/> Abhängigkeitseigenschaft. 
        /// </summary>
        public static readonly DependencyProperty IsSerialOptionsActiveProperty =
            DependencyProperty.Register("IsSerialOptionsActive", typeof(bool), typeof(SiCTilePresenterAddDeviceControl),
            new UIPropertyMetadata(false));

        /// <summary>
        /// Gibt die IP-Adresse bzw. den Hostnamen des Devices an
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Beschreibungstext des Devices")]
        public string IP
        {
            // Defaults to string.Empty; its value is copied unchanged into the response's
            // m_sNetworkHost.
            get { return (string)GetValue(IPProperty); }
            set { SetValue(IPProperty, value); }
        }

        /// <summary>
        /// Identifiziert die <see cref="IP"/> Abhängigkeitseigenschaft. 
        /// </summary>
        public static readonly DependencyProperty IPProperty = 
            DependencyProperty.Register("IP", typeof(string), typeof(SiCTilePresenterAddDeviceControl), 
            new FrameworkPropertyMetadata(string.Empty, IPPropertyChanged));

        /// <summary>
        /// Behandelt das ändern der <see cref="IP"/> Eigenschaft. 
        /// </summary>
        private static void IPPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Every IP change from a control instance posts a message, including a change to an
            // empty string, because only a null new value is filtered out.
            SiCTilePresenterAddDeviceControl control = sender as SiCTilePresenterAddDeviceControl;
            if (control != null && args.NewValue != null)
            {
                control.SendMessage();
            }
        }

        /// <summary>
        /// Gibt den Netzwerkport des Devices an
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Beschreibungstext des Devices")]
        public uint NetworkPort
        {
            // Set either by the user or by DataNetworkPortPropertyChanged; GenerateMessageData
            // reads it as text and parses it back into the response port.
            get { return (uint)GetValue(NetworkPortProperty); }
            set { SetValue(NetworkPortProperty, value); }
        }


        /// <summary>
        /// Identifiziert die <see cref="NetworkPort"/> Abhängigkeitseigenschaft. 
        /// </summary>
        public static readonly DependencyProperty NetworkPortProperty =
            DependencyProperty.Register("NetworkPort", typeof(uint), typeof(SiCTilePresenterAddDeviceControl),
            new FrameworkPropertyMetadata(NetworkPortPropertyChanged));

        /// <summary>
        /// Behandelt das ändern der <see cref="NetworkPort"/> Eigenschaft. 
        /// </summary>
        private static void NetworkPortPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterAddDeviceControl control = sender as SiCTilePresenterAddDeviceControl;
            // The new value is a boxed uint, so the null check does not filter any port value; the
            // cast on the next line relies on that type.
            if (control != null && args.NewValue != null)
            {
                uint portnum = (uint)args.NewValue;
                SiCAddDeviceInfoViewModel vm = control.DataContext as SiCAddDeviceInfoViewModel;
                // A message is posted only when a SiCAddDeviceInfoViewModel is the DataContext and
                // its NetworkPort differs by Equals from the new value. If the view model already
                // reports the incoming port, copying it in from DataNetworkPort therefore posts
                // nothing.
                if (vm != null && !vm.NetworkPort.Equals(portnum))
                {
                    control.SendMessage();
                }               
            }
        }

        /// <summary>
        /// Gibt den ausgewählten ComPort an
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Beschreibungstext des Devices")]
        public SiSComPortDescItem SelectedComport
        {
            // Set by the UI selection or by DataComPortsCoerceValue when an added item is marked
            // selected; its m_sComPort goes into the response.
            get { return (SiSComPortDescItem)GetValue(SelectedComportProperty); }
            set { SetValue(SelectedComportProperty, value); }
        }


        /// <summary>
        /// Identifiziert die <see cref="SelectedComport"/> Abhängigkeitseigenschaft. 
        /// </summary>
        public static readonly DependencyProperty SelectedComportProperty = 
            DependencyProperty.Register("SelectedComport", typeof(SiSComPortDescItem), typeof(SiCTilePresenterAddDeviceControl), 
            new FrameworkPropertyMetadata(SelectedComportPropertyChanged));

        /// <summary>
        /// Behandelt das ändern der <see cref="SelectedComport"/> Eigenschaft. 
        /// </summary>
        private static void SelectedComportPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterAddDeviceControl control = sender as SiCTilePresenterAddDeviceControl;
            // Selecting a port posts a message, but clearing the selection to null does not.
            if (control != null && args.NewValue != null)
            {
                control.SendMessage();
            }
        }

        /// <summary>
        /// Gibt die ausgewählte Baudrate an
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Beschreibungstext des Devices")]
        public SiSBaudRateDescItem SelectedBaudrate
        {
            // Set by the UI selection or by DataBaudRatesCoerceValue when an added item is marked
            // selected; its m_uiBaudRate goes into the response.
            get { return (SiSBaudRateDescItem)GetValue(SelectedBaudrateProperty); }
            set { SetValue(SelectedBaudrateProperty, value); }
        }


        /// <summary>
        /// Identifiziert die <see cref="SelectedBaudrate"/> Abhängigkeitseigenschaft. 
        /// </summary>
        public static readonly DependencyProperty SelectedBaudrateProperty = 
            DependencyProperty.Register("SelectedBaudrate", typeof(SiSBaudRateDescItem), typeof(SiCTilePresenterAddDeviceControl),
            new FrameworkPropertyMetadata(SelectedBaudratePropertyChanged));

        /// <summary>
        /// Behandelt das ändern der <see cref="SelectedBaudrate"/> Eigenschaft. 
        /// </summary>
        private static void SelectedBaudratePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterAddDeviceControl control = sender as SiCTilePresenterAddDeviceControl;
            // As with the COM port, only a non-null baud rate selection posts a message.
            if (control != null && args.NewValue != null)
            {
                control.SendMessage();
            }
        }

        /// <summary>
        /// Gibt die Liste der verfügbaren ComPorts an
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Beschreibungstext des Devices")]
        public List<SiSComPortDescItem> ComPorts
        {
            // Holds the merged list of ports. DataComPortsCoerceValue replaces it with a merged
            // copy.
            get { return (List<SiSComPortDescItem>)GetValue(ComPortsProperty); }
            // DataComPortsCoerceValue always writes a freshly built list here, never the one it
            // read, so every update replaces the reference.
            set { SetValue(ComPortsProperty, value); }
        }


        /// <summary>
        /// Identifiziert die <see cref="ComPorts"/> Abhängigkeitseigenschaft. 
        /// </summary>
        public static readonly DependencyProperty ComPortsProperty = 
            DependencyProperty.Register("ComPorts", typeof(List<SiSComPortDescItem>), typeof(SiCTilePresenterAddDeviceControl),
            new FrameworkPropertyMetadata(ComPortsPropertyChanged));

        /// <summary>
        /// Behandelt das ändern der <see cref="ComPorts"/> Eigenschaft. 
        /// </summary>
        private static void ComPortsPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {

        }

        /// <summary>
        /// Gibt die Liste der verfügbaren Baudraten an
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Beschreibungstext des Devices")]
        public List<SiSBaudRateDescItem> BaudRates
        {
            // Holds the merged list of baud rates. DataBaudRatesCoerceValue replaces it with a
            // merged copy.
            get { return (List<SiSBaudRateDescItem>)GetValue(BaudRatesProperty); }
            // Like ComPorts, this is replaced with a new list by DataBaudRatesCoerceValue on each
            // update.
            set { SetValue(BaudRatesProperty, value); }
        }


        /// <summary>
        /// Identifiziert die <see cref="BaudRates"/> Abhängigkeitseigenschaft. 
        /// </summary>
        public static readonly DependencyProperty BaudRatesProperty =
            DependencyProperty.Register("BaudRates", typeof(List<SiSBaudRateDescItem>), typeof(SiCTilePresenterAddDeviceControl),
            new FrameworkPropertyMetadata(BaudRatesPropertyChanged));

        /// <summary>
        /// Behandelt das ändern der <see cref="BaudRates"/> Eigenschaft. 
        /// </summary>
        private static void BaudRatesPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {             
        }

        /// <summary>
        /// Gibt den eingehenden Netzwerkport an, der in <see cref="NetworkPort"/> übernommen wird
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Beschreibungstext des Devices")]
        public uint DataNetworkPort
        {
            // Holds the port value arriving from the data side; its change callback forwards it
            // into NetworkPort.
            get { return (uint)GetValue(DataNetworkPortProperty); }
            set { SetValue(DataNetworkPortProperty, value); }
        }


        /// <summary>
        /// Identifiziert die <see cref="DataNetworkPort"/> Abhängigkeitseigenschaft. 
        /// </summary>
        public static readonly DependencyProperty DataNetworkPortProperty =
            DependencyProperty.Register("DataNetworkPort", typeof(uint), typeof(SiCTilePresenterAddDeviceControl),
            new FrameworkPropertyMetadata(DataNetworkPortPropertyChanged));

        /// <summary>
        /// Behandelt das ändern der <see cref="DataNetworkPort"/> Eigenschaft. 
        /// </summary>
        private static void DataNetworkPortPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Runs only when the stored value actually changes, because DataNetworkPort has no
            // coerce callback that would replace it.
            SiCTilePresenterAddDeviceControl control = sender as SiCTilePresenterAddDeviceControl;
            if (control != null && args.NewValue != null)
            {
                uint port = (uint)args.NewValue;
                SiCAddDeviceInfoViewModel vm = control.DataContext as SiCAddDeviceInfoViewModel;
                // The port is copied only with a SiCAddDeviceInfoViewModel DataContext and only
                // when it differs from NetworkPort, which avoids a redundant set.
                if (vm != null && !port.Equals(control.NetworkPort))
                {          
                    // SetCurrentValue changes NetworkPort without removing a binding on it. The
                    // change then triggers NetworkPortPropertyChanged, which decides whether to
                    // post.
                    control.SetCurrentValue(SiCTilePresenterAddDeviceControl.NetworkPortProperty, port);
                }
            }
        }

        /// <summary>
        /// Gibt die Liste der Schnittstellen an, aus der die aktive Schnittstelle ermittelt wird
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Beschreibungstext des Devices")]
        public List<SiSInterfaceDescItem> DataInterfaceList
        {
            get { return (List<SiSInterfaceDescItem>)GetValue(DataInterfaceListProperty); }
            set { SetValue(DataInterfaceListProperty, value); }
        }


        /// <summary>
        /// Identifiziert die <see cref="DataInterfaceList"/> Abhängigkeitseigenschaft. 
        /// </summary>
        public static readonly DependencyProperty DataInterfaceListProperty = 
            DependencyProperty.Register("DataInterfaceList", typeof(List<SiSInterfaceDescItem>), typeof(SiCTilePresenterAddDeviceControl),
            new FrameworkPropertyMetadata(DataInterfaceListPropertyChanged, DataInterfaceListCoerceValue));

        /// <summary>
        /// Behandelt das ändern der <see cref="DataInterfaceList"/> Eigenschaft. 
        /// </summary>
        private static void DataInterfaceListPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Used as a coerce callback so the interface list is evaluated on every set. The list
        /// itself is not kept; only the two flags derived from it are.
        /// </summary>
        private static object DataInterfaceListCoerceValue(DependencyObject sender, object baseValue)
        {
            SiCTilePresenterAddDeviceControl control = sender as SiCTilePresenterAddDeviceControl;

            List<SiSInterfaceDescItem> list = baseValue as List<SiSInterfaceDescItem>;

            // With a null list the flags keep their previous values.
            if (list != null && control != null)
            {
                // A flag becomes true when any item of its interface in the list is selected.
                bool isNetwork = false;
                // Example: the list holds a network item with isSelected false and a serial item
                // with isSelected true, so isNetwork ends false and isSerial ends true. Both flags
                // can end true when both interfaces are selected.
                bool isSerial = false;
                // The loop ORs over all items, so a flag is never reset to false by a later
                // unselected item of the same interface.
                foreach (SiSInterfaceDescItem item in list)
                {
                    // Because of the && short-circuit, isSelected is read only for items of the
                    // matching interface.
                    isNetwork |= item.m_eInterface.Equals(SiEInterfaces.SI_INTERFACE_NETWORK) && (item.isSelected).Value;
                    isSerial |= item.m_eInterface.Equals(SiEInterfaces.SI_INTERFACE_SERIAL) && (item.isSelected).Value;
                }
                // SetCurrentValue keeps any binding on the flag properties in place while changing
                // their value.
                control.SetCurrentValue(SiCTilePresenterAddDeviceControl.IsNetworkOptionsActiveProperty, isNetwork);
                control.SetCurrentValue(SiCTilePresenterAddDeviceControl.IsSerialOptionsActiveProperty, isSerial);
            }

            // Returning null makes null the effective value of DataInterfaceList.
            return null;
        }

        /// <summary>
        /// Gibt die Änderungen an der ComPort-Liste an
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Beschreibungstext des Devices")]
        public List<SiSComPortDescItem> DataComPorts
        {
            get { return (List<SiSComPortDescItem>)GetValue(DataComPortsProperty); }
            set { SetValue(DataComPortsProperty, value); }
        }


        /// <summary>
        /// Identifiziert die <see cref="DataComPorts"/> Abhängigkeitseigenschaft. 
        /// </summary>
        public static readonly DependencyProperty DataComPortsProperty =
            DependencyProperty.Register("DataComPorts", typeof(List<SiSComPortDescItem>), typeof(SiCTilePresenterAddDeviceControl),
            new FrameworkPropertyMetadata(DataComPortsPropertyChanged, DataComPortsCoerceValue));

        /// <summary>
        /// Behandelt das ändern der <see cref="DataComPorts"/> Eigenschaft. 
        /// </summary>
        private static void DataComPortsPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {            
        }

        /// <summary>
        /// Treats the incoming list as a batch of change entries and applies them to a copy of
        /// ComPorts. Each entry's eMsgAction decides whether it is inserted or removed.
        /// </summary>
        private static object DataComPortsCoerceValue(DependencyObject sender, object baseValue)
        {
            SiCTilePresenterAddDeviceControl control = sender as SiCTilePresenterAddDeviceControl;

            List<SiSComPortDescItem> list = baseValue as List<SiSComPortDescItem>;

            // A null batch leaves ComPorts and the selection untouched.
            if (list != null && control != null)
            {
                // A copy of the existing ComPorts list is extended; a new list is created when
                // none exists yet.
                List<SiSComPortDescItem> resultList = control.ComPorts != null ? new List<SiSComPortDescItem>(control.ComPorts) : null;
                // With no ComPorts yet, the batch starts from an empty list.
                if (resultList == null)
                {
                    resultList = new List<SiSComPortDescItem>();
                }
                foreach (SiSComPortDescItem item in list)
                {
                    // ADD and SET are handled the same way, as an insert. Duplicates are skipped
                    // by List.Contains, which uses the item's Equals.
                    if (item.eMsgAction.Equals(SiEMessageAction.SI_EMA_ADD) || item.eMsgAction.Equals(SiEMessageAction.SI_EMA_SET))
                    {
                        if (!resultList.Contains(item))
                        {
                            resultList.Add(item);
                            // The selection is taken only from items that are newly inserted here;
                            // a selected item that is already in the list does not change
                            // SelectedComport. When several new items are selected, the last one
                            // wins, and each assignment posts a message through
                            // SelectedComportPropertyChanged.
                            if (item.isSelected.HasValue && item.isSelected.Value)
                            {
                                control.SetCurrentValue(SiCTilePresenterAddDeviceControl.SelectedComportProperty, item);
                            }
                        }
                    }
                    else if (item.eMsgAction.Equals(SiEMessageAction.SI_EMA_REMOVE))
                    {
                        // Removing an item that is not in the list does nothing, and removing the
                        // current SelectedComport item does not clear the selection.
                        if (resultList.Contains(item))
                        {
                            resultList.Remove(item);
                        }
                    }
                    else if (item.eMsgAction.Equals(SiEMessageAction.SI_EMA_UPDATE))
                    {
                        // An UPDATE entry aborts the batch before ComPorts is written. Selections
                        // already made for earlier entries in the same batch stay set. Actions
                        // other than ADD, SET, REMOVE and UPDATE are ignored.
                        throw new NotSupportedException("eMA_Update macht hier keinen Sinn");
                    }
                }
                // Example: ComPorts is [A, B] and the batch is [C ADD selected, A REMOVE]. The
                // result is [B, C], and SelectedComport becomes C.
                control.SetCurrentValue(SiCTilePresenterAddDeviceControl.ComPortsProperty, resultList);
            }

            // Returning null keeps DataComPorts itself at null; the batch acts only through
            // ComPorts and SelectedComport.
            return null;
        }

        /// <summary>
        /// Gibt die Änderungen an der Baudraten-Liste an
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Beschreibungstext des Devices")]
        public List<SiSBaudRateDescItem> DataBaudRates
        {
            get { return (List<SiSBaudRateDescItem>)GetValue(DataBaudRatesProperty); }
            set { SetValue(DataBaudRatesProperty, value); }
        }


        /// <summary>
        /// Identifiziert die <see cref="DataBaudRates"/> Abhängigkeitseigenschaft. 
        /// </summary>
        public static readonly DependencyProperty DataBaudRatesProperty =
            DependencyProperty.Register("DataBaudRates", typeof(List<SiSBaudRateDescItem>), typeof(SiCTilePresenterAddDeviceControl),
            new FrameworkPropertyMetadata(DataBaudRatesPropertyChanged, DataBaudRatesCoerceValue));

        /// <summary>
        /// Behandelt das ändern der <see cref="DataBaudRates"/> Eigenschaft. 
        /// </summary>
        private static void DataBaudRatesPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {            
        }

        /// <summary>
        /// Works the same way as DataComPortsCoerceValue but on BaudRates and SelectedBaudrate.
        /// </summary>
        private static object DataBaudRatesCoerceValue(DependencyObject sender, object baseValue)
        {
            SiCTilePresenterAddDeviceControl control = sender as SiCTilePresenterAddDeviceControl;

            List<SiSBaudRateDescItem> list = baseValue as List<SiSBaudRateDescItem>;

            // A null batch leaves BaudRates and the baud rate selection unchanged.
            if (list != null && control != null)
            {
                List<SiSBaudRateDescItem> resultList = control.BaudRates != null ? new List<SiSBaudRateDescItem>(control.BaudRates) : null;
                if (resultList == null)
                {
                    resultList = new List<SiSBaudRateDescItem>();
                }
                foreach (SiSBaudRateDescItem item in list)
                {
                    // ADD and SET insert entries that are not already contained, judged by Equals.
                    if (item.eMsgAction.Equals(SiEMessageAction.SI_EMA_ADD) || item.eMsgAction.Equals(SiEMessageAction.SI_EMA_SET))
                    {
                        if (!resultList.Contains(item))
                        {
                            resultList.Add(item);
                            // Only newly inserted selected entries set SelectedBaudrate, and each
                            // such set posts a message.
                            if (item.isSelected.HasValue && item.isSelected.Value)
                            {
                                control.SetCurrentValue(SiCTilePresenterAddDeviceControl.SelectedBaudrateProperty, item);
                            }
                        }
                    }
                    else if (item.eMsgAction.Equals(SiEMessageAction.SI_EMA_REMOVE))
                    {
                        // Absent entries are skipped on REMOVE, and the selected baud rate is not
                        // cleared when its entry is removed.
                        if (resultList.Contains(item))
                        {
                            resultList.Remove(item);
                        }
                    }
                    else if (item.eMsgAction.Equals(SiEMessageAction.SI_EMA_UPDATE))
                    {
                        // UPDATE throws before BaudRates is assigned, so a batch containing it
                        // does not change the list.
                        throw new NotSupportedException("eMA_Update macht hier keinen Sinn");
                    }
                }
                // The new list instance replaces the old BaudRates reference.
                control.SetCurrentValue(SiCTilePresenterAddDeviceControl.BaudRatesProperty, resultList);
            }

            // DataBaudRates keeps null as its effective value.
            return null;
        }

        #endregion Members

        #region Methoden
        /// <summary> Generiert die Daten in der Struktur SiSAddDeviceInfoResponse</summary>
        private SiSAddDeviceInfoResponse GenerateMessageData()
        {
            // Without a SiCAddDeviceInfoViewModel DataContext, the response is returned with all
            // its fields at their defaults.
            SiSAddDeviceInfoResponse returnValue = new SiSAddDeviceInfoResponse();
            SiCAddDeviceInfoViewModel vm = this.DataContext as SiCAddDeviceInfoViewModel;
            if(vm != null)
            {
                //IP Adresse
                returnValue.m_sNetworkHost = IP;

                //TCP Portnummer
                string text = Regex.Replace(NetworkPort.ToString(), "[ ]", "");
                uint checkPort;
                // Example: NetworkPort 502 gives the text "502", which parses to 502 and is stored
                // in m_uiNetworkPort.
                bool isParsed = uint.TryParse(text, out checkPort);
                if (text.Length > 0 & isParsed)
                {
                    returnValue.m_uiNetworkPort = Convert.ToUInt32(text);
                }
                else if (text.Length == 0)
                {
                    returnValue.m_uiNetworkPort = 0; 
                }               

                // Serial fields stay at their defaults when nothing is selected. Both network and
                // serial values are filled in regardless of which interface is active.
                if (SelectedComport != null)
                {
                    returnValue.m_sSerialPort = SelectedComport.m_sComPort;
                }

                if (SelectedBaudrate != null)
                {
                    returnValue.m_uiSerialBaudrate = SelectedBaudrate.m_uiBaudRate;
                }

                // Network takes precedence over serial. With neither flag set, the interface is
                // reported as SI_INTERFACE_UNKNOWN.
                if (IsNetworkOptionsActive)
                {
                    returnValue.m_eInterface = SiEInterfaces.SI_INTERFACE_NETWORK;
                }
                else if (IsSerialOptionsActive)
                {
                    returnValue.m_eInterface = SiEInterfaces.SI_INTERFACE_SERIAL;
                }
                else
                {
                    returnValue.m_eInterface = SiEInterfaces.SI_INTERFACE_UNKNOWN;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Called from the property-changed callbacks. Each call sends a complete snapshot of the
        /// current connection data rather than only the value that changed.
        /// </summary>
        protected void SendMessage()
        {
            SiSMessageWFASelectionListData smessagedata = new SiSMessageWFASelectionListData();
            smessagedata.m_AddDeviceInfoResponse = GenerateMessageData();
            // SelectionListKey comes from the base class and identifies which selection list the
            // response belongs to.
            smessagedata.selectionListKey = this.SelectionListKey;
            SiCAPIMessageWFASelectionListLevel2 m = new SiCAPIMessageWFASelectionListLevel2(smessagedata);
            // A new message object is built and posted on every call; nothing is cached between
            // calls.
            m.Post();
        }

        #endregion Methoden
    }
}
