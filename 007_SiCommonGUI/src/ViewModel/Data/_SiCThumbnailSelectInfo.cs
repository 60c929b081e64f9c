#pragma warning disable 435
using System.Windows;

namespace SiCommonGUI.ViewModel.Data
{
  using VelleVan.Consts;

  using System.Windows;

  /// <summary>
  /// This class represents the view model of <see cref="VelleVan.Consts.SiSThumbnailSelectInfo.m_eThumbnailSelect"/>
  /// </summary>
  public abstract class _SiCThumbnailSelectInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSThumbnailSelectInfo>
  {
    #region Fields
    private VelleVan.Consts.ECAIThumbnailSelect _thumbnailSelect;

    #endregion Fields

    #region Properties
    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSThumbnailSelectInfo.m_eThumbnailSelect"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSThumbnailSelectInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSThumbnailSelectInfo.m_eThumbnailSelect"/>: <br />
    /// ThumbnailSelect type.
    /// </para>
    /// </summary>
    public virtual VelleVan.Consts.ECAIThumbnailSelect ThumbnailSelect {
      get { return _thumbnailSelect; }
      set {
        if(_thumbnailSelect != value) {
          _thumbnailSelect = value;
          // Raised only when the value differs, so reassigning the same select value sends no
          // notice.
          OnPropertyChanged("ThumbnailSelect");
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
    protected override void OnUpdate(VelleVan.Consts.SiSThumbnailSelectInfo updateInfo)
    {
      // Always taken as sent, including the enum's zero value; no skip rule applies.
      ThumbnailSelect = updateInfo.m_eThumbnailSelect;

      // Runs after the value is set, so base logic sees the new value.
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
  public class SiCThumbnailSelectInfoViewModel : _SiCThumbnailSelectInfoViewModel
  {
    /// <summary>
    /// Perform a complete initialization
    /// </summary>
    public SiCThumbnailSelectInfoViewModel()
    {
      // Initialize is virtual and is called here, so a subclass override runs before that
      // subclass's constructor body.
      Initialize();
    }
  }
}
