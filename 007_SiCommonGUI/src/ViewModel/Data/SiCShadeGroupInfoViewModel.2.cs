/*
 * Exposes a shade group's name and integer ID for binding, refreshed from a SiSShadeGroupInfo in
 * OnUpdate. A setter notifies only when its value differs, and for the name that means a different
 * string value, not a different instance.
 */
using System.Runtime.CompilerServices;
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
  public class SiCShadeGroupInfoViewModel : _SiCShadeGroupInfoViewModel
  {
    public SiCShadeGroupInfoViewModel()
    {
      Initialize();
    }
  }

  public abstract class _SiCShadeGroupInfoViewModel : SiCGeneratedDataViewModelsListBase< SiSShadeGroupInfo >
  {
    private string _shadeGroupName;
    public virtual string ShadeGroupName
    {
      get
      {
        return _shadeGroupName;
      }
      set
      {
        if( _shadeGroupName != value )
        {
          _shadeGroupName = value;
		  OnPropertyChanged("ShadeGroupName");
        }
      }
    }

    private int _iD;
    public virtual int ID
    {
      get
      {
        return _iD;
      }
      set
      {
        if( _iD != value )
        {
          _iD = value;
		  OnPropertyChanged("ID");
        }
      }
    }


    protected virtual void Initialize()
    {
    }

    protected override void OnUpdate(VelleVan.Consts.SiSShadeGroupInfo updateInfo)
    {
      // An update with a null or IsIgnore() name leaves ShadeGroupName as it was, whereas ID is
      // taken from every record, so m_nID 0 sets ID to 0.
      if( updateInfo.m_sShadeGroupName != null && !updateInfo.m_sShadeGroupName.IsIgnore() )
      {
        ShadeGroupName = updateInfo.m_sShadeGroupName;
      }
      ID = updateInfo.m_nID;
      base.OnUpdate( updateInfo );
    }

  }
}
