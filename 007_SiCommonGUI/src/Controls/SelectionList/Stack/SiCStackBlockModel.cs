using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using SiCAMManagedApiBlankDB;
using SiCAMManagedStructures;
using SiCommonGUI.Storage;
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.ViewModel.SelectionList;
using SiManagedCAMServerWrapper;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
  /// <summary>
  /// Model of the stack blocks. Each block list control holds one as the selection list of its
  /// block rows and their editing state. The singleton Instance holds the blanks of the collect tab:
  /// the blanks of the CAM server cache that are not archived, the chosen device type and blank, the
  /// blank and printing job of the current job, and the printer info sent with a printing job.
  /// Changes of device type and blank are reported to SiCStackJobModel, which sends them.
  /// </summary>
  public class SiCStackBlockModel : SiCExtendedSelectionListViewModel<SiCStackBlockInfoViewModel, SiSStackBlockInfo>
  {
    private static readonly Lazy<SiCStackBlockModel> _instance = new Lazy<SiCStackBlockModel>(() => new SiCStackBlockModel(SiCCAMServerCache.Instance));

    private readonly SiCAMBlankDataBaseWrapper _blankDBWrapper = new SiCAMBlankDataBaseWrapper();
    private SiCStackBlockInfoViewModel _selectedItem;
    private SiCStackBlockInfoViewModel _currentEditBlock;
    private bool _isEditing;
    private bool _enableDataGridRows = true;
    private Dictionary<string, string> _optionalParameters;

    private SiEDeviceGroupType _selectedDeviceType = SiEDeviceGroupType.eDeviceUndefined;
    private SiCCAMBlankInfoViewModel _selectedBlank;
    private SiCCAMBlankInfoViewModel _blankToScrollIntoView;
    private bool _canChangeSelectedDeviceType = true;
    private bool _isFilterRefreshNecessary;
    private bool _isPrinterInfoChanged;

    public SiCStackBlockModel()
    {
    }

    private SiCStackBlockModel(SiCCAMServerCache serverCache)
    {
      Blanks = new ObservableCollection<SiCCAMBlankInfoViewModel>();
      BlanksView = (ListCollectionView)CollectionViewSource.GetDefaultView(Blanks);
      BlanksView.SortDescriptions.Add(new SortDescription("GeneratedAt", ListSortDirection.Descending));
      BlanksView.Filter = blank => ((SiCCAMBlankInfoViewModel)blank).IsCompatible || blank == _selectedBlank;
      AvailableDeviceTypes = new ObservableCollection<SiEDeviceGroupType>();

      serverCache.OnBlanksAdded += OnServerCacheBlanksChanged;
      serverCache.OnBlanksRemoved += OnServerCacheBlanksChanged;
      serverCache.OnBlanksUpdated += OnServerCacheBlanksChanged;
      OnServerCacheBlanksChanged(serverCache, EventArgs.Empty);
    }

    public static SiCStackBlockModel Instance
    {
      get { return _instance.Value; }
    }

    #region Block list

    public SiCStackBlockInfoViewModel SelectedItem
    {
      get { return _selectedItem; }
      set { SetField(ref _selectedItem, value); }
    }

    /// <summary>
    /// The block whose editing was started; its values are sent again when the editing is cancelled.
    /// </summary>
    public SiCStackBlockInfoViewModel CurrentEditBlock
    {
      get { return _currentEditBlock; }
      set { SetField(ref _currentEditBlock, value); }
    }

    public bool IsEditing
    {
      get { return _isEditing; }
      set { SetField(ref _isEditing, value); }
    }

    /// <summary>
    /// False while an edited row waits for the host's answer; the rows cannot be used meanwhile.
    /// </summary>
    public bool EnableDataGridRows
    {
      get { return _enableDataGridRows; }
      set { SetField(ref _enableDataGridRows, value); }
    }

    /// <summary>
    /// The optional parameters the host sent with the list last.
    /// </summary>
    public Dictionary<string, string> OptionalParameters
    {
      get { return _optionalParameters; }
      private set { SetField(ref _optionalParameters, value); }
    }

    public void UpdateOptionalParameters(Dictionary<string, string> parameters)
    {
      OptionalParameters = parameters;
    }

    public void ListUpdateStarted()
    {
    }

    /// <summary>
    /// A list update ends any editing: the rows can be used again.
    /// </summary>
    public void ListUpdateCompleted()
    {
      IsEditing = false;
      CurrentEditBlock = null;
      EnableDataGridRows = true;
    }

    protected override SiCStackBlockInfoViewModel CreateItemModel(SiSStackBlockInfo info)
    {
      var model = new SiCStackBlockInfoViewModel();
      model.Update(info, true);
      return model;
    }

    /// <summary>
    /// Blocks are found by their block ID.
    /// </summary>
    protected override SiCStackBlockInfoViewModel GetItemModel(SiSStackBlockInfo info)
    {
      return ItemsCollection.FirstOrDefault(model => model.BlockID == info.m_sBlockID);
    }

    #endregion Block list

    #region Blanks

    public ObservableCollection<SiCCAMBlankInfoViewModel> Blanks { get; private set; }

    /// <summary>
    /// The blanks compatible with the chosen device type, and the chosen blank, newest first.
    /// </summary>
    public ListCollectionView BlanksView { get; private set; }

    /// <summary>
    /// While set, a change of the chosen blank is not sent.
    /// </summary>
    public bool SuppressMessages { get; set; }

    public bool IsNewJob { get; set; }

    public SiCCAMBlankInfoViewModel BlankForCurrentJob { get; private set; }

    public SiCCAMBlankInfoViewModel BlowFactorQueryBlank { get; private set; }

    /// <summary>
    /// The blank the list should scroll to; null when there is none.
    /// </summary>
    public SiCCAMBlankInfoViewModel BlankToScrollIntoView
    {
      get { return _blankToScrollIntoView; }
      private set { SetField(ref _blankToScrollIntoView, value); }
    }

    /// <summary>
    /// The chosen blank. Its change is reported to SiCStackJobModel, which sends the deselection
    /// of the old and the selection of the new blank unless SuppressMessages is set.
    /// </summary>
    public SiCCAMBlankInfoViewModel SelectedBlank
    {
      get { return _selectedBlank; }
      set
      {
        if (value == _selectedBlank)
        {
          return;
        }
        var oldBlank = _selectedBlank;
        if (oldBlank != null)
        {
          oldBlank.IsSelected = false;
        }
        if (value != null)
        {
          value.IsSelected = true;
        }
        _selectedBlank = value;
        OnPropertyChanged();
        SiCStackJobModel.Instance.OnSelectedBlankChanged(value?.BlankGUID, oldBlank?.BlankGUID, SuppressMessages);
      }
    }

    public bool IsBlankCompatibleWithSelectedDeviceType(SiCCAMBlankInfoViewModel blank)
    {
      return _selectedDeviceType == SiEDeviceGroupType.eDeviceUndefined ||
             (IsMachiningDeviceType(_selectedDeviceType) && _blankDBWrapper.IsBlankAvailable(_selectedDeviceType, blank.BlankID));
    }

    public void UpdateBlankCompatibility()
    {
      foreach (var blank in Blanks)
      {
        blank.IsCompatible = IsBlankCompatibleWithSelectedDeviceType(blank);
      }
      _isFilterRefreshNecessary = true;
    }

    /// <summary>
    /// Compatible blanks of the material class colour are recommended when the colour is; the first
    /// and last recommended blank of the list are marked.
    /// </summary>
    public void UpdateBlankRecommendation(uint materialClassColor, bool isMaterialClassColorRecommended)
    {
      foreach (var blank in Blanks)
      {
        blank.IsRecommended = isMaterialClassColorRecommended && blank.IsCompatible && blank.MaterialClassGroupMPColorRGB == materialClassColor;
        blank.IsFirstRecommended = false;
        blank.IsLastRecommended = false;
      }
      var recommended = BlanksView.Cast<SiCCAMBlankInfoViewModel>().Where(blank => blank.IsRecommended).ToList();
      if (recommended.Count > 0)
      {
        recommended.First().IsFirstRecommended = true;
        recommended.Last().IsLastRecommended = true;
      }
    }

    /// <summary>
    /// A blank fits when the blank database offers it for every selected restoration on the chosen
    /// device type; without selected restorations every blank fits.
    /// </summary>
    public void UpdateFitting()
    {
      var restorations = SiCStackJobModel.Instance.GetSelectedItemsForBlankDBQuery();
      foreach (var blank in Blanks)
      {
        var fits = restorations.All(restoration =>
          _blankDBWrapper.GetBlankCollection(_selectedDeviceType, restoration, restoration.m_uiMaterialID).Any(dbBlank => dbBlank.BlankID == blank.BlankID));
        blank.Fitting = fits ? EBlockAttributeFlags.Fitting : EBlockAttributeFlags.undefined;
      }
    }

    public void UpdateIsUsedInAnotherJobViaServerItems(List<SiSStorageServerItemInfo> serverItems)
    {
      foreach (var blank in Blanks)
      {
        blank.IsUsedInAnotherJob = serverItems != null && serverItems.Any(item => item.m_sGUID == blank.BlankGUID);
      }
    }

    /// <summary>
    /// Filters the blanks again when their compatibility changed since the last call.
    /// </summary>
    public void RefreshCollectionViewIfNecessaryFilter()
    {
      if (_isFilterRefreshNecessary)
      {
        _isFilterRefreshNecessary = false;
        BlanksView.Refresh();
      }
    }

    /// <summary>
    /// The item's blank becomes the blank of the current job and is chosen; null clears the blank of
    /// the job. With selectDeviceTypeOfBlank the blank's device type is chosen too.
    /// </summary>
    public void SetBlankForCurrentJobViaServerItem(SiSStorageServerItemInfo serverItem, bool selectDeviceTypeOfBlank)
    {
      BlankForCurrentJob = GetBlank(serverItem);
      if (BlankForCurrentJob == null)
      {
        return;
      }
      if (selectDeviceTypeOfBlank)
      {
        RequestSelectionOfDeviceType(BlankForCurrentJob.DeviceType, suppressOtherSelectionMessages: true);
      }
      SelectedBlank = BlankForCurrentJob;
    }

    public void SetBlankForBlowFactorQueryViaServerItem(SiSStorageServerItemInfo serverItem)
    {
      BlowFactorQueryBlank = GetBlank(serverItem);
    }

    public void ScrollBlankIntoViewViaServerItem(SiSStorageServerItemInfo serverItem)
    {
      BlankToScrollIntoView = GetBlank(serverItem);
    }

    public SiSStorageServerItemInfo GetStorageServerItem(string blankGUID, SiEItemAction itemAction)
    {
      return new SiSStorageServerItemInfo { m_sGUID = blankGUID, m_eItemAction = itemAction, m_eItemKind = SiEItemKind.eBlank };
    }

    /// <summary>
    /// The legend of the blank: its order data and thumbnail.
    /// </summary>
    public SiSStackLegendInfo GetStackLegendInfo(SiCCAMBlankInfoViewModel blank)
    {
      return new SiSStackLegendInfo
      {
        m_sLegendID = blank.BlankGUID,
        m_sLOTNumber = blank.LOTNumber,
        m_sGUIDStackThumbnail = blank.PreviewGUID,
        m_JobGroups = new List<SiSStackJobGroupInfo>(),
        m_StackOrderInfo = new SiSStackOrderInfo
        {
          m_sDescription = blank.DisplayName,
          m_sBlockName = blank.BlankName,
          m_sDate = blank.GeneratedAt.ToString(),
          m_sBatchNumber = blank.LOTNumber,
          m_fBlowFactorX = blank.BlowFactorX,
          m_fBlowFactorZ = blank.BlowFactorZ,
          m_sMaterialCompany = blank.ManufacturerName,
          m_sMaterialName = blank.MaterialName,
          m_sBlockColor = blank.BlankColorName,
          m_iProcessingModeEnum = (int)blank.ProcessingMode
        }
      };
    }

    private SiCCAMBlankInfoViewModel GetBlank(SiSStorageServerItemInfo serverItem)
    {
      return serverItem == null ? null : Blanks.FirstOrDefault(blank => blank.BlankGUID == serverItem.m_sGUID);
    }

    /// <summary>
    /// Keeps one view model for each blank of the cache that is not archived, so the marks set on a
    /// blank stay when the cache reports a change of it.
    /// </summary>
    private void OnServerCacheBlanksChanged(object sender, EventArgs e)
    {
      var cachedBlanks = SiCCAMServerCache.Instance.Blanks.Where(blank => blank.m_eProductionState != SiEProductionState.eArchived).ToList();
      foreach (var blank in Blanks.Where(blank => cachedBlanks.All(cached => cached.m_sBlankGUID != blank.BlankGUID)).ToList())
      {
        Blanks.Remove(blank);
      }
      foreach (var cached in cachedBlanks)
      {
        var blank = Blanks.FirstOrDefault(model => model.BlankGUID == cached.m_sBlankGUID);
        if (blank == null)
        {
          blank = new SiCCAMBlankInfoViewModel(cached);
          blank.IsCompatible = IsBlankCompatibleWithSelectedDeviceType(blank);
          Blanks.Add(blank);
        }
        else
        {
          blank.UpdateBlankInfo(cached, true);
        }
      }
    }

    #endregion Blanks

    #region Device types

    public ObservableCollection<SiEDeviceGroupType> AvailableDeviceTypes { get; private set; }

    public bool IsOnlyOneDeviceTypeAvailable
    {
      get { return AvailableDeviceTypes.Count == 1; }
    }

    /// <summary>
    /// False while the device type of the job is fixed, e.g. after a reset of the selection or an
    /// import; then the device type cannot be changed from the GUI.
    /// </summary>
    public bool CanChangeSelectedDeviceType
    {
      get { return _canChangeSelectedDeviceType; }
      set { SetField(ref _canChangeSelectedDeviceType, value); }
    }

    /// <summary>
    /// The chosen device type; set from the GUI only while it can be changed.
    /// </summary>
    public SiEDeviceGroupType SelectedDeviceType
    {
      get { return _selectedDeviceType; }
      set
      {
        if (CanChangeSelectedDeviceType)
        {
          RequestSelectionOfDeviceType(value);
        }
      }
    }

    public bool IsMachiningDeviceType(SiEDeviceGroupType deviceType)
    {
      return deviceType != SiEDeviceGroupType.eDeviceUndefined && !IsPrintingDeviceType(deviceType);
    }

    public bool IsPrintingDeviceType(SiEDeviceGroupType deviceType)
    {
      return deviceType == SiEDeviceGroupType.ePrintingDevice || deviceType == SiEDeviceGroupType.ePrinter;
    }

    /// <summary>
    /// The device type itself when it is available, else the first available device type of the
    /// same kind (machining or printing), else the first available one; undefined when none is.
    /// </summary>
    public SiEDeviceGroupType GetNextAvailableDeviceType(SiEDeviceGroupType deviceType)
    {
      if (AvailableDeviceTypes.Contains(deviceType))
      {
        return deviceType;
      }
      var sameKind = AvailableDeviceTypes.Where(available => IsPrintingDeviceType(available) == IsPrintingDeviceType(deviceType));
      return sameKind.Concat(AvailableDeviceTypes).DefaultIfEmpty(SiEDeviceGroupType.eDeviceUndefined).First();
    }

    /// <summary>
    /// Chooses the device type (undefined chooses none) and reports the change to
    /// SiCStackJobModel. With suppressOtherSelectionMessages, blank changes that follow from it are
    /// not sent; with onlyIfAvailable, a type that is not available is not chosen. Returns whether
    /// the chosen device type changed.
    /// </summary>
    public bool RequestSelectionOfDeviceType(SiEDeviceGroupType deviceType = SiEDeviceGroupType.eDeviceUndefined, bool suppressOtherSelectionMessages = false, bool onlyIfAvailable = false)
    {
      if (deviceType == _selectedDeviceType ||
          (onlyIfAvailable && deviceType != SiEDeviceGroupType.eDeviceUndefined && !AvailableDeviceTypes.Contains(deviceType)))
      {
        return false;
      }

      var oldDeviceType = _selectedDeviceType;
      _selectedDeviceType = deviceType;
      OnPropertyChanged(nameof(SelectedDeviceType));

      var suppressMessagesBeforeChange = SuppressMessages;
      SuppressMessages = SuppressMessages || suppressOtherSelectionMessages;
      SiCStackJobModel.Instance.OnSelectedDeviceChanged(oldDeviceType);
      SuppressMessages = suppressMessagesBeforeChange;
      return true;
    }

    /// <summary>
    /// Takes the device types of the items as the available ones (null: none). With
    /// updateSelection, a chosen type that is no longer available is replaced by the next available
    /// one, and the only available type is chosen when none is. Returns whether the available types
    /// changed.
    /// </summary>
    public bool SetAvailableDevicesViaServerItems(List<SiSStorageServerItemInfo> serverItems, bool updateSelection = false)
    {
      var deviceTypes = (serverItems ?? new List<SiSStorageServerItemInfo>()).Select(item => (SiEDeviceGroupType)item.m_iDeviceGroupTypeEnum).Distinct().ToList();
      if (deviceTypes.SequenceEqual(AvailableDeviceTypes))
      {
        return false;
      }

      AvailableDeviceTypes.Clear();
      foreach (var deviceType in deviceTypes)
      {
        AvailableDeviceTypes.Add(deviceType);
      }

      if (updateSelection)
      {
        if (_selectedDeviceType != SiEDeviceGroupType.eDeviceUndefined && !AvailableDeviceTypes.Contains(_selectedDeviceType))
        {
          RequestSelectionOfDeviceType(GetNextAvailableDeviceType(_selectedDeviceType));
        }
        else if (_selectedDeviceType == SiEDeviceGroupType.eDeviceUndefined && IsOnlyOneDeviceTypeAvailable)
        {
          RequestSelectionOfDeviceType(AvailableDeviceTypes[0]);
        }
      }
      return true;
    }

    /// <summary>
    /// Tells the device type bar that the choice or the available types changed.
    /// </summary>
    public void UpdatePhaseBarStyle()
    {
      OnPropertyChanged(nameof(AvailableDeviceTypes));
      OnPropertyChanged(nameof(SelectedDeviceType));
      OnPropertyChanged(nameof(CanChangeSelectedDeviceType));
    }

    #endregion Device types

    #region Printer

    public SManagedCamPrintingJobInfo PrintingJobInfoForCurrentJob { get; private set; }

    /// <summary>
    /// The print job sent to the print software: its GUID and the blank it is printed from.
    /// </summary>
    public SiSPrintJobInfo PrinterInfo { get; private set; }

    /// <summary>
    /// Null without printer info; true when it names a print job and a blank.
    /// </summary>
    public bool? IsPrinterInfoValid
    {
      get { return PrinterInfo == null ? null : !string.IsNullOrEmpty(PrinterInfo.m_sPrintJobGUID) && PrinterInfo.m_uiBlankID != 0; }
    }

    /// <summary>
    /// Null without printer info; true when it changed since it was sent last.
    /// </summary>
    public bool? IsSendingPrinterInfoNecessary
    {
      get { return PrinterInfo == null ? null : _isPrinterInfoChanged; }
    }

    /// <summary>
    /// The item's printing job becomes the one of the current job, and the printer info names it;
    /// null clears both. With selectPrintingDevice the printing device type is chosen too.
    /// </summary>
    public void SetPrintingJobInfoForCurrentJobViaServerItem(SiSStorageServerItemInfo serverItem, bool selectPrintingDevice)
    {
      PrintingJobInfoForCurrentJob = serverItem == null ? null : SiCCAMServerCache.Instance.PrintingJobs.FirstOrDefault(job => job.m_sPrintingJobGUID == serverItem.m_sGUID);
      if (PrintingJobInfoForCurrentJob == null)
      {
        return;
      }
      PrinterInfo = new SiSPrintJobInfo { m_sPrintJobGUID = PrintingJobInfoForCurrentJob.m_sPrintingJobGUID, m_uiBlankID = PrinterInfo?.m_uiBlankID ?? 0 };
      _isPrinterInfoChanged = false;
      if (selectPrintingDevice)
      {
        RequestSelectionOfDeviceType(SiEDeviceGroupType.ePrintingDevice, suppressOtherSelectionMessages: true);
      }
    }

    public void ResetPrinterSettings()
    {
      PrinterInfo = null;
      _isPrinterInfoChanged = false;
    }

    /// <summary>
    /// A printing device needs printer info; it is created when there is none.
    /// </summary>
    public void UpdatePrinterSettings()
    {
      if (IsPrintingDeviceType(_selectedDeviceType) && PrinterInfo == null)
      {
        PrinterInfo = new SiSPrintJobInfo { m_sPrintJobGUID = string.Empty };
        _isPrinterInfoChanged = true;
      }
    }

    /// <summary>
    /// With a recommended material, the printer info takes the first printing blank of that material.
    /// </summary>
    public void UpdatePrinterMaterialRecommendation(uint printerMaterialID, bool isPrinterMaterialRecommended)
    {
      if (PrinterInfo == null || !isPrinterMaterialRecommended)
      {
        return;
      }
      var blank = Blanks.FirstOrDefault(candidate => IsPrintingDeviceType(candidate.DeviceType) && candidate.MaterialID == printerMaterialID);
      if (blank != null && blank.BlankID != PrinterInfo.m_uiBlankID)
      {
        PrinterInfo.m_uiBlankID = blank.BlankID;
        _isPrinterInfoChanged = true;
      }
    }

    /// <summary>
    /// Gives the printer info a print job GUID when it has none yet.
    /// </summary>
    public void PreparePrinterInfoForSending()
    {
      if (PrinterInfo != null && string.IsNullOrEmpty(PrinterInfo.m_sPrintJobGUID))
      {
        PrinterInfo.m_sPrintJobGUID = SiManagedCyUniqueIDWrapper.GetUniqueID();
      }
    }

    public void PrinterInfoHasBeenSent()
    {
      _isPrinterInfoChanged = false;
    }

    public void SendPrinterInfo()
    {
      var msg = new SiSMessageWFASelectionListData();
      msg.selectionClickType = SiESelectionClickType.eMSGWithoutDoubleClick;
      msg.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.eServerItemInfoPrintSoftware, SiESelectionTargetKind.ePrintSoftware);
      msg.m_PrintJobInfo = PrinterInfo;
      SiCSelectionListManager.Instance.Send(msg);
    }

    #endregion Printer
  }
}
