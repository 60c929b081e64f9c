/*
 * Holds the editable settings of an MCL device tile: a description, three flags, a COM port and a
 * baud rate. It posts a full device-configuration message whenever one of these settings differs
 * from what the view model or the supplied item lists already hold. Values arrive through the
 * Data-prefixed properties, whose callbacks copy them into the editable properties with
 * SetCurrentValue. The editable properties' change callbacks then compare the new value against
 * the DataContext view model, or against the item's isSelected flag, and call SendMessage only on
 * a real difference. SendMessage builds a new snapshot of every editable property with
 * GenerateMessageData, so each message carries the whole configuration rather than the single
 * field that changed.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// SelectionListKey is not declared in this class, so it comes from the base class; SendMessage
    /// stamps it on every outgoing message.
    /// </summary>
    class SiCTilePresenterDeviceMCLAddonControl : SiCTilePresenterAddonControl
    {
        #region DependencyProperty properties

        /// <summary>
        /// The editable description text, which defaults to an empty string. It is filled from
        /// DataDescription or set directly, and DescriptionPropertyChanged compares it with the
        /// view model's Description to decide whether to post.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(SiCTilePresenterDeviceMCLAddonControl),
            new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(DescriptionPropertyChanged)));

        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Beschreibungstext des Devices")]
        [System.ComponentModel.Browsable(true)]
        public string Description
        {
            get
            {
                return (string)GetValue(DescriptionProperty);
            }

            set
            {
                SetValue(DescriptionProperty, value);
            }
        }
        /// <summary>
        /// WPF runs this callback after the new text is stored, so SendMessage already sees it. A
        /// message goes out only when the DataContext is the MCL view model, that view model's
        /// Description is non-null, and it differs from the new text under case-sensitive string
        /// Equals. Example: the view model holds "Pump A" and DataDescription pushes "Pump A", so
        /// the texts match and nothing is sent. The user then types "Pump B", the texts differ, and
        /// the full configuration is posted. A null view model description suppresses the message.
        /// </summary>
        private static void DescriptionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterDeviceMCLAddonControl tilePresenterAddOn = sender as SiCTilePresenterDeviceMCLAddonControl;
            if (tilePresenterAddOn != null && args.NewValue != null)
            {
                string newDescriptionValue = (string)args.NewValue;
                //check if property is already up todate otherwise send messsage
                SiCDeviceConfigurationMCLViewModel vmData = tilePresenterAddOn.DataContext as SiCDeviceConfigurationMCLViewModel;
                if (vmData != null)
                {
                    string currentDescription = vmData.Description;
                    if (currentDescription != null && !currentDescription.Equals(newDescriptionValue))
                    {
                        //send Message                  
                        tilePresenterAddOn.SendMessage();
                    }
                }
            }
        }

        /// <summary>
        /// The first editable flag, which defaults to false. The change callback compares it with
        /// the view model's IsGearhead, and GenerateMessageData writes it to m_isGearhead, so flag
        /// 1 and the gearhead fields must stay paired.
        /// </summary>
        public static readonly DependencyProperty IsCheckbox1CheckedProperty =
            DependencyProperty.Register("IsCheckbox1Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCLAddonControl),
            new FrameworkPropertyMetadata(new PropertyChangedCallback(IsCheckbox1CheckedPropertyChanged)));

        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Beschreibung der DependencyProperty")]
        [System.ComponentModel.Browsable(true)]

        /// <summary>
        /// Checkbox1
        /// </summary>
        public bool IsCheckbox1Checked
        {
            get
            {
                return (bool)GetValue(IsCheckbox1CheckedProperty);
            }

            set
            {
                SetValue(IsCheckbox1CheckedProperty, value);
            }
        }
        /// <summary>
        /// Works like DescriptionPropertyChanged: it posts only when the DataContext is the MCL
        /// view model and IsGearhead differs from the new value. A boxed bool is never null, so
        /// only the view model check filters here. When the data side pushes the view model's own
        /// value, the two match and no message follows.
        /// </summary>
        private static void IsCheckbox1CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterDeviceMCLAddonControl tilePresenterAddOn = sender as SiCTilePresenterDeviceMCLAddonControl;
            if (tilePresenterAddOn != null && args.NewValue != null)
            {
                bool newValue = (bool)args.NewValue;
                //check if property is already up todate otherwise send messsage
                SiCDeviceConfigurationMCLViewModel vmData = tilePresenterAddOn.DataContext as SiCDeviceConfigurationMCLViewModel;
                if (vmData != null)
                {
                    if (!vmData.IsGearhead.Equals(newValue))
                    {
                        //send Message                  
                        tilePresenterAddOn.SendMessage();
                    }
                }
            }
        }

        /// <summary>
        /// The second editable flag, which defaults to false. It is paired with the view model's
        /// IsLargeWatertank and with m_isLargeWatertank in the message.
        /// </summary>
        public static readonly DependencyProperty IsCheckbox2CheckedProperty =
            DependencyProperty.Register("IsCheckbox2Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCLAddonControl),
            new FrameworkPropertyMetadata(new PropertyChangedCallback(IsCheckbox2CheckedPropertyChanged)));

        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Beschreibung der DependencyProperty")]
        [System.ComponentModel.Browsable(true)]

        /// <summary>
        /// Checkbox2
        /// </summary>
        public bool IsCheckbox2Checked
        {
            get
            {
                return (bool)GetValue(IsCheckbox2CheckedProperty);
            }

            set
            {
                SetValue(IsCheckbox2CheckedProperty, value);
            }
        }
        /// <summary>
        /// Posts only when the DataContext is the MCL view model and its IsLargeWatertank differs
        /// from the new flag. A value that matches the view model, such as one copied in from
        /// IsDataCheckbox2Checked, sends nothing.
        /// </summary>
        private static void IsCheckbox2CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterDeviceMCLAddonControl tilePresenterAddOn = sender as SiCTilePresenterDeviceMCLAddonControl;
            if (tilePresenterAddOn != null && args.NewValue != null)
            {
                bool newValue = (bool)args.NewValue;
                //check if property is already up todate otherwise send messsage
                SiCDeviceConfigurationMCLViewModel vmData = tilePresenterAddOn.DataContext as SiCDeviceConfigurationMCLViewModel;
                if (vmData != null)
                {
                    if (!vmData.IsLargeWatertank.Equals(newValue))
                    {
                        //send Message                  
                        tilePresenterAddOn.SendMessage();
                    }
                }
            }
        }

        /// <summary>
        /// The third editable flag, which defaults to false. It is paired with the view model's
        /// IsScanner and with m_isScanner in the message.
        /// </summary>
        public static readonly DependencyProperty IsCheckbox3CheckedProperty =
            DependencyProperty.Register("IsCheckbox3Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCLAddonControl),
            new FrameworkPropertyMetadata(new PropertyChangedCallback(IsCheckbox3CheckedPropertyChanged)));

        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Beschreibung der DependencyProperty")]
        [System.ComponentModel.Browsable(true)]

        /// <summary>
        /// Checkbox3
        /// </summary>
        public bool IsCheckbox3Checked
        {
            get
            {
                return (bool)GetValue(IsCheckbox3CheckedProperty);
            }

            set
            {
                SetValue(IsCheckbox3CheckedProperty, value);
            }
        }
        /// <summary>
        /// Posts only when the DataContext is the MCL view model and its IsScanner differs from the
        /// new flag. Without that view model, a change to this flag is never sent.
        /// </summary>
        private static void IsCheckbox3CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterDeviceMCLAddonControl tilePresenterAddOn = sender as SiCTilePresenterDeviceMCLAddonControl;
            if (tilePresenterAddOn != null && args.NewValue != null)
            {
                bool newValue = (bool)args.NewValue;
                //check if property is already up todate otherwise send messsage
                SiCDeviceConfigurationMCLViewModel vmData = tilePresenterAddOn.DataContext as SiCDeviceConfigurationMCLViewModel;
                if (vmData != null)
                {
                    if (!vmData.IsScanner.Equals(newValue))
                    {
                        //send Message                  
                        tilePresenterAddOn.SendMessage();
                    }
                }
            }
        }

        /// <summary>
        /// Indirect readablity of DependencyProperties via ViewModel
        /// </summary>
        public static readonly DependencyProperty DataDescriptionProperty =
            DependencyProperty.Register("DataDescription", typeof(string), typeof(SiCTilePresenterDeviceMCLAddonControl),
            new FrameworkPropertyMetadata(string.Empty, null, new CoerceValueCallback(DataDescriptionCoerceValue)));

        /// <summary>
        /// DataDescription is the inbound side of Description. It has no change callback, and its
        /// coerce callback forwards each value it receives.
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Beschreibungstext des Devices")]
        [System.ComponentModel.Browsable(true)]
        public string DataDescription
        {
            get
            {
                return (string)GetValue(DataDescriptionProperty);
            }

            set
            {
                SetValue(DataDescriptionProperty, value);
            }
        }
        /// <summary>
        /// Used as a hook, not to alter the value: it returns baseValue unchanged. As a side
        /// effect, it copies the text into Description with SetCurrentValue, which leaves any
        /// binding on Description in place. That copy runs DescriptionPropertyChanged, which posts
        /// nothing when the text already equals the view model's Description. A null base value is
        /// not forwarded, so Description keeps its previous text.
        /// </summary>
        private static Object DataDescriptionCoerceValue(DependencyObject sender, Object baseValue)
        {
            SiCTilePresenterDeviceMCLAddonControl tilePresenterAddOn = sender as SiCTilePresenterDeviceMCLAddonControl;
            if (tilePresenterAddOn != null && baseValue != null)
            {
                string newValue = (string)baseValue;
                tilePresenterAddOn.SetCurrentValue(DescriptionProperty, newValue);
            }
            return baseValue;
        }

        /// <summary>
        /// Indirect readablity of DependencyProperties via ViewModel
        /// </summary>
        public static readonly DependencyProperty IsDataCheckbox1CheckedProperty =
            DependencyProperty.Register("IsDataCheckbox1Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCLAddonControl),
            new FrameworkPropertyMetadata(null, new CoerceValueCallback(IsDataCheckbox1CheckedCoerceValue)));

        /// <summary>
        /// The inbound side of IsCheckbox1Checked, which defaults to false. The metadata passes a
        /// null change callback, so the coerce callback is the only place this value is acted on.
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Beschreibung der DependencyProperty")]
        [System.ComponentModel.Browsable(true)]
        public bool IsDataCheckbox1Checked
        {
            get
            {
                return (bool)GetValue(IsDataCheckbox1CheckedProperty);
            }

            set
            {
                SetValue(IsDataCheckbox1CheckedProperty, value);
            }
        }
        /// <summary>
        /// Copies the incoming flag into IsCheckbox1Checked with SetCurrentValue and returns it
        /// unchanged. The flag check in IsCheckbox1CheckedPropertyChanged then decides whether a
        /// message is needed.
        /// </summary>
        private static Object IsDataCheckbox1CheckedCoerceValue(DependencyObject sender, Object baseValue)
        {
            SiCTilePresenterDeviceMCLAddonControl tilePresenterAddOn = sender as SiCTilePresenterDeviceMCLAddonControl;
            if (tilePresenterAddOn != null && baseValue != null)
            {
                bool newValue = (bool)baseValue;
                tilePresenterAddOn.SetCurrentValue(IsCheckbox1CheckedProperty, newValue);
            }
            return baseValue;
        }

        /// <summary>
        /// Indirect readablity of DependencyProperties via ViewModel
        /// </summary>
        public static readonly DependencyProperty IsDataCheckbox2CheckedProperty =
            DependencyProperty.Register("IsDataCheckbox2Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCLAddonControl),
            new FrameworkPropertyMetadata(null, new CoerceValueCallback(IsDataCheckbox2CheckedCoerceValue)));

        /// <summary>
        /// The inbound side of IsCheckbox2Checked. It works the same way as IsDataCheckbox1Checked.
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Beschreibung der DependencyProperty")]
        [System.ComponentModel.Browsable(true)]
        public bool IsDataCheckbox2Checked
        {
            get
            {
                return (bool)GetValue(IsDataCheckbox2CheckedProperty);
            }

            set
            {
                SetValue(IsDataCheckbox2CheckedProperty, value);
            }
        }
        /// <summary>
        /// Copies the flag into IsCheckbox2Checked with SetCurrentValue and leaves its own value
        /// unchanged.
        /// </summary>
        private static Object IsDataCheckbox2CheckedCoerceValue(DependencyObject sender, Object baseValue)
        {
            SiCTilePresenterDeviceMCLAddonControl tilePresenterAddOn = sender as SiCTilePresenterDeviceMCLAddonControl;
            if (tilePresenterAddOn != null && baseValue != null)
            {
                bool newValue = (bool)baseValue;
                tilePresenterAddOn.SetCurrentValue(IsCheckbox2CheckedProperty, newValue);
            }
            return baseValue;
        }

        /// <summary>
        /// Indirect readablity of DependencyProperties via ViewModel
        /// </summary>
        public static readonly DependencyProperty IsDataCheckbox3CheckedProperty =
            DependencyProperty.Register("IsDataCheckbox3Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCLAddonControl),
            new FrameworkPropertyMetadata(null, new CoerceValueCallback(IsDataCheckbox3CheckedCoerceValue)));

        /// <summary>
        /// The inbound side of IsCheckbox3Checked. It works the same way as IsDataCheckbox1Checked.
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Beschreibung der DependencyProperty")]
        [System.ComponentModel.Browsable(true)]
        public bool IsDataCheckbox3Checked
        {
            get
            {
                return (bool)GetValue(IsDataCheckbox3CheckedProperty);
            }

            set
            {
                SetValue(IsDataCheckbox3CheckedProperty, value);
            }
        }
        /// <summary>
        /// Copies the flag into IsCheckbox3Checked with SetCurrentValue and leaves its own value
        /// unchanged.
        /// </summary>
        private static Object IsDataCheckbox3CheckedCoerceValue(DependencyObject sender, Object baseValue)
        {
            SiCTilePresenterDeviceMCLAddonControl tilePresenterAddOn = sender as SiCTilePresenterDeviceMCLAddonControl;
            if (tilePresenterAddOn != null && baseValue != null)
            {
                bool newValue = (bool)baseValue;
                tilePresenterAddOn.SetCurrentValue(IsCheckbox3CheckedProperty, newValue);
            }
            return baseValue;
        }

        /// <summary>
        /// The port item currently chosen in the tile. It is set either from the flagged entry of
        /// DataSelectedPort or by a direct choice.
        /// </summary>
        public static readonly DependencyProperty SelectedPortProperty =
            DependencyProperty.Register("SelectedPort", typeof(SiSComPortDescItem), typeof(SiCTilePresenterDeviceMCLAddonControl),
            new FrameworkPropertyMetadata(new PropertyChangedCallback(SelectedPortPropertyChanged)));

        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Selectierter Port")]
        [System.ComponentModel.Browsable(true)]

        /// <summary>
        /// Generic combobox setting currently selected PortItem
        /// </summary>
        public SiSComPortDescItem SelectedPort
        {
            get { return (SiSComPortDescItem)GetValue(SelectedPortProperty); }
            set
            {
                SetValue(SelectedPortProperty, value);
            }
        }
        /// <summary>
        /// Tells a pushed selection from a user choice by the item's isSelected flag. Items taken
        /// from DataSelectedPort carry isSelected true and post nothing. An item whose flag is
        /// false or null counts as a new choice and triggers a message. Nothing is sent while
        /// DataSelectedPort is null. Unlike the description and flag callbacks, this one does not
        /// consult the DataContext.
        /// </summary>
        private static void SelectedPortPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterDeviceMCLAddonControl tilePresenterAddOn = sender as SiCTilePresenterDeviceMCLAddonControl;
            if (tilePresenterAddOn != null && args.NewValue != null)
            {
                SiSComPortDescItem newValue = (SiSComPortDescItem)args.NewValue;
                // to avoid that current selecteded item will be overwritten
                if ((tilePresenterAddOn.DataSelectedPort != null) && (newValue != null)
                    && (!newValue.isSelected.GetValueOrDefault()))
                {
                    tilePresenterAddOn.SendMessage();
                }
            }
        }

        /// <summary>
        /// The list of available port items, which defaults to null. Its change callback picks the
        /// initially selected port from it, and its non-null state enables messages from
        /// SelectedPortPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty DataSelectedPortProperty =
            DependencyProperty.Register("DataSelectedPort", typeof(List<SiSComPortDescItem>), typeof(SiCTilePresenterDeviceMCLAddonControl),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(DataSelectedPortPropertyChanged)));

        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("SelectedPort in Nachricht")]
        [System.ComponentModel.Browsable(true)]

        /// <summary>
        /// Generic combobox listing selectable PortItems
        /// </summary>
        public List<SiSComPortDescItem> DataSelectedPort
        {
            get
            {
                return (List<SiSComPortDescItem>)GetValue(DataSelectedPortProperty);
            }

            set
            {
                SetValue(DataSelectedPortProperty, value);
            }
        }
        /// <summary>
        /// Scans the new list for items whose isSelected is true and makes each one the current
        /// SelectedPort in turn. With several flagged items the last one wins; with none,
        /// SelectedPort keeps whatever it held. Because those items are flagged,
        /// SelectedPortPropertyChanged posts no message for them. A value that is not a List of
        /// port items is ignored.
        /// </summary>
        private static void DataSelectedPortPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterDeviceMCLAddonControl tilePresenterAddOn = sender as SiCTilePresenterDeviceMCLAddonControl;
            if (tilePresenterAddOn != null && args.NewValue != null)
            {
                List<SiSComPortDescItem> newItemList = args.NewValue as List<SiSComPortDescItem>;
                if (newItemList != null)
                {
                    foreach (SiSComPortDescItem item in newItemList)
                    {
                        // find curently selected device
                        if (item.isSelected.HasValue && (item.isSelected.Value) == true)
                        {
                            tilePresenterAddOn.SetCurrentValue(SelectedPortProperty, item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The baud rate item currently chosen in the tile. It mirrors SelectedPort and is set from
        /// the flagged entry of DataSelectedBaudrate or by a direct choice.
        /// </summary>
        public static readonly DependencyProperty SelectedBaudrateProperty =
            DependencyProperty.Register("SelectedBaudrate", typeof(SiSBaudRateDescItem), typeof(SiCTilePresenterDeviceMCLAddonControl),
            new FrameworkPropertyMetadata(new PropertyChangedCallback(SelectedBaudratePropertyChanged)));

        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Selectierter Port")]
        [System.ComponentModel.Browsable(true)]

        /// <summary>
        /// Generic combobox setting currently selected BaudRateItem
        /// </summary>
        public SiSBaudRateDescItem SelectedBaudrate
        {
            get { return (SiSBaudRateDescItem)GetValue(SelectedBaudrateProperty); }
            set
            {
                SetValue(SelectedBaudrateProperty, value);
            }
        }
        /// <summary>
        /// Uses the same rule as SelectedPortPropertyChanged: an item flagged isSelected true came
        /// from the list and is silent, while a false or null flag posts a message. Nothing is sent
        /// before DataSelectedBaudrate holds a list.
        /// </summary>
        private static void SelectedBaudratePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterDeviceMCLAddonControl tilePresenterAddOn = sender as SiCTilePresenterDeviceMCLAddonControl;
            if (tilePresenterAddOn != null && args.NewValue != null)
            {
                SiSBaudRateDescItem newValue = (SiSBaudRateDescItem)args.NewValue;
                // to avoid that current selecteded item will be overwritten
                if ((tilePresenterAddOn.DataSelectedBaudrate != null) && (newValue != null)
                    && (!newValue.isSelected.GetValueOrDefault()))
                {
                    tilePresenterAddOn.SendMessage();
                }
            }
        }

        /// <summary>
        /// The list of available baud rate items, which defaults to null. It seeds SelectedBaudrate
        /// and enables messages for later baud rate changes.
        /// </summary>
        public static readonly DependencyProperty DataSelectedBaudrateProperty =
            DependencyProperty.Register("DataSelectedBaudrate", typeof(List<SiSBaudRateDescItem>), typeof(SiCTilePresenterDeviceMCLAddonControl),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(DataSelectedBaudratePropertyChanged)));

        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("SelectedBaudrate in Nachricht")]
        [System.ComponentModel.Browsable(true)]

        /// <summary>
        /// Generic combobox listing selectable BaudRateItems
        /// </summary>
        public List<SiSBaudRateDescItem> DataSelectedBaudrate
        {
            get
            {
                return (List<SiSBaudRateDescItem>)GetValue(DataSelectedBaudrateProperty);
            }

            set
            {
                SetValue(DataSelectedBaudrateProperty, value);
            }
        }
        /// <summary>
        /// Sets SelectedBaudrate to each item whose isSelected is true, so the last flagged item
        /// wins. If no item is flagged, the current selection is left as it was.
        /// </summary>
        private static void DataSelectedBaudratePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterDeviceMCLAddonControl tilePresenterAddOn = sender as SiCTilePresenterDeviceMCLAddonControl;
            if (tilePresenterAddOn != null && args.NewValue != null)
            {
                List<SiSBaudRateDescItem> newItemList = args.NewValue as List<SiSBaudRateDescItem>;
                if (newItemList != null)
                {
                    foreach (SiSBaudRateDescItem item in newItemList)
                    {
                        // find curently selected device
                        if (item.isSelected.HasValue && (item.isSelected.Value) == true)
                        {
                            tilePresenterAddOn.SetCurrentValue(SelectedBaudrateProperty, item);
                        }
                    }
                }
            }
        }
        #endregion

        #region => helper methods
        /// <summary>
        /// Builds a new snapshot of the current editable state for SendMessage. The port and baud
        /// rate go out as one-element lists of new items that hold only the port name or the rate;
        /// other fields of the selected items, isSelected included, are not copied. When no port or
        /// rate is selected, the matching list field is not assigned here. The serial number and
        /// MCL type are read only from the MCL view model, so they stay unset for any other
        /// DataContext.
        /// </summary>
        private SiSDeviceConfigurationMCL GenerateMessageData()
        {
            SiSDeviceConfigurationMCL deviceConnectionMCL = new SiSDeviceConfigurationMCL();
            deviceConnectionMCL.m_sDescription = this.Description;

            if (this.SelectedBaudrate != null)
            {
                List<SiSBaudRateDescItem> baudRatesList = new List<SiSBaudRateDescItem>();
                // A new item rather than SelectedBaudrate itself, so the message carries only
                // m_uiBaudRate and does not hold the object shown in the tile.
                SiSBaudRateDescItem baudRateItem = new SiSBaudRateDescItem();
                baudRateItem.m_uiBaudRate = SelectedBaudrate.m_uiBaudRate;
                baudRatesList.Add(baudRateItem);
                deviceConnectionMCL.m_BaudRatesList = baudRatesList;
            }
            if (this.SelectedPort != null)
            {

                List<SiSComPortDescItem> portList = new List<SiSComPortDescItem>();
                // Like the baud rate, the port is copied into a new item that carries only
                // m_sComPort.
                SiSComPortDescItem portItem = new SiSComPortDescItem();
                portItem.m_sComPort = SelectedPort.m_sComPort;
                portList.Add(portItem);
                deviceConnectionMCL.m_ComPortsList = portList;


            }
            // The flag numbers map to device fields here: 1 is gearhead, 2 is large water tank and
            // 3 is scanner. These are the same view model fields the change callbacks compare
            // against.
            deviceConnectionMCL.m_isGearhead = this.IsCheckbox1Checked;
            deviceConnectionMCL.m_isLargeWatertank = this.IsCheckbox2Checked;
            deviceConnectionMCL.m_isScanner = this.IsCheckbox3Checked;
            //add VM data
            SiCDeviceConfigurationMCLViewModel vmData = this.DataContext as SiCDeviceConfigurationMCLViewModel;
            if (vmData != null)
            {
                deviceConnectionMCL.m_sSerialNumber = vmData.SerialNumber;
                deviceConnectionMCL.m_eMCLType = vmData.MCLType;
            }

            return deviceConnectionMCL;
        }

        /// <summary>
        /// Wraps the snapshot from GenerateMessageData, together with this tile's SelectionListKey,
        /// in a selection-list data item and posts it as an API message. It is called from the
        /// change callbacks after the new value is stored, so the snapshot already includes the
        /// change that triggered it.
        /// </summary>
        protected void SendMessage()
        {
            SiSMessageWFASelectionListData selListItem = new SiSMessageWFASelectionListData();
            selListItem.m_DeviceConfigurationMCL = GenerateMessageData();
            selListItem.selectionListKey = this.SelectionListKey;

            SiCAPIMessageWFASelectionListLevel2 message = new SiCAPIMessageWFASelectionListLevel2(selListItem);
            message.Post();
        }
        #endregion
    }
}
