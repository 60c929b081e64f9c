#pragma warning disable 435
using System.Windows;

namespace SiCommonGUI.ViewModel.Data
{
  using VelleVan.Consts;

  using System.Windows;

  /// <summary>
  /// This class represents the view model of <see cref="VelleVan.Consts.SiSThumbnailModifyInfo.m_eThumbnailModify"/>
  /// </summary>
  public abstract class _SiCThumbnailModifyInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSThumbnailModifyInfo>
  {
    #region Fields
    private VelleVan.Consts.ECAIThumbnailModify _thumbnailModify;

    #endregion Fields

    #region Properties
    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSThumbnailModifyInfo.m_eThumbnailModify"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSThumbnailModifyInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSThumbnailModifyInfo.m_eThumbnailModify"/>: <br />
    /// ThumbnailModify type.
    /// </para>
    /// </summary>
    public virtual VelleVan.Consts.ECAIThumbnailModify ThumbnailModify {
      get { return _thumbnailModify; }
      set {
        if(_thumbnailModify != value) {
          _thumbnailModify = value;
          // Raised only when the value differs, so reassigning the same modify value sends no
          // notice.
          OnPropertyChanged("ThumbnailModify");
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
    protected override void OnUpdate(VelleVan.Consts.SiSThumbnailModifyInfo updateInfo)
    {
      // Always taken as sent, including the enum's zero value; no skip rule applies.
      ThumbnailModify = updateInfo.m_eThumbnailModify;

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
  public class SiCThumbnailModifyInfoViewModel : _SiCThumbnailModifyInfoViewModel
  {
    /// <summary>
    /// Perform a complete initialization
    /// </summary>
    public SiCThumbnailModifyInfoViewModel()
    {
      // Initialize is virtual and is called here, so a subclass override runs before that
      // subclass's constructor body.
      Initialize();
    }
  }
}
