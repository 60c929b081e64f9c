#pragma warning disable 435
using System.Windows;

namespace SiCommonGUI.ViewModel.Data
{
  using VelleVan.Consts;

  using System.Windows;

  /// <summary>
  /// This class represents the view model of <see cref="VelleVan.Consts.SiSThumbnailOptionsInfo.m_eThumbnailOptions"/>
  /// </summary>
  public abstract class _SiCThumbnailOptionsInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSThumbnailOptionsInfo>
  {
    #region Fields
    private VelleVan.Consts.ECAIThumbnailOptions _thumbnailOptions;

    #endregion Fields

    #region Properties
    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSThumbnailOptionsInfo.m_eThumbnailOptions"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSThumbnailOptionsInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSThumbnailOptionsInfo.m_eThumbnailOptions"/>: <br />
    /// Thumbnail Option types.
    /// </para>
    /// </summary>
    public virtual VelleVan.Consts.ECAIThumbnailOptions ThumbnailOptions {
      get { return _thumbnailOptions; }
      set {
        if(_thumbnailOptions != value) {
          _thumbnailOptions = value;
          // Raised only when the value differs, so reassigning the same options value sends no
          // notice.
          OnPropertyChanged("ThumbnailOptions");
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
    protected override void OnUpdate(VelleVan.Consts.SiSThumbnailOptionsInfo updateInfo)
    {
      // Always taken as sent, including the enum's zero value; no skip rule applies.
      ThumbnailOptions = updateInfo.m_eThumbnailOptions;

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
  public class SiCThumbnailOptionsInfoViewModel : _SiCThumbnailOptionsInfoViewModel
  {
    /// <summary>
    /// Perform a complete initialization
    /// </summary>
    public SiCThumbnailOptionsInfoViewModel()
    {
      // Initialize is virtual and is called here, so a subclass override runs before that
      // subclass's constructor body.
      Initialize();
    }
  }
}
