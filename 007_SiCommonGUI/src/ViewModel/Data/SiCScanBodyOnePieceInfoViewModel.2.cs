/*
 * Holds one scan body's ID and name as bindable properties, refreshed from a
 * SiSScanBodyOnePieceInfo record each time OnUpdate runs. Each setter compares the old and new
 * value and raises OnPropertyChanged with the property's name only on a real change. The concrete
 * class runs the empty Initialize hook from its constructor.
 */
using System.Runtime.CompilerServices;
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
  public class SiCScanBodyOnePieceInfoViewModel : _SiCScanBodyOnePieceInfoViewModel
  {
    public SiCScanBodyOnePieceInfoViewModel()
    {
      Initialize();
    }
  }

  public abstract class _SiCScanBodyOnePieceInfoViewModel : SiCGeneratedDataViewModelsListBase< SiSScanBodyOnePieceInfo >
  {
    private uint _scanBodyID;
    public virtual uint ScanBodyID
    {
      get
      {
        return _scanBodyID;
      }
      set
      {
        if( _scanBodyID != value )
        {
          _scanBodyID = value;
		  OnPropertyChanged("ScanBodyID");
        }
      }
    }

    private string _scanBodyName;
    public virtual string ScanBodyName
    {
      get
      {
        return _scanBodyName;
      }
      set
      {
        if( _scanBodyName != value )
        {
          _scanBodyName = value;
		  OnPropertyChanged("ScanBodyName");
        }
      }
    }


    protected virtual void Initialize()
    {
    }

    protected override void OnUpdate(VelleVan.Consts.SiSScanBodyOnePieceInfo updateInfo)
    {
      ScanBodyID = updateInfo.m_uiScanBodyID;
      // The name survives an update whose string is null or flagged by IsIgnore(), while
      // ScanBodyID above is overwritten by every update, zero included.
      if( updateInfo.m_sScanBodyName != null && !updateInfo.m_sScanBodyName.IsIgnore() )
      {
        ScanBodyName = updateInfo.m_sScanBodyName;
      }
      base.OnUpdate( updateInfo );
    }

  }
}
