#pragma warning disable 435
using System.Windows;

namespace SiCommonGUI.ViewModel.Data
{
  using VelleVan.Consts;

  using System.Windows;

  /// <summary>
  /// This class represents the view model of <see cref="VelleVan.Consts.SiSTiBaseInfo.m_uiTiBaseID"/>
  /// </summary>
  public abstract class _SiCTiBaseInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSTiBaseInfo>
  {
    #region Fields
    private uint _tiBaseID;
    private string _tiBaseName;

    #endregion Fields

    #region Properties
    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSTiBaseInfo.m_uiTiBaseID"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSTiBaseInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSTiBaseInfo.m_uiTiBaseID"/>: <br />
    /// Tiss base Id
    /// </para>
    /// </summary>
    public virtual uint TiBaseID {
      get { return _tiBaseID; }
      set {
        if(_tiBaseID != value) {
          _tiBaseID = value;
          OnPropertyChanged("TiBaseID");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSTiBaseInfo.m_sTiBaseName"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSTiBaseInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSTiBaseInfo.m_sTiBaseName"/>: <br />
    /// Tiss base Name
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string TiBaseName {
      get { return _tiBaseName; }
      set {
        if(_tiBaseName != value) {
          _tiBaseName = value;
          OnPropertyChanged("TiBaseName");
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
    protected override void OnUpdate(VelleVan.Consts.SiSTiBaseInfo updateInfo)
    {
      // The ID is always overwritten, even with 0. The name below may still be kept from an
      // earlier message, so the pair can mismatch.
      TiBaseID = updateInfo.m_uiTiBaseID;
      // A null name, or one that SiSStringTemplates.IsIgnore accepts, keeps the current name.
      if(updateInfo.m_sTiBaseName != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sTiBaseName)) {
        TiBaseName = updateInfo.m_sTiBaseName;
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
  public class SiCTiBaseInfoViewModel : _SiCTiBaseInfoViewModel
  {
    /// <summary>
    /// Perform a complete initialization
    /// </summary>
    public SiCTiBaseInfoViewModel()
    {
      // Initialize is virtual and is called here, so a subclass override runs before that
      // subclass's constructor body.
      Initialize();
    }
  }
}
