/*
 * Keeps at most one crystal layer progress bar and shows it in the configuration layer's item list
 * while its messages say it exists. The first access creates the manager and subscribes
 * OnMessageArrived to the level-two crystal layer message. Create builds and adds the bar, Update
 * refreshes it, and Delete removes it and drops the reference.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.CrystalLayer;

namespace SiCommonGUI.Managers
{
  public class SiCCrystalLayerManager
  {
    private static SiCCrystalLayerManager _instance;

    private SiCCrystalLayerProgressBar _progressBarControl;

    private SiCCrystalLayerManager() { }

    public static SiCCrystalLayerManager Instance
    {
      get
      {
        InitInstance();
        return _instance;
      }
    }

    public static void InitInstance()
    {
      if (_instance == null)
      {
        _instance = new SiCCrystalLayerManager();
        _instance.Register();
      }
    }

    private void Register()
    {
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICrystalLayerLevel2)).Register(
          (SiCAPIMessageHandler<SiSMessageGUICrystalLayerProgressBarData>.MsgDelegate)this.OnMessageArrived);
    }

    public void Unregister()
    {
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICrystalLayerLevel2)).Unregister(
          (SiCAPIMessageHandler<SiSMessageGUICrystalLayerProgressBarData>.MsgDelegate)this.OnMessageArrived);
    }

    private void OnMessageArrived(SiSMessageGUICrystalLayerProgressBarData data)
    {
      if (data.eMsgAction == SiEMessageAction.MA_Create)
      {
        // Data from Create is applied only when the bar is built; a Create while a bar already
        // exists only re-adds it to the list if it is missing.
        if (_progressBarControl == null)
        {
          _progressBarControl = new SiCCrystalLayerProgressBar();
          _progressBarControl.Update(data);
        }

        if (!SiCConfigurationLayerManager.Instance.Items.Contains(_progressBarControl))
          SiCConfigurationLayerManager.Instance.Items.Add(_progressBarControl);
      }
      else if (data.eMsgAction == SiEMessageAction.MA_Update)
      {
        // Updates that arrive before any Create, or after a Delete, are ignored.
        if (_progressBarControl != null)
          _progressBarControl.Update(data);
      }
      else if (data.eMsgAction == SiEMessageAction.MA_Delete)
      {
        if (SiCConfigurationLayerManager.Instance.Items.Contains(_progressBarControl))
          SiCConfigurationLayerManager.Instance.Items.Remove(_progressBarControl);
        // Dropping the reference makes the next Create build a fresh bar.
        _progressBarControl = null;
      }
    }
  }
}
