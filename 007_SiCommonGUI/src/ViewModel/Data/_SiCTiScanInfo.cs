#pragma warning disable 435
using System.Windows;

namespace SiCommonGUI.ViewModel.Data
{
  using VelleVan.Consts;

  using System.Windows;

  /// <summary>
  /// This class represents the view model of <see cref="VelleVan.Consts.SiSTiScanInfo.m_uiTiScanID"/>
  /// </summary>
  public abstract class _SiCTiScanInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSTiScanInfo>
  {
    #region Fields
    private uint _tiScanID;
    private string _tiScanName;

    #endregion Fields

    #region Properties
    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSTiScanInfo.m_uiTiScanID"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSTiScanInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSTiScanInfo.m_uiTiScanID"/>: <br />
    /// Tiss Scan Id
    /// </para>
    /// </summary>
    public virtual uint TiScanID {
      get { return _tiScanID; }
      set {
        if(_tiScanID != value) {
          _tiScanID = value;
          OnPropertyChanged("TiScanID");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSTiScanInfo.m_sTiScanName"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSTiScanInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSTiScanInfo.m_sTiScanName"/>: <br />
    /// Scan Name
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string TiScanName {
      get { return _tiScanName; }
      set {
        if(_tiScanName != value) {
          _tiScanName = value;
          OnPropertyChanged("TiScanName");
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
    protected override void OnUpdate(VelleVan.Consts.SiSTiScanInfo updateInfo)
    {
      // The ID is always overwritten, even with 0. The name below may still be kept from an
      // earlier message, so the pair can mismatch.
      TiScanID = updateInfo.m_uiTiScanID;
      // A null name, or one that SiSStringTemplates.IsIgnore accepts, keeps the current name.
      if(updateInfo.m_sTiScanName != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sTiScanName)) {
        TiScanName = updateInfo.m_sTiScanName;
      }

      // Called after both fields are applied, so base logic sees this update's values.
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
  public class SiCTiScanInfoViewModel : _SiCTiScanInfoViewModel
  {
    /// <summary>
    /// Perform a complete initialization
    /// </summary>
    public SiCTiScanInfoViewModel()
    {
      // Initialize is virtual and is called here, so a subclass override runs before that
      // subclass's constructor body.
      Initialize();
    }
  }
}
