/*
 * Exposes a shade guide's name and integer ID for binding, refreshed from a SiSShadeGuideInfo in
 * OnUpdate. Each setter raises OnPropertyChanged only when the stored value changes, so repeated
 * identical records stay silent.
 */
using System.Runtime.CompilerServices;
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
  public class SiCShadeGuideInfoViewModel : _SiCShadeGuideInfoViewModel
  {
    public SiCShadeGuideInfoViewModel()
    {
      Initialize();
    }
  }

  public abstract class _SiCShadeGuideInfoViewModel : SiCGeneratedDataViewModelsListBase< SiSShadeGuideInfo >
  {
    private string _shadeGuideName;
    public virtual string ShadeGuideName
    {
      get
      {
        return _shadeGuideName;
      }
      set
      {
        if( _shadeGuideName != value )
        {
          _shadeGuideName = value;
		  OnPropertyChanged("ShadeGuideName");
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

    protected override void OnUpdate(VelleVan.Consts.SiSShadeGuideInfo updateInfo)
    {
      // The guide name changes only for a non-null string not flagged by IsIgnore(); ID is copied
      // from every record, so a record carrying 0 resets it.
      if( updateInfo.m_sShadeGuideName != null && !updateInfo.m_sShadeGuideName.IsIgnore() )
      {
        ShadeGuideName = updateInfo.m_sShadeGuideName;
      }
      ID = updateInfo.m_nID;
      base.OnUpdate( updateInfo );
    }

  }
}
