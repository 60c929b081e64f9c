/*
 * Exposes one scan body type enum for binding, refreshed from each SiSScanbodyTypeInfo passed to
 * OnUpdate; the setter notifies only when the enum value differs.
 */
using System.Runtime.CompilerServices;
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
  public class SiCScanbodyTypeInfoViewModel : _SiCScanbodyTypeInfoViewModel
  {
    public SiCScanbodyTypeInfoViewModel()
    {
      Initialize();
    }
  }

  public abstract class _SiCScanbodyTypeInfoViewModel : SiCGeneratedDataViewModelsListBase< SiSScanbodyTypeInfo >
  {
    private VelleVan.Consts.EScanbodyType _scanbodyType;
    public virtual VelleVan.Consts.EScanbodyType ScanbodyType
    {
      get
      {
        return _scanbodyType;
      }
      set
      {
        if( _scanbodyType != value )
        {
          _scanbodyType = value;
		  OnPropertyChanged("ScanbodyType");
        }
      }
    }


    protected virtual void Initialize()
    {
    }

    protected override void OnUpdate(VelleVan.Consts.SiSScanbodyTypeInfo updateInfo)
    {
      // No skip value is checked here, so every update record replaces the type before the base
      // handling runs.
      ScanbodyType = updateInfo.m_eScanbodyType;
      base.OnUpdate( updateInfo );
    }

  }
}
