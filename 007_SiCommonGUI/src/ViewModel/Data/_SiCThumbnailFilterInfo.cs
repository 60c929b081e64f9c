#pragma warning disable 435
using System.Windows;

namespace SiCommonGUI.ViewModel.Data
{
  using VelleVan.Consts;

  using System.Windows;

  /// <summary>
  /// This class represents the view model of <see cref="VelleVan.Consts.SiSThumbnailFilterInfo.m_eThumbnailFilter"/>
  /// </summary>
  public abstract class _SiCThumbnailFilterInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSThumbnailFilterInfo>
  {
    #region Fields
    private VelleVan.Consts.ECAIThumbnailFilter _thumbnailFilter;

    #endregion Fields

    #region Properties
    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSThumbnailFilterInfo.m_eThumbnailFilter"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSThumbnailFilterInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSThumbnailFilterInfo.m_eThumbnailFilter"/>: <br />
    /// ThumbnailFilter type.
    /// </para>
    /// </summary>
    public virtual VelleVan.Consts.ECAIThumbnailFilter ThumbnailFilter {
      get { return _thumbnailFilter; }
      set {
        // Enum values compare by underlying number, so reassigning the current filter raises no
        // change notice.
        if(_thumbnailFilter != value) {
          _thumbnailFilter = value;
          OnPropertyChanged("ThumbnailFilter");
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
    /// The filter is always taken as sent, including the enum's zero value. No skip rule applies,
    /// unlike the text fields of other view models.
    /// </summary>
    protected override void OnUpdate(VelleVan.Consts.SiSThumbnailFilterInfo updateInfo)
    {
      ThumbnailFilter = updateInfo.m_eThumbnailFilter;

      // Runs after the filter is set, so base logic sees the new value.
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
  public class SiCThumbnailFilterInfoViewModel : _SiCThumbnailFilterInfoViewModel
  {
    /// <summary>
    /// Perform a complete initialization
    /// </summary>
    public SiCThumbnailFilterInfoViewModel()
    {
      // Initialize is virtual and is called here, so a subclass override runs before that
      // subclass's constructor body.
      Initialize();
    }
  }
}
