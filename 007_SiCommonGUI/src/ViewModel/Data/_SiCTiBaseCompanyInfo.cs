#pragma warning disable 435
using System.Windows;

namespace SiCommonGUI.ViewModel.Data
{
  using VelleVan.Consts;

  using System.Windows;

  /// <summary>
  /// This class represents the view model of <see cref="VelleVan.Consts.SiSTiBaseCompanyInfo.m_Name"/>
  /// </summary>
  public abstract class _SiCTiBaseCompanyInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSTiBaseCompanyInfo>
  {
    #region Fields
    private string _name;
    private uint _iD;

    #endregion Fields

    #region Properties
    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSTiBaseCompanyInfo.m_Name"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSTiBaseCompanyInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSTiBaseCompanyInfo.m_Name"/>: <br />
    /// Tiss base company name
    /// </para>
    /// <para>Default value: <c>null</c></para>
    /// </summary>
    public virtual string Name {
      get { return _name; }
      set {
        if(_name != value) {
          _name = value;
          OnPropertyChanged("Name");
        }
      }
    }

    /// <summary>
    /// Gets/sets the value.
    /// <para>
    /// Corresponding service wrapper member: <see cref="VelleVan.Consts.SiSTiBaseCompanyInfo.m_uiID"/>; see: <see cref="OnUpdate(VelleVan.Consts.SiSTiBaseCompanyInfo)"/>.
    /// </para>
    /// <para>
    /// Documentation of <see cref="VelleVan.Consts.SiSTiBaseCompanyInfo.m_uiID"/>: <br />
    /// Tiss base company id
    /// </para>
    /// </summary>
    public virtual uint ID {
      get { return _iD; }
      set {
        if(_iD != value) {
          _iD = value;
          OnPropertyChanged("ID");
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
    protected override void OnUpdate(VelleVan.Consts.SiSTiBaseCompanyInfo updateInfo)
    {
      // A null name, or one that SiSStringTemplates.IsIgnore accepts, keeps the current name. The
      // name can therefore never be cleared through an update.
      if(updateInfo.m_Name != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_Name)) {
        Name = updateInfo.m_Name;
      }
      // The ID is always overwritten, even with 0, while the name may be kept. Name and ID can
      // therefore come from different messages.
      ID = updateInfo.m_uiID;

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
  public class SiCTiBaseCompanyInfoViewModel : _SiCTiBaseCompanyInfoViewModel
  {
    /// <summary>
    /// Perform a complete initialization
    /// </summary>
    public SiCTiBaseCompanyInfoViewModel()
    {
      // Initialize is virtual and is called here, so a subclass override runs before that
      // subclass's constructor body.
      Initialize();
    }
  }
}
