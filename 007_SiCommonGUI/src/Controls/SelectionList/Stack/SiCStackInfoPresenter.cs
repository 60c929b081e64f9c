/*
 * Shows one stack order on the stack edit card and sends user edits back to the selection list
 * manager as a ConfirmOkClicked message. The constructor copies the view model fields into a
 * private SiSStackOrderInfo. It turns the machine type, printing mode and pixel size item lists
 * into label lists with selected indices, and only then subscribes to its own PropertyChanged.
 * After that, a change of a selected index is sent at once through TimerEnd. Any other property
 * change except DescriptionError restarts a 350 ms one-shot timer, whose Elapsed event queues
 * TimerEnd on the dispatcher thread. While a send is pending, CanExecuteOverride is set on the OK
 * command of step menu items with the SelectionListConfirmation function, and it is cleared again
 * after the send.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Timers;
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Converters;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;
using FenraNo.StepMenu;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    public class SiCStackInfoPresenter : INotifyPropertyChanged
    {
        #region private fields

        /// <summary>
        /// Debounce timer. It is created on the first TimerSendData call and dropped again in
        /// OnUnloaded; null means no timer exists yet.
        /// </summary>
        private Timer _timerSendData;

        private SiCStringToDateStringConverter _dateConverter;

        /// <summary>
        /// Last value written to CanExecuteOverride by setOkCommandOverride. It changes only when
        /// at least one matching command was found, and calls with the same value skip the menu
        /// walk.
        /// </summary>
        private bool isOkCmdOverriden;
        /// <summary>
        /// Order data that TimerEnd fills in and sends. It is built from the view model in the
        /// constructor, and this class reads Order only there.
        /// </summary>
        private SiSStackOrderInfo _orderInfo;

        //hold the init value of the Stack name
        private string _stackName;

        //hold the custom output description "Production + StackName"
        private string _descriptionEditCard;

        //the error message for validation "Production + StackName"
        private string _descriptionError = string.Empty;

        //list of machines
        private List<string> _machineType = new List<string>();
        /// <summary>
        /// Items behind the MachineType labels. After SetMachineType both lists hold the same
        /// number of entries in the same order, so an index into MachineType also indexes this
        /// list. The field stays null when the order had no machine types.
        /// </summary>
        private List<SiSDeviceTypeItem> _machineTypeData = null;
        //holding the index of the selected machine type
        private int _SelectedMachineTypeIndex = 0;
        /// <summary>
        /// Set from the selected machine item in SetMachineType and recomputed in the
        /// PropertyChanged handler whenever SelectedMachineTypeIndex changes. It decides whether
        /// TimerEnd includes printing mode and pixel size.
        /// </summary>
        private bool _isPrinterSelected = false;

        //list of printing modes
        private List<string> _printingMode = new List<string>();
        /// <summary>
        /// Holds the printing mode list as received from the order. SetPrintingMode builds
        /// PrintingMode from it but does not filter this list the way SetMachineType filters
        /// machine items.
        /// </summary>
        private List<SiSPrintingModeItem> _printingModeData = null;
        //holding the index of the selected printing mode
        private int _selectedPrintingModeIndex = 0;

        //list of PrinterPixelSizes
        private List<string> _PrinterPixelSize = new List<string>();
        /// <summary>
        /// Holds the pixel size items as received. Like PrintingModeData, it is not filtered by
        /// SetPrinterPixelSize.
        /// </summary>
        private List<SiSPrinterPixelSizeItem> _PrinterPixelSizeData = null;
        //holding the index of the selected PrinterPixelSize
        private int _selectedPrinterPixelSizeIndex = 0;
        /// <summary>
        /// Helper value to enable/disable Machine Type selection
        /// </summary>
        private bool _machineTypeSelectionActive = true;
        /// <summary>
        ///  Helper value to enable/disable Printing Mode selection
        /// </summary>
        private bool _printingModeSelectionActive = true;
        /// <summary>
        ///  Helper value to enable/disable Printer Pixel Size selection
        /// </summary>
        private bool _PrinterPixelSizeSelectionActive = true;
        #endregion

        /// <summary>
        /// Order must be non-null, because every field is read from it straight away.
        /// </summary>
        public SiCStackInfoPresenter(SiCStackOrderInfoViewModel viewModel)
        {
            _dateConverter = new SiCStringToDateStringConverter();
            _orderInfo = new SiSStackOrderInfo();
            Order = viewModel;

            #region Update _orderInfo
            // Copies the view model into the order info that TimerEnd will send, field by field.
            // Any field not copied here keeps whatever the SiSStackOrderInfo constructor gave it.
            _orderInfo.m_bMachineTypeSelectionActive = Order.MachineTypeSelectionActive;
            _orderInfo.m_bPrintingModeSelectionActive = Order.PrintingModeSelectionActive;
            _orderInfo.m_bPrinterPixelSizeSelectionActive = Order.PrinterPixelSizeSelectionActive;
            _orderInfo.m_bShowBlockLength = Order.ShowBlockLength;
            _orderInfo.m_bUserInputValid = Order.UserInputValid;

            _orderInfo.m_fRequiredBlockLength = Order.RequiredBlockLength;
            _orderInfo.m_fResidualBlockLength = Order.ResidualBlockLength;

            _orderInfo.m_eDisplayType = Order.DisplayType;
            _orderInfo.m_eMachineTypeList = Order.EMachineTypeList;
            _orderInfo.m_ePrintingModeList = Order.EPrintingModeList;
            _orderInfo.m_ePrinterPixelSizeList = Order.EPrinterPixelSizeList;
            _orderInfo.m_eStackMode = Order.StackMode;
            _orderInfo.m_eStatus = Order.Status;

            _orderInfo.m_fBlowFactorX = Order.BlowFactorX;
            _orderInfo.m_fBlowFactorY = Order.BlowFactorY;
            _orderInfo.m_fBlowFactorZ = Order.BlowFactorZ;
            _orderInfo.m_sBlowFactorBarcode = Order.BlowFactorBarcode;
            _orderInfo.m_iBlockID = Order.BlockID;
            _orderInfo.m_iMaterialCompanyID = Order.MaterialCompanyID;
            _orderInfo.m_iMaterialID = Order.MaterialID;
            _orderInfo.m_iMaterialTypeID = Order.MaterialTypeID;
            _orderInfo.m_isOnStackEditCard = Order.IsOnStackEditCard;
            _orderInfo.m_sBatchNumber = Order.BatchNumber;
            _orderInfo.m_sBlockLengthUnit = Order.BlockLengthUnit;
            _orderInfo.m_sBlockName = Order.BlockName;
            _orderInfo.m_sColorHEXRGB = Order.ColorHEXRGB;
            _orderInfo.m_sDate = Order.Date;
            _orderInfo.m_sDescription = Order.Description;
            _orderInfo.m_sDescriptionEditCard = Order.DescriptionEditCard;
            _orderInfo.m_sDescriptionError = Order.DescriptionError;
            _orderInfo.m_sDeviceName = Order.DeviceName;
            _orderInfo.m_sGUIDStackThumbnail = Order.GUIDStackThumbnail;
            _orderInfo.m_sJobPathList = Order.SJobPathList;
            _orderInfo.m_sMaterialCompany = Order.MaterialCompany;
            _orderInfo.m_sMaterialName = Order.MaterialName;
            _orderInfo.m_sMaterialType = Order.MaterialType;
            _orderInfo.m_sRemainingBlockName = Order.RemainingBlockName;
            _orderInfo.m_sRemainingBlockNameError = Order.RemainingBlockNameError;
            _orderInfo.m_sStackOrderID = Order.StackOrderID;
            _orderInfo.m_sStackPath = Order.StackPath;
            _orderInfo.m_sTechnican = Order.Technican;
            _orderInfo.m_tsShowBatchNumber = Order.ShowBatchNumber;
            _orderInfo.m_tsShowBlowFactor = Order.ShowBlowFactor;
            _orderInfo.m_tsShowColor = Order.ShowColor;
            _orderInfo.m_tsShowRemainingBlockName = Order.ShowRemainingBlockName;

            #endregion

            #region Update Property Values
                //check if m_sDescription has an name inside
                _stackName = _orderInfo.m_sDescription;

                //check if m_sDescriptionError is empty or ignore
                if (!string.IsNullOrEmpty(_orderInfo.m_sDescriptionError) && (!SiSStringTemplates.IsIgnore(_orderInfo.m_sDescriptionError)))
                    _descriptionError = _orderInfo.m_sDescriptionError;
                else
                    _descriptionError = string.Empty;

                //check if m_sDescriptionEditCard is empty or ignore
                if (!string.IsNullOrEmpty(_orderInfo.m_sDescriptionEditCard) && (!SiSStringTemplates.IsIgnore(_orderInfo.m_sDescriptionEditCard)))
                    _descriptionEditCard = _orderInfo.m_sDescriptionEditCard;
                else
                    _descriptionEditCard = string.Empty;

                //check if we need to reset the list
                if (_orderInfo.m_eMachineTypeList != null && _orderInfo.m_eMachineTypeList.Count > 0)
                {
                    // Only a non-empty list replaces the defaults. With a null or empty list,
                    // MachineTypeData stays null and MachineType stays empty. SetMachineType then
                    // overwrites _machineTypeData with its filtered list.
                    _machineTypeData = _orderInfo.m_eMachineTypeList;
                    SetMachineType(_machineTypeData);
                }

                //enable or disable Machine Type selection
                if (_orderInfo.m_bMachineTypeSelectionActive.HasValue)
                    MachineTypeSelectionActive = _orderInfo.m_bMachineTypeSelectionActive.Value;

              //check if we need to reset the list
              if (_orderInfo.m_ePrintingModeList != null && _orderInfo.m_ePrintingModeList.Count > 0 )
              {
                    // PrintingModeData keeps this list as it is; SetPrintingMode only builds the
                    // label list and the selected index.
                    _printingModeData = _orderInfo.m_ePrintingModeList;
                    SetPrintingMode(_printingModeData);
              }

              //enable or disable Printing Mode selection
              if (_orderInfo.m_bPrintingModeSelectionActive.HasValue)
                    PrintingModeSelectionActive = _orderInfo.m_bPrintingModeSelectionActive.Value;

              //check if we need to reset the list
              if (_orderInfo.m_ePrinterPixelSizeList != null && _orderInfo.m_ePrinterPixelSizeList.Count > 0)
              {
                    // Same as for printing modes: the item list is kept as received, and only the
                    // labels and the index are derived.
                    _PrinterPixelSizeData = _orderInfo.m_ePrinterPixelSizeList;
                    SetPrinterPixelSize(_PrinterPixelSizeData);
                }

                //enable or disable PrinterPixelSize selection
                if (_orderInfo.m_bPrinterPixelSizeSelectionActive.HasValue)
                    PrinterPixelSizeSelectionActive = _orderInfo.m_bPrinterPixelSizeSelectionActive.Value;
            #endregion
            // The handler is attached last. Values set during construction, such as the
            // selection-active flags, raise events that nothing handles yet, so construction
            // triggers no send.
            PropertyChanged += SiCStackInfoPresenter_PropertyChanged;
        }

        #region properties
        public string StackName
        {
            get
            {
                return _stackName;
            }
            set
            {
                // Every assignment raises PropertyChanged, even with an unchanged value. Through
                // the handler, this restarts the send timer.
                _stackName = value;
                OnPropertyChanged(new PropertyChangedEventArgs("StackName"));
            }
        }

        public string DescriptionEditCard
        {
            get
            {
                return _descriptionEditCard;
            }
            set
            {
                // Raising this change also restarts the send timer, although TimerEnd does not
                // read this value.
                _descriptionEditCard = value;
                OnPropertyChanged(new PropertyChangedEventArgs("DescriptionEditCard"));
            }
        }
        public string DescriptionError
        {
            get
            {
                return _descriptionError;
            }
            set
            {
                // The only property whose change the handler ignores, so setting it from
                // UpdateStackInfo never sends data back.
                _descriptionError = value;
                OnPropertyChanged(new PropertyChangedEventArgs("DescriptionError"));
            }
        }

        /// <summary>
        /// List of strings for DeviceType listbox on StackEditCard
        /// <see cref="SiCStackInfoPresenter.SetMachineType"/>
        /// </summary>
        public List<string> MachineType
        {
            get
            {
                return _machineType;
            }
            set
            {
                // Replacing the list starts the debounce timer like any other property that is not
                // an index. SetMachineType fills the existing list in place and raises no event.
                _machineType = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MachineType"));
            }
        }

        /// <summary>
        /// List of SiSDeviceTypeItem
        /// <see cref="SiCStackInfoPresenter.SetMachineType"/>
        /// </summary>
        public List<SiSDeviceTypeItem> MachineTypeData
        {
            get
            {
                return _machineTypeData;
            }
            set
            {
                _machineTypeData = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MachineTypeData"));
            }
        }

        /// <summary>
        /// Index of selected MachineType meber of list.
        /// </summary>
        public int SelectedMachineTypeIndex
        {
            get
            {
                return _SelectedMachineTypeIndex;
            }
            set
            {
                // Only a non-negative index that differs from the current one is applied, so
                // values such as -1 are ignored. The old item's isSelected is cleared before the
                // new item's is set, which leaves one item flagged by this setter. Example: going
                // from 0 to 2 clears item 0, sets item 2, and raises the event that makes the
                // handler recheck the printer flag and send at once.
                if (value > -1 && value != _SelectedMachineTypeIndex)
                {
                    MachineTypeData[_SelectedMachineTypeIndex].isSelected = false;
                    _SelectedMachineTypeIndex = value;
                    MachineTypeData[_SelectedMachineTypeIndex].isSelected = true;
                    OnPropertyChanged(new PropertyChangedEventArgs("SelectedMachineTypeIndex"));
                }
            }
        }

        /// <summary>
        /// Returns true if Printer is selected in MachineType
        /// </summary>
        public bool IsPrinterSelected
        {
            get
            {
                // Has no setter. Its change is raised only from the PropertyChanged handler, so
                // bindings see updates after a machine type index change.
                return _isPrinterSelected;
            }
        }

        /// <summary>
        /// List of strings for PrintingMode listbox on StackEditCard
        /// <see cref="SiCStackInfoPresenter.SetPrintingMode(List{SiSPrintingModeItem})"/>
        /// </summary>
        public List<string> PrintingMode
        {
            get
            {
                return _printingMode;
            }
            set
            {
                _printingMode = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PrintingMode"));
            }
        }

        /// <summary>
        /// List of SiSPrintingModeItem
        /// <see cref="SiCStackInfoPresenter.SetPrintingMode(List{SiSPrintingModeItem})"/>
        /// </summary>
        public List<SiSPrintingModeItem> PrintingModeData
        {
            get
            {
                return _printingModeData;
            }
            set
            {
                _printingModeData = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PrintingModeData"));
            }
        }

        /// <summary>
        /// Index of selected PrintingMode meber of list.
        /// </summary>
        public int SelectedPrintingModeIndex
        {
            get
            {
                return _selectedPrintingModeIndex;
            }
            set
            {
                // Same rule as SelectedMachineTypeIndex. The handler sends the change at once but
                // leaves the printer flag alone.
                if (value > -1 && value != _selectedPrintingModeIndex)
                {
                    PrintingModeData[_selectedPrintingModeIndex].isSelected = false;
                    _selectedPrintingModeIndex = value;
                    PrintingModeData[_selectedPrintingModeIndex].isSelected = true;
                    OnPropertyChanged(new PropertyChangedEventArgs("SelectedPrintingModeIndex"));
                }
            }
        }

        /// <summary>
        /// List of strings for PrinterPixelSize listbox on StackEditCard
        /// <see cref="SiCStackInfoPresenter.SetPrinterPixelSize(List{SiSPrinterPixelSizeItem})"/>
        /// </summary>
        public List<string> PrinterPixelSize
        {
            get
            {
                return _PrinterPixelSize;
            }
            set
            {
                _PrinterPixelSize = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PrinterPixelSize"));
            }
        }

        /// <summary>
        /// List of SiSPrinterPixelSizeItem
        /// <see cref="SiCStackInfoPresenter.SetPrinterPixelSize(List{SiSPrinterPixelSizeItem})"/>
        /// </summary>
        public List<SiSPrinterPixelSizeItem> PrinterPixelSizeData
        {
            get
            {
                return _PrinterPixelSizeData;
            }
            set
            {
                _PrinterPixelSizeData = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PrinterPixelSizeData"));
            }
        }

        /// <summary>
        /// Index of selected PrinterPixelSize meber of list.
        /// </summary>
        public int SelectedPrinterPixelSizeIndex
        {
            get
            {
                return _selectedPrinterPixelSizeIndex;
            }
            set
            {
                // Same guard and flag swap for pixel sizes; a change here is also sent at once
                // rather than debounced.
                if (value > -1 && value != _selectedPrinterPixelSizeIndex)
                {
                    PrinterPixelSizeData[_selectedPrinterPixelSizeIndex].isSelected = false;
                    _selectedPrinterPixelSizeIndex = value;
                    PrinterPixelSizeData[_selectedPrinterPixelSizeIndex].isSelected = true;
                    OnPropertyChanged(new PropertyChangedEventArgs("SelectedPrinterPixelSizeIndex"));
                }
            }
        }

        public SiCStackOrderInfoViewModel Order { get; set; }

        /// <summary>
        /// Enable/disable Machine Type selection
        /// </summary>
        public bool MachineTypeSelectionActive
        {
            get
            {
                return _machineTypeSelectionActive;
            }
            set
            {
                // Changing this flag starts the debounce timer, even though TimerEnd does not read
                // it. In the constructor it is set before the handler is attached, so nothing is
                // sent then.
                _machineTypeSelectionActive = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MachineTypeSelectionActive"));
            }
        }

        /// <summary>
        /// Enable/disable Printing Mode selection
        /// </summary>
        public bool PrintingModeSelectionActive
        {
            get
            {
                return _printingModeSelectionActive;
            }
            set
            {
                _printingModeSelectionActive = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PrintingModeSelectionActive"));
            }
        }

        /// <summary>
        /// Enable/disable Printer Pixel Size selection
        /// </summary>
        public bool PrinterPixelSizeSelectionActive
        {
            get
            {
                return _PrinterPixelSizeSelectionActive;
            }
            set
            {
                _PrinterPixelSizeSelectionActive = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PrinterPixelSizeSelectionActive"));
            }
        }
        #endregion

        #region private functions
        /// <summary>
        ///  Timer to avoid that to many messages to the guiparser are send at once
        /// </summary>
        private void TimerSendData()
        {
            // Debounce: the first call creates a one-shot 350 ms timer, and later calls stop and
            // restart it, so only the last change of a burst leads to a send. Example: edits at 0,
            // 200 and 400 ms give one send at about 750 ms.
            if (_timerSendData == null)
            {
                _timerSendData = new Timer(350);
                // With AutoReset false, Elapsed fires once per Start instead of every 350 ms.
                _timerSendData.AutoReset = false;
                _timerSendData.Elapsed += TimerElapsed;
                _timerSendData.Start();
            }
            else
            {
                _timerSendData.Stop();
                _timerSendData.Start();
            }
            // Set while a send is pending and cleared again at the end of TimerEnd.
            setOkCommandOverride(true);
        }

        /// <summary>
        /// Handler for  Elapsed event
        /// dispatches the sending of data to the guiparser to the main thread
        /// Important!! Changing any UI Element is not allowed in this thread.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so TimerEnd is queued to
            // the UI dispatcher; BeginInvoke returns without waiting. Application.Current must
            // exist when this runs.
            Application.Current.Dispatcher.BeginInvoke(new System.Threading.ThreadStart(TimerEnd), null);
        }

        /// <summary>
        /// get and send the data to the guiparser
        /// here wi can change the UI, because we are in main thread
        /// </summary>
        private void TimerEnd()
        {
            // Builds a message from the current state and sends it. It runs from the dispatcher
            // after the debounce, and directly from the PropertyChanged handler for index changes,
            // on whichever thread raised that change.
            SiSMessageWFASelectionListData orderInfo = new SiSMessageWFASelectionListData();

            // Marks the order as coming from the edit card and as selected, and takes the current
            // stack name, before it is attached to the message.
            _orderInfo.m_isOnStackEditCard = true;
            _orderInfo.isSelected = true;
            _orderInfo.m_sDescription = StackName;
            
            orderInfo.m_StackOrderInfo = _orderInfo;
            orderInfo.selectionClickType = SiESelectionClickType.ConfirmOkClicked;
            orderInfo.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.StackEditCard);

            //only send optional data if swelected has been confirmed
            //MachineType
            if (MachineType.Count > SelectedMachineTypeIndex && SelectedMachineTypeIndex >= 0)
            {
                // Replaces the machine list with just the chosen item. The guard checks the count
                // of MachineType but indexes MachineTypeData, which relies on SetMachineType
                // building the two lists in step. Example: with three labels and index 1, only the
                // second item is sent.
                orderInfo.m_StackOrderInfo.m_eMachineTypeList = new List<SiSDeviceTypeItem>();
                orderInfo.m_StackOrderInfo.m_eMachineTypeList.Add(MachineTypeData[SelectedMachineTypeIndex]);
            }

            //if mMachineType is Printer
            orderInfo.m_StackOrderInfo.m_ePrintingModeList = new List<SiSPrintingModeItem>();
            // Both optional lists are always replaced with new empty ones, so for a machine that
            // is not a printer the message carries no printing mode or pixel size.
            orderInfo.m_StackOrderInfo.m_ePrinterPixelSizeList = new List<SiSPrinterPixelSizeItem>();
            if (IsPrinterSelected)
            {
                //PrintingMode
                if (PrintingMode.Count > SelectedPrintingModeIndex && SelectedPrintingModeIndex >= 0)
                {
                    // An index of -1 fails the range check and leaves the list empty.
                    // SetPrintingMode stores -1 when the selected item was also removed.
                    orderInfo.m_StackOrderInfo.m_ePrintingModeList.Add(PrintingModeData[SelectedPrintingModeIndex]);
                }

                //PrinterPixelSize
                if (PrinterPixelSize.Count > SelectedPrinterPixelSizeIndex && SelectedPrinterPixelSizeIndex >= 0)
                {
                    orderInfo.m_StackOrderInfo.m_ePrinterPixelSizeList.Add(PrinterPixelSizeData[SelectedPrinterPixelSizeIndex]);
                }

            }
            // The user input counts as valid whenever the date differs from the ignore template,
            // compared ordinally. Otherwise the flag keeps the value copied from the view model.
            if (!SiSStringTemplates.GetIgnore().Equals(_orderInfo.m_sDate, StringComparison.Ordinal))
                _orderInfo.m_bUserInputValid = true;

            //after getting all data here we need to notify the guiparser
            SiCSelectionListManager.Instance.Send(orderInfo);
            //already sent so no need to resend while unchanged
            setOkCommandOverride(false);
        }

        /// <summary>
        /// Walks every step menu and sets CanExecuteOverride on each SelectionListConfirmation item
        /// whose OkCommand is a SiCStepMenuCommandBase. isOkCmdOverriden is updated only when such
        /// a command is found, so with none present, each call walks the menus again.
        /// </summary>
        private void setOkCommandOverride(bool newValue)
        {
            if (newValue != isOkCmdOverriden)
            {
                var stepMenuMgr = SiCStepMenuManager.Instance;
                foreach (var submenu in stepMenuMgr.StepMenus)
                {
                    // Submenus with a null Items list are skipped.
                    if (submenu.Items != null)
                    {
                        foreach (var stepMenuItem in submenu.Items)
                        {
                            if (stepMenuItem.MenuItemFunction == SiEMenuItemFunction.SelectionListConfirmation)
                            {
                                if (stepMenuItem.OkCommand is SiCStepMenuCommandBase command)
                                {
                                    command.CanExecuteOverride = newValue;
                                    isOkCmdOverriden = newValue;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the list of machine types and set '_machineType'
        /// </summary>
        /// <param name="machineType"></param>
        private void SetMachineType(List<SiSDeviceTypeItem> machineType)
        {
            // Turns device type items into translated labels in MachineType plus a parallel item
            // list, applying Create, Update and Remove in input order. It takes the selected index
            // and the printer flag from items flagged as selected. Backing fields are written
            // directly, so no PropertyChanged is raised.
            List<SiSDeviceTypeItem> shownItems = new List<SiSDeviceTypeItem>();
            foreach (SiSDeviceTypeItem item in machineType)
            {
                string name=string.Empty;

                switch (item.m_eDeviceType)
                {
                    // MC, MC22 and MC_X share one label, so the Contains check below keeps only
                    // the first of them. Device types without a case get an empty label and are
                    // skipped.
                    case SiEDeviceType.MC:
                    case SiEDeviceType.MC22:
                    case SiEDeviceType.MC_X:
                        name = SiCLanguageManager.TranslateString("IDS_MCXL", string.Empty);
                        break;
                    case SiEDeviceType.PRINTER_KID_P27:
                        name = SiCLanguageManager.TranslateString("IDS_PC_P17", string.Empty);
                        break;
                    case SiEDeviceType.DMU:
                        name = SiCLanguageManager.TranslateString("IDS_DMU", string.Empty);
                        break;
                    case SiEDeviceType.MCXL_HE:
                        name = SiCLanguageManager.TranslateString("IDS_MCXL_HE", string.Empty);
                        break;
                    case SiEDeviceType.MCXL_VA:
                        name = SiCLanguageManager.TranslateString("IDS_MCXL_VA", string.Empty);
                        break;
                    case SiEDeviceType.MCXL_VX:
                        name = SiCLanguageManager.TranslateString("IDS_MCXL_VX", string.Empty);
                        break;
                    case SiEDeviceType.MC_XL2:
                        name = SiCLanguageManager.TranslateString("IDS_MC_XL2", string.Empty);
                        break;
                }
                //add only names not check if one is empty
                if (!string.IsNullOrEmpty(name))
                {
                    switch (item.eMsgAction)
                    {
                        case SiEMessageAction.Create: 
                        case SiEMessageAction.Update:
                            // The label and its item are added together so the two lists stay
                            // aligned. An Update for a label already present changes nothing here.
                            if (!MachineType.Contains(name))
                            {
                                MachineType.Add(name);
                                shownItems.Add(item);
                            }
                            break;

                        case SiEMessageAction.Remove:
                            if (MachineType.Contains(name))
                            {
                                // The item is removed first, because IndexOf needs the label to
                                // still be in MachineType to find the shared position.
                                shownItems.RemoveAt(MachineType.IndexOf(name));
                                MachineType.Remove(name);
                            }
                            break;
                    }

                    //should be only one machine. Ignore it in selectionByUser mode
                    if (item.isSelected.HasValue && item.isSelected.Value)
                    {
                        // The selected item replaces whichever item first claimed that label.
                        // Example: MC (Create) followed by MC22 (Create, selected) gives one label
                        // at index 0, whose item is the MC22 entry. If the selected item was a
                        // Remove, IndexOf gives -1 and the replacement is skipped. When several
                        // items are selected, the last one wins.
                        _SelectedMachineTypeIndex = MachineType.IndexOf(name);
                        if (_SelectedMachineTypeIndex >= 0)
                            shownItems[_SelectedMachineTypeIndex] = item;
                        // The printer flag follows the last selected item, even when its label was
                        // removed.
                        _isPrinterSelected = (item.m_eDeviceType == SiEDeviceType.PRINTER_KID_P27);
                    }

                }
            }
            // Replaces the field directly, bypassing the MachineTypeData setter and its event.
            _machineTypeData = shownItems;
        }

        /// <summary>
        /// Get the list of printing modes and set '_printingMode'
        /// </summary>
        /// <param name="printingModes"></param>
        private void SetPrintingMode(List<SiSPrintingModeItem> printingModes)
        {
            // Same Create, Update and Remove handling as SetMachineType, but on labels only; no
            // filtered item list is built.
            foreach (SiSPrintingModeItem item in printingModes)
            {
                string result = string.Empty;
                switch (item.m_ePrintingMode)
                {
                    case SiEPrintingMode.Standard:
                        result = SiCLanguageManager.TranslateString("IDS_e3DPM_StandardStepwise", string.Empty);
                        break;
                    case SiEPrintingMode.Fast:
                        result = SiCLanguageManager.TranslateString("IDS_e3DPM_FastStepwise", string.Empty);
                        break;
                    case SiEPrintingMode.Continuous:
                        result = SiCLanguageManager.TranslateString("IDS_e3DPM_Continuous", string.Empty);
                        break;
                }

                //add only names not check if one is empty
                if (!string.IsNullOrEmpty(result))
                {
                    switch (item.eMsgAction)
                    {
                        case SiEMessageAction.Create:
                        case SiEMessageAction.Update:
                            if (!PrintingMode.Contains(result))
                                PrintingMode.Add(result);
                            break;

                        case SiEMessageAction.Remove:
                            if (PrintingMode.Contains(result))
                                PrintingMode.Remove(result);
                            break;
                    }

                    //should be only one printing mode. Ignore it in selectionByUser mode
                    if (item.isSelected.HasValue && item.isSelected.Value)
                    {
                        // The last selected item wins. The index is -1 if its label is not in the
                        // list, for example after a Remove of the same mode.
                        _selectedPrintingModeIndex = PrintingMode.IndexOf(result);
                    }
                }
            }
        }

        /// <summary>
        /// Get the list of PrinterPixelSizes and set '_PrinterPixelSize'
        /// </summary>
        /// <param name="PrinterPixelSizes"></param>
        private void SetPrinterPixelSize(List<SiSPrinterPixelSizeItem> PrinterPixelSizes)
        {
            // Same handling as SetPrintingMode, but the labels are fixed micrometre strings rather
            // than translations. Example: Pixel50 becomes 50 μm.
            foreach (SiSPrinterPixelSizeItem item in PrinterPixelSizes)
            {
                string result = string.Empty;
                switch (item.m_ePrinterPixelSize)
                {
                    case SiEPrinterPixelSize.Pixel30:
                        result = "30 μm";
                        break;
                    case SiEPrinterPixelSize.Pixel50:
                        result = "50 μm";
                        break;
                    case SiEPrinterPixelSize.Pixel70:
                        result = "70 μm";
                        break;
                }

                //add only names not check if one is empty
                if (!string.IsNullOrEmpty(result))
                {
                    switch (item.eMsgAction)
                    {
                        case SiEMessageAction.Create:
                        case SiEMessageAction.Update:
                            if (!PrinterPixelSize.Contains(result))
                                PrinterPixelSize.Add(result);
                            break;

                        case SiEMessageAction.Remove:
                            if (PrinterPixelSize.Contains(result))
                                PrinterPixelSize.Remove(result);
                            break;
                    }

                    //should be only one printer pixel size. Ignore it in selectionByUser mode
                    if (item.isSelected.HasValue && item.isSelected.Value)
                    {
                        _selectedPrinterPixelSizeIndex = PrinterPixelSize.IndexOf(result);
                    }
                }
            }
        }
        #endregion
        #region public functions

        /// <summary>
        /// Update '_orderInfo' based on user input
        /// </summary>
        /// <remarks>
        /// for now we need to handle only DescriptionError
        /// idea behind - not to recive the Message about updating the stack, so we can handle user input
        /// without reloading the card from dll (less traffic beetwen application and dll part)
        /// </remarks>
        /// <param name="descriptionError"></param>
        /// <param name="remainingBlockNameError"></param>
        public void UpdateStackInfo(string descriptionError, string remainingBlockNameError)
        {
            // Empty or ignore-template input clears the error. Setting DescriptionError raises
            // PropertyChanged, which the handler ignores, so nothing is sent back.
            if (!string.IsNullOrEmpty(descriptionError) && !SiSStringTemplates.IsIgnore(descriptionError))
                DescriptionError = descriptionError;
            else
                DescriptionError = string.Empty;
        }

        protected virtual void OnUnloaded(RoutedEventArgs e)
        {
            // Stops a pending send and drops the timer, so a later TimerSendData creates a new
            // one. The OK command override is left as it is.
            if (_timerSendData != null)
            {
                _timerSendData.Stop();
                _timerSendData = null;
            }
        }
        #endregion
        #region events
        /// <summary>
        /// Event handler
        /// a changed selection index is sent at once, any other change except 'DescriptionError' starts TimerSendData
        /// <see cref="SiCStackInfoPresenter.TimerSendData"/>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SiCStackInfoPresenter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // For a machine index change, the printer flag is recomputed from the newly selected
            // item, and IsPrinterSelected is raised only when the flag flips. That nested event
            // re-enters this handler and stops at the next check.
            if (e.PropertyName.Equals("SelectedMachineTypeIndex"))
            {
                bool printerSelected = (MachineTypeData[_SelectedMachineTypeIndex].m_eDeviceType == SiEDeviceType.PRINTER_KID_P27);
                if (_isPrinterSelected != printerSelected)
                {
                    _isPrinterSelected = printerSelected;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsPrinterSelected"));
                }
            }

            if (e.PropertyName.Equals("IsPrinterSelected"))
            {
                // IsPrinterSelected is derived state, so it triggers no send.
                return;
            }

            if (e.PropertyName.Equals("SelectedMachineTypeIndex") 
                || e.PropertyName.Equals("SelectedPrintingModeIndex")
                || e.PropertyName.Equals("SelectedPrinterPixelSizeIndex"))
            {
                // Index changes are sent at once on the current thread, without waiting for the
                // timer. A timer already pending from an earlier edit still runs and sends again
                // when it elapses.
                TimerEnd();
            }
            else
            if (String.Compare(e.PropertyName, "DescriptionError", true ) != 0)
            {
                // All other properties, such as StackName, are debounced. DescriptionError is
                // skipped, compared ignoring case.
                TimerSendData();
            }
        }
        #endregion

        #region INotifyPropertyChanged members
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Copying the delegate first avoids a null call if the last handler unsubscribes
            // between the check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }
        #endregion
    }
}
