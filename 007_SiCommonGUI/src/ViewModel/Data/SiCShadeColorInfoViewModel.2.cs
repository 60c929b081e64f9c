/*
 * Exposes a shade color's name and integer ID for binding, both refreshed from a SiSShadeColorInfo
 * in OnUpdate. Setters notify only on change, and the name uses string value equality, so an equal
 * string from a new record raises nothing.
 */
using System.Runtime.CompilerServices;
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
  public class SiCShadeColorInfoViewModel : _SiCShadeColorInfoViewModel
  {
    public SiCShadeColorInfoViewModel()
    {
      Initialize();
    }
  }

  public abstract class _SiCShadeColorInfoViewModel : SiCGeneratedDataViewModelsListBase< SiSShadeColorInfo >
  {
    private string _shadeColorName;
    public virtual string ShadeColorName
    {
      get
      {
        return _shadeColorName;
      }
      set
      {
        if( _shadeColorName != value )
        {
          _shadeColorName = value;
		  OnPropertyChanged("ShadeColorName");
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

    protected override void OnUpdate(VelleVan.Consts.SiSShadeColorInfo updateInfo)
    {
      // A null or ignored name keeps the earlier one, but the ID is copied unconditionally, so a
      // record with m_nID 0 resets ID to 0.
      if( updateInfo.m_sShadeColorName != null && !updateInfo.m_sShadeColorName.IsIgnore() )
      {
        ShadeColorName = updateInfo.m_sShadeColorName;
      }
      ID = updateInfo.m_nID;
      base.OnUpdate( updateInfo );
    }

  }
}
