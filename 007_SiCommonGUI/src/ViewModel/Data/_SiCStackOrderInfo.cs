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
  public abstract class _SiCStackOrderInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSStackOrderInfo>
  {
    #region Fields
    private string _stackOrderID;
    private string _stackPath;
    private string _description;
    private string _date;
    private VelleVan.Consts.SiEStackStatus _status;
    private string _materialCompany;
    private int _materialCompanyID;
    private string _materialName;
    private int _materialID;
    private string _materialType;
    private int _materialTypeID;
    private string _blockName;
    private int _blockID;
    private string _blockColor;
    private string _technican;
    private string _deviceName;
    private string _gUIDStackThumbnail;
    private float _requiredBlockLength;
    private float _residualBlockLength;
    private bool _showBlockLength;
    private string _blockLengthUnit;
    private VelleVan.Consts.SiEStackDisplayType _displayType;
    private string _remainingBlockName;
    private int _processingModeEnum;
    /// <summary>
    /// The setter stores the given list reference as is, so this field and the update message point
    /// at the same list object.
    /// </summary>
    private System.Collections.Generic.List<VelleVan.Consts.SiSStackJobInfo> _eJobInfoList;
    private int _deviceGroupTypeEnum;
    private int _printingModeEnum;
    private int _pixelSizeEnum;
    private float _blowFactorX;
    private float _blowFactorY;
    private float _blowFactorZ;
    private string _blowFactorBarcode;
    private string _batchNumber;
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

    #region Methods
    /// <summary>
    /// Copies one update message into the properties. Text fields and Status keep their current
    /// value when the message carries nothing usable. Every number, flag, other enum and the job
    /// list is always taken as sent, including zero, false and null.
    /// </summary>
    protected override void OnUpdate(VelleVan.Consts.SiSStackOrderInfo updateInfo)
    {
      // Null text, or text that SiSStringTemplates.IsIgnore accepts, leaves the current value. As
      // a result, an update can never clear a text field back to null.
      if(updateInfo.m_sStackOrderID != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sStackOrderID)) {
        StackOrderID = updateInfo.m_sStackOrderID;
      }
      if(updateInfo.m_sStackPath != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sStackPath)) {
        StackPath = updateInfo.m_sStackPath;
      }
      if(updateInfo.m_sDescription != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sDescription)) {
        Description = updateInfo.m_sDescription;
      }
      if(updateInfo.m_sDate != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sDate)) {
        Date = updateInfo.m_sDate;
      }
      // Do NOT overwrite data with invalid data
      if(updateInfo.m_eStatus != default(VelleVan.Consts.SiEStackStatus)) {
        // Reached only when the status is not the enum's zero value. That value can therefore
        // never be applied through an update once another status is set.
        Status = updateInfo.m_eStatus;
      }
      if(updateInfo.m_sMaterialCompany != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialCompany)) {
        MaterialCompany = updateInfo.m_sMaterialCompany;
      }
      // IDs are applied unconditionally, unlike the names beside them. A message with 0 here
      // overwrites a known ID while the matching name is kept.
      MaterialCompanyID = updateInfo.m_iMaterialCompanyID;
      if(updateInfo.m_sMaterialName != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialName)) {
        MaterialName = updateInfo.m_sMaterialName;
      }
      MaterialID = updateInfo.m_iMaterialID;
      if(updateInfo.m_sMaterialType != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialType)) {
        MaterialType = updateInfo.m_sMaterialType;
      }
      MaterialTypeID = updateInfo.m_iMaterialTypeID;
      if(updateInfo.m_sBlockName != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sBlockName)) {
        BlockName = updateInfo.m_sBlockName;
      }
      BlockID = updateInfo.m_iBlockID;
      if(updateInfo.m_sBlockColor != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sBlockColor)) {
        BlockColor = updateInfo.m_sBlockColor;
      }
      if(updateInfo.m_sTechnican != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sTechnican)) {
        Technican = updateInfo.m_sTechnican;
      }
      if(updateInfo.m_sDeviceName != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sDeviceName)) {
        DeviceName = updateInfo.m_sDeviceName;
      }
      if(updateInfo.m_sGUIDStackThumbnail != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sGUIDStackThumbnail)) {
        GUIDStackThumbnail = updateInfo.m_sGUIDStackThumbnail;
      }
      // Lengths and the show flag are always overwritten, so a message carrying 0 and false resets
      // them.
      RequiredBlockLength = updateInfo.m_fRequiredBlockLength;
      ResidualBlockLength = updateInfo.m_fResidualBlockLength;
      ShowBlockLength = updateInfo.m_bShowBlockLength;
      if(updateInfo.m_sBlockLengthUnit != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sBlockLengthUnit)) {
        BlockLengthUnit = updateInfo.m_sBlockLengthUnit;
      }
      // Unlike Status, DisplayType also takes the enum's zero value, so a message without a
      // display type resets it.
      DisplayType = updateInfo.m_eDisplayType;
      if(updateInfo.m_sRemainingBlockName != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sRemainingBlockName)) {
        RemainingBlockName = updateInfo.m_sRemainingBlockName;
      }
      // Mode values are plain ints taken as sent. No range check happens here, and 0 overwrites
      // the previous mode.
      ProcessingModeEnum = updateInfo.m_iProcessingModeEnum;
      // Assigned even when null, which drops the current list. A notice is raised only if the
      // reference differs from the one already held.
      EJobInfoList = updateInfo.m_eJobInfoList;
      DeviceGroupTypeEnum = updateInfo.m_iDeviceGroupTypeEnum;
      PrintingModeEnum = updateInfo.m_iPrintingModeEnum;
      PixelSizeEnum = updateInfo.m_iPixelSizeEnum;
      // Blow factors are taken as sent, including 0 for any axis.
      BlowFactorX = updateInfo.m_fBlowFactorX;
      BlowFactorY = updateInfo.m_fBlowFactorY;
      BlowFactorZ = updateInfo.m_fBlowFactorZ;
      // The barcode keeps its old text when the message has none, even though the three factors
      // beside it were just overwritten.
      if(updateInfo.m_sBlowFactorBarcode != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sBlowFactorBarcode)) {
        BlowFactorBarcode = updateInfo.m_sBlowFactorBarcode;
      }
      if(updateInfo.m_sBatchNumber != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sBatchNumber)) {
        BatchNumber = updateInfo.m_sBatchNumber;
      }
      // Both flags are always overwritten, so a message that leaves them false clears them.
      IsDefaultJob = updateInfo.m_bIsDefaultJob;
      IsGlobalState = updateInfo.m_bIsGlobalState;

      // Called after every field is applied, so base logic sees the values from this update.
      base.OnUpdate(updateInfo);
    }
    #endregion Methods
  }

  /// <summary>
  /// User instantiable class.
  /// </summary>
  /// <remarks>
  /// Modifications to this file might be overwritten (use partial class for customization).
  /// </remarks>
  public class SiCStackOrderInfoViewModel : _SiCStackOrderInfoViewModel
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
