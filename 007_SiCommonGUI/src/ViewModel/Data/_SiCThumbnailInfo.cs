#pragma warning disable 435
using System.Windows;

namespace SiCommonGUI.ViewModel.Data
{
  using VelleVan.Consts;

  using System.Windows;

  /// <summary>
  /// This class represents the view model of <see cref="VelleVan.Consts.SiSThumbnailInfo.m_sGUID"/>
  /// </summary>
  public abstract class _SiCThumbnailInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSThumbnailInfo>
  {
    #region Fields
    private string _gUID;
    private string _thumbnailNumber;
    private string _thumbnailDate;
    private string _thumbnailTime;
    private VelleVan.Consts.ECAIAreaType _acqArea;
    private VelleVan.Consts.ECAIThumbnailArea _thumbnailArea;
    private VelleVan.Consts.ECAIThumbnailStatus _thumbnailStatus;
    private VelleVan.Consts.ECAIThumbnailType _thumbnailType;
    /// <summary>
    /// Both flags start false and remain false until an update carries an explicit value for them.
    /// </summary>
    private bool _isReference;
    private bool _isDragDropEnabled;
    private bool _newThumbnailAvailable;

    #endregion Fields

    #region Properties
    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSThumbnailInfo.m_sGUID"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSThumbnailInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSThumbnailInfo.m_sGUID"/>: <br />
    /// Global Unique Identifier of the thumbnail.
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string GUID {
      get { return _gUID; }
      set {
        // Strings compare by value, so reassigning an equal GUID raises no change notice.
        if(_gUID != value) {
          _gUID = value;
          OnPropertyChanged("GUID");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSThumbnailInfo.m_sThumbnailNumber"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSThumbnailInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSThumbnailInfo.m_sThumbnailNumber"/>: <br />
    /// ThumbnailNumber
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string ThumbnailNumber {
      get { return _thumbnailNumber; }
      set {
        if(_thumbnailNumber != value) {
          _thumbnailNumber = value;
          OnPropertyChanged("ThumbnailNumber");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSThumbnailInfo.m_sThumbnailDate"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSThumbnailInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSThumbnailInfo.m_sThumbnailDate"/>: <br />
    /// Date of thumbnail creation in format (yyyy-MM-dd)
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string ThumbnailDate {
      get { return _thumbnailDate; }
      set {
        if(_thumbnailDate != value) {
          _thumbnailDate = value;
          OnPropertyChanged("ThumbnailDate");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSThumbnailInfo.m_sThumbnailTime"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSThumbnailInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSThumbnailInfo.m_sThumbnailTime"/>: <br />
    /// Date of thumbnail creation in format (hh:mm)
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string ThumbnailTime {
      get { return _thumbnailTime; }
      set {
        if(_thumbnailTime != value) {
          _thumbnailTime = value;
          OnPropertyChanged("ThumbnailTime");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSThumbnailInfo.m_eAcqArea"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSThumbnailInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSThumbnailInfo.m_eAcqArea"/>: <br />
    /// Area type from which the thumbnail has to be generated.
    /// </para>
    /// </summary>
    public virtual VelleVan.Consts.ECAIAreaType AcqArea {
      get { return _acqArea; }
      set {
        if(_acqArea != value) {
          _acqArea = value;
          OnPropertyChanged("AcqArea");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSThumbnailInfo.m_eThumbnailArea"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSThumbnailInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSThumbnailInfo.m_eThumbnailArea"/>: <br />
    /// Flag to handle thumbnail visibility (available/non-available).
    /// </para>
    /// </summary>
    public virtual VelleVan.Consts.ECAIThumbnailArea ThumbnailArea {
      get { return _thumbnailArea; }
      set {
        if(_thumbnailArea != value) {
          _thumbnailArea = value;
          OnPropertyChanged("ThumbnailArea");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSThumbnailInfo.m_eThumbnailStatus"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSThumbnailInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSThumbnailInfo.m_eThumbnailStatus"/>: <br />
    /// Flag to signal thumbnail capture status.
    /// </para>
    /// </summary>
    public virtual VelleVan.Consts.ECAIThumbnailStatus ThumbnailStatus {
      get { return _thumbnailStatus; }
      set {
        if(_thumbnailStatus != value) {
          _thumbnailStatus = value;
          OnPropertyChanged("ThumbnailStatus");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSThumbnailInfo.m_eThumbnailType"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSThumbnailInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSThumbnailInfo.m_eThumbnailType"/>: <br />
    /// Thumbnail type for capture.
    /// </para>
    /// </summary>
    public virtual VelleVan.Consts.ECAIThumbnailType ThumbnailType {
      get { return _thumbnailType; }
      set {
        if(_thumbnailType != value) {
          _thumbnailType = value;
          OnPropertyChanged("ThumbnailType");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSThumbnailInfo.m_isReference"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSThumbnailInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSThumbnailInfo.m_isReference"/>: <br />
    /// IsReference Flag to identify thumbnails for the purpose of referencing
    /// </para>
    /// <para>Default value: <c>false</c></para>
    /// </summary>
    public virtual bool IsReference {
      get { return _isReference; }
      set {
        if(_isReference != value) {
          _isReference = value;
          OnPropertyChanged("IsReference");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSThumbnailInfo.m_isDragDropEnabled"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSThumbnailInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSThumbnailInfo.m_isDragDropEnabled"/>: <br />
    /// IsDragDropEnabled Flag whether H&amp;E Slides can be dragged to Workflow Block
    /// </para>
    /// <para>Default value: <c>false</c></para>
    /// </summary>
    public virtual bool IsDragDropEnabled {
      get { return _isDragDropEnabled; }
      set {
        if(_isDragDropEnabled != value) {
          _isDragDropEnabled = value;
          OnPropertyChanged("IsDragDropEnabled");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSThumbnailInfo.m_bNewThumbnailAvailable"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSThumbnailInfo)"/>.
    /// </para>
    /// </summary>
    public virtual bool NewThumbnailAvailable {
      get { return _newThumbnailAvailable; }
      set {
        if(_newThumbnailAvailable != value) {
          // Assigning the same value raises nothing, so setting true twice gives only one notice.
          _newThumbnailAvailable = value;
          OnPropertyChanged("NewThumbnailAvailable");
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
    protected override void OnUpdate(VelleVan.Consts.SiSThumbnailInfo updateInfo)
    {
      // Null text, or text that SiSStringTemplates.IsIgnore accepts, keeps the current GUID,
      // number, date or time. An update cannot clear them back to null.
      if(updateInfo.m_sGUID != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sGUID)) {
        GUID = updateInfo.m_sGUID;
      }
      if(updateInfo.m_sThumbnailNumber != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sThumbnailNumber)) {
        ThumbnailNumber = updateInfo.m_sThumbnailNumber;
      }
      if(updateInfo.m_sThumbnailDate != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sThumbnailDate)) {
        ThumbnailDate = updateInfo.m_sThumbnailDate;
      }
      if(updateInfo.m_sThumbnailTime != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sThumbnailTime)) {
        ThumbnailTime = updateInfo.m_sThumbnailTime;
      }
      // The four enums are always overwritten, including with their zero values, so a message that
      // leaves one unset resets it.
      AcqArea = updateInfo.m_eAcqArea;
      ThumbnailArea = updateInfo.m_eThumbnailArea;
      ThumbnailStatus = updateInfo.m_eThumbnailStatus;
      ThumbnailType = updateInfo.m_eThumbnailType;
      // The nullable flags are applied only when the message sets them. A null keeps the current
      // value, while an explicit false clears it.
      if(updateInfo.m_isReference.HasValue) {
        IsReference = updateInfo.m_isReference.Value;
      }
      if(updateInfo.m_isDragDropEnabled.HasValue) {
        IsDragDropEnabled = updateInfo.m_isDragDropEnabled.Value;
      }
      // Unlike the two nullable flags above, this flag is plain bool and is always overwritten, so
      // a message that leaves it false clears it.
      NewThumbnailAvailable = updateInfo.m_bNewThumbnailAvailable;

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
  public class SiCThumbnailInfoViewModel : _SiCThumbnailInfoViewModel
  {
    /// <summary>
    /// Perform a complete initialization
    /// </summary>
    public SiCThumbnailInfoViewModel()
    {
      // Initialize is virtual and is called here, so a subclass override runs before that
      // subclass's constructor body.
      Initialize();
    }
  }
}
