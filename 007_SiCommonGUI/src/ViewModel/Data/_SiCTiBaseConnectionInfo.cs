#pragma warning disable 435
using System.Windows;

namespace SiCommonGUI.ViewModel.Data
{
  using VelleVan.Consts;

  using System.Windows;

  /// <summary>
  /// This class represents the view model of <see cref="VelleVan.Consts.SiSTiBaseConnectionInfo.m_uiTiBaseConnectionID"/>
  /// </summary>
  public abstract class _SiCTiBaseConnectionInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSTiBaseConnectionInfo>
  {
    #region Fields
    private uint _tiBaseConnectionID;
    private string _tiBaseConnectionName;

    #endregion Fields

    #region Properties
    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSTiBaseConnectionInfo.m_uiTiBaseConnectionID"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSTiBaseConnectionInfo)"/>.
    /// </para>
    /// </summary>
    public virtual uint TiBaseConnectionID {
      get { return _tiBaseConnectionID; }
      set {
        if(_tiBaseConnectionID != value) {
          _tiBaseConnectionID = value;
          OnPropertyChanged("TiBaseConnectionID");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSTiBaseConnectionInfo.m_sTiBaseConnectionName"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSTiBaseConnectionInfo)"/>.
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string TiBaseConnectionName {
      get { return _tiBaseConnectionName; }
      set {
        if(_tiBaseConnectionName != value) {
          _tiBaseConnectionName = value;
          OnPropertyChanged("TiBaseConnectionName");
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
    protected override void OnUpdate(VelleVan.Consts.SiSTiBaseConnectionInfo updateInfo)
    {
      // The ID is always overwritten, even with 0. The name below may still be kept from an
      // earlier message, so the pair can mismatch.
      TiBaseConnectionID = updateInfo.m_uiTiBaseConnectionID;
      // A null name, or one that SiSStringTemplates.IsIgnore accepts, keeps the current name.
      if(updateInfo.m_sTiBaseConnectionName != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sTiBaseConnectionName)) {
        TiBaseConnectionName = updateInfo.m_sTiBaseConnectionName;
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
  public class SiCTiBaseConnectionInfoViewModel : _SiCTiBaseConnectionInfoViewModel
  {
    /// <summary>
    /// Perform a complete initialization
    /// </summary>
    public SiCTiBaseConnectionInfoViewModel()
    {
      // Initialize is virtual and is called here, so a subclass override runs before that
      // subclass's constructor body.
      Initialize();
    }
  }
}
