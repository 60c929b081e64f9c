#pragma warning disable 435
using System.Windows;

namespace SiCommonGUI.ViewModel.Data
{
  using VelleVan.Consts;

  using System.Collections.Generic;
  using System.Windows;

  /// <summary>
  /// This class represents the view model of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sStackOrderID"/>
  /// </summary>
  public abstract partial class _SiCStackOrderInfoViewModel
  {
    #region Fields
    private int _processingModeEnum;
    /// <summary>
    /// The setter stores the given list reference as is, so this field and the update message point
    /// at the same list object.
    /// </summary>
    private System.Collections.Generic.List<VelleVan.Consts.SiSStackJobInfo> _eJobInfoList;
    private int _deviceGroupTypeEnum;
    private int _printingModeEnum;
    private int _pixelSizeEnum;
    private bool _isDefaultJob;
    private bool _isGlobalState;

    #endregion Fields

    #region Properties
    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sStackOrderID"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sStackOrderID"/>: <br />
    /// StackOrderID number
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string StackOrderID {
      get { return _stackOrderID; }
      set {
        // Strings compare by value here, so assigning an equal string raises no change notice.
        if(_stackOrderID != value) {
          _stackOrderID = value;
          // The text passed must stay the same as the property name, because it names the property
          // that changed. A rename must update both.
          OnPropertyChanged("StackOrderID");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sStackPath"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sStackPath"/>: <br />
    /// The path of stack object (SOL)
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string StackPath {
      get { return _stackPath; }
      set {
        if(_stackPath != value) {
          _stackPath = value;
          OnPropertyChanged("StackPath");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sDescription"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sDescription"/>: <br />
    /// Date of creation / last modification.
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string Description {
      get { return _description; }
      set {
        if(_description != value) {
          _description = value;
          OnPropertyChanged("Description");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sDate"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sDate"/>: <br />
    /// Date of creation / last modification.
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string Date {
      get { return _date; }
      set {
        if(_date != value) {
          _date = value;
          OnPropertyChanged("Date");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_eStatus"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_eStatus"/>: <br />
    /// Status for visualization and algorithm handling.
    /// </para>
    /// </summary>
    public virtual VelleVan.Consts.SiEStackStatus Status {
      get { return _status; }
      set {
        // Enum values compare by their underlying number, so reassigning the current status raises
        // no notice.
        if(_status != value) {
          _status = value;
          OnPropertyChanged("Status");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sMaterialCompany"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string MaterialCompany {
      get { return _materialCompany; }
      set {
        if(_materialCompany != value) {
          _materialCompany = value;
          OnPropertyChanged("MaterialCompany");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_iMaterialCompanyID"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// </summary>
    public virtual int MaterialCompanyID {
      get { return _materialCompanyID; }
      set {
        if(_materialCompanyID != value) {
          _materialCompanyID = value;
          OnPropertyChanged("MaterialCompanyID");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sMaterialName"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sMaterialName"/>: <br />
    /// MaterialName
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string MaterialName {
      get { return _materialName; }
      set {
        if(_materialName != value) {
          _materialName = value;
          OnPropertyChanged("MaterialName");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_iMaterialID"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// </summary>
    public virtual int MaterialID {
      get { return _materialID; }
      set {
        if(_materialID != value) {
          _materialID = value;
          OnPropertyChanged("MaterialID");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sMaterialType"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sMaterialType"/>: <br />
    /// MaterialType
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string MaterialType {
      get { return _materialType; }
      set {
        if(_materialType != value) {
          _materialType = value;
          OnPropertyChanged("MaterialType");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_iMaterialTypeID"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// </summary>
    public virtual int MaterialTypeID {
      get { return _materialTypeID; }
      set {
        if(_materialTypeID != value) {
          _materialTypeID = value;
          OnPropertyChanged("MaterialTypeID");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sBlockName"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sBlockName"/>: <br />
    /// BlockName
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string BlockName {
      get { return _blockName; }
      set {
        if(_blockName != value) {
          _blockName = value;
          OnPropertyChanged("BlockName");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_iBlockID"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// </summary>
    public virtual int BlockID {
      get { return _blockID; }
      set {
        if(_blockID != value) {
          _blockID = value;
          OnPropertyChanged("BlockID");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sBlockColor"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sBlockColor"/>: <br />
    /// BlockColor
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string BlockColor {
      get { return _blockColor; }
      set {
        if(_blockColor != value) {
          _blockColor = value;
          OnPropertyChanged("BlockColor");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sTechnican"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sTechnican"/>: <br />
    /// Name of the operator
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string Technican {
      get { return _technican; }
      set {
        if(_technican != value) {
          _technican = value;
          OnPropertyChanged("Technican");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sDeviceName"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sDeviceName"/>: <br />
    /// DeviceName
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string DeviceName {
      get { return _deviceName; }
      set {
        if(_deviceName != value) {
          _deviceName = value;
          OnPropertyChanged("DeviceName");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sGUIDStackThumbnail"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sGUIDStackThumbnail"/>: <br />
    /// GUID of the Thumbnail.
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string GUIDStackThumbnail {
      get { return _gUIDStackThumbnail; }
      set {
        if(_gUIDStackThumbnail != value) {
          _gUIDStackThumbnail = value;
          OnPropertyChanged("GUIDStackThumbnail");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_fRequiredBlockLength"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_fRequiredBlockLength"/>: <br />
    /// RequiredBlockLength) The length in "Z DIRECTION" that is required to mill the stack.
    /// </para>
    /// </summary>
    public virtual float RequiredBlockLength {
      get { return _requiredBlockLength; }
      set {
        // Float comparison is exact: any difference in the stored bits raises a notice. NaN never
        // equals itself, so assigning NaN raises one on every call.
        if(_requiredBlockLength != value) {
          _requiredBlockLength = value;
          OnPropertyChanged("RequiredBlockLength");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_fResidualBlockLength"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_fResidualBlockLength"/>: <br />
    /// ResidualBlockLength) The length in "Z DIRECTION" that is required to mill the stack.
    /// </para>
    /// </summary>
    public virtual float ResidualBlockLength {
      get { return _residualBlockLength; }
      set {
        if(_residualBlockLength != value) {
          _residualBlockLength = value;
          OnPropertyChanged("ResidualBlockLength");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_bShowBlockLength"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_bShowBlockLength"/>: <br />
    /// <c>true</c> show the Block length fields, false don't.
    /// </para>
    /// <para>Default value: <c>true</c></para>
    /// </summary>
    public virtual bool ShowBlockLength {
      get { return _showBlockLength; }
      set {
        if(_showBlockLength != value) {
          _showBlockLength = value;
          OnPropertyChanged("ShowBlockLength");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sBlockLengthUnit"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string BlockLengthUnit {
      get { return _blockLengthUnit; }
      set {
        if(_blockLengthUnit != value) {
          _blockLengthUnit = value;
          OnPropertyChanged("BlockLengthUnit");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_eDisplayType"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_eDisplayType"/>: <br />
    /// Display type of the StackOrder
    /// </para>
    /// </summary>
    public virtual VelleVan.Consts.SiEStackDisplayType DisplayType {
      get { return _displayType; }
      set {
        if(_displayType != value) {
          _displayType = value;
          OnPropertyChanged("DisplayType");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sRemainingBlockName"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sRemainingBlockName"/>: <br />
    /// Name of the block of the current selected car.
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string RemainingBlockName {
      get { return _remainingBlockName; }
      set {
        if(_remainingBlockName != value) {
          _remainingBlockName = value;
          OnPropertyChanged("RemainingBlockName");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_iProcessingModeEnum"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// </summary>
    public virtual int ProcessingModeEnum {
      get { return _processingModeEnum; }
      set {
        if(_processingModeEnum != value) {
          _processingModeEnum = value;
          OnPropertyChanged("ProcessingModeEnum");
        }
      }
    }

    /// <summary>
    /// Gets/sets the nested service wrapper type <see cref="VelleVan.Consts.SiSStackJobInfo" />.<para>Default value: <c>null</c></para>
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_eJobInfoList"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// </summary>
    public virtual System.Collections.Generic.List<VelleVan.Consts.SiSStackJobInfo> EJobInfoList {
      get { return _eJobInfoList; }
      set {
        // Only a different list instance counts as a change. Adding to or removing from the same
        // list raises nothing here, while a new list holding the same items does raise a notice.
        if(!ReferenceEquals(_eJobInfoList, value)) {
          _eJobInfoList = value;
          OnPropertyChanged("EJobInfoList");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_iDeviceGroupTypeEnum"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// </summary>
    public virtual int DeviceGroupTypeEnum {
      get { return _deviceGroupTypeEnum; }
      set {
        if(_deviceGroupTypeEnum != value) {
          _deviceGroupTypeEnum = value;
          OnPropertyChanged("DeviceGroupTypeEnum");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_iPrintingModeEnum"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// </summary>
    public virtual int PrintingModeEnum {
      get { return _printingModeEnum; }
      set {
        if(_printingModeEnum != value) {
          _printingModeEnum = value;
          OnPropertyChanged("PrintingModeEnum");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_iPixelSizeEnum"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// </summary>
    public virtual int PixelSizeEnum {
      get { return _pixelSizeEnum; }
      set {
        if(_pixelSizeEnum != value) {
          _pixelSizeEnum = value;
          OnPropertyChanged("PixelSizeEnum");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_fBlowFactorX"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_fBlowFactorX"/>: <br />
    /// Blow Factor for x axis to be passed down to SOL
    /// </para>
    /// </summary>
    public virtual float BlowFactorX {
      get { return _blowFactorX; }
      set {
        if(_blowFactorX != value) {
          _blowFactorX = value;
          OnPropertyChanged("BlowFactorX");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_fBlowFactorY"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_fBlowFactorY"/>: <br />
    /// Blow Factor for Y axis to be passed down to SOL
    /// </para>
    /// </summary>
    public virtual float BlowFactorY {
      get { return _blowFactorY; }
      set {
        if(_blowFactorY != value) {
          _blowFactorY = value;
          OnPropertyChanged("BlowFactorY");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_fBlowFactorZ"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_fBlowFactorZ"/>: <br />
    /// Blow Factor for Z axis to be passed down to SOL
    /// </para>
    /// </summary>
    public virtual float BlowFactorZ {
      get { return _blowFactorZ; }
      set {
        if(_blowFactorZ != value) {
          _blowFactorZ = value;
          OnPropertyChanged("BlowFactorZ");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sBlowFactorBarcode"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sBlowFactorBarcode"/>: <br />
    /// Blow Factors Barcode to be passed down to SOL
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string BlowFactorBarcode {
      get { return _blowFactorBarcode; }
      set {
        if(_blowFactorBarcode != value) {
          _blowFactorBarcode = value;
          OnPropertyChanged("BlowFactorBarcode");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_sBatchNumber"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string BatchNumber {
      get { return _batchNumber; }
      set {
        if(_batchNumber != value) {
          _batchNumber = value;
          OnPropertyChanged("BatchNumber");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_bIsDefaultJob"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_bIsDefaultJob"/>: <br />
    /// <c>true</c> if default job, <c>false</c> if not.
    /// </para>
    /// </summary>
    public virtual bool IsDefaultJob {
      get { return _isDefaultJob; }
      set {
        if(_isDefaultJob != value) {
          _isDefaultJob = value;
          OnPropertyChanged("IsDefaultJob");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSStackOrderInfo.m_bIsGlobalState"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSStackOrderInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSStackOrderInfo.m_bIsGlobalState"/>: <br />
    /// <c>true</c> if global state (imported stackOrder), <c>false</c> if default (local) state.
    /// </para>
    /// </summary>
    public virtual bool IsGlobalState {
      get { return _isGlobalState; }
      set {
        if(_isGlobalState != value) {
          _isGlobalState = value;
          OnPropertyChanged("IsGlobalState");
        }
      }
    }

    #endregion Properties

    #region Constructors

    /// <summary>
    /// Perform a complete initialization
    /// </summary>
    protected virtual void Initialize()
    {
    }
    #endregion Constructors
  }

  /// <summary>
  /// User instantiable class.
  /// </summary>
  /// <remarks>
  /// Modifications to this file might be overwritten (use partial class for customization).
  /// </remarks>
  public partial class SiCStackOrderInfoViewModel : _SiCStackOrderInfoViewModel
  {
    /// <summary>
    /// Perform a complete initialization
    /// </summary>
    public SiCStackOrderInfoViewModel()
    {
      // Initialize is virtual and is called from the constructor. An override in a further
      // subclass therefore runs before that subclass's own constructor body.
      Initialize();
    }
  }
}
