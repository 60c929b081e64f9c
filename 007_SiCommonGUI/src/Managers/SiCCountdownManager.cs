/*
 * Routes GUI countdown messages to countdown controls that have registered with one shared
 * manager. The first access through Instance or InitInstance creates the manager and subscribes
 * OnMessageGuiCountdown to the countdown message handler. Controls join and leave the shared list
 * through RegisterCountdownControl and UnregisterCountdownControl. Each message narrows the list
 * to controls showing its target and picks one control by ID. It then claims or releases that ID
 * and runs the requested countdown action on the control.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.Acquire;
using System.Collections.Generic;

namespace SiCommonGUI.Managers
{
  public class SiCCountdownManager
  {
    private static SiCCountdownManager instance;

    /// <summary>
    /// Controls are kept in registration order, and the order matters: Create picks the first free
    /// control, while Update and Delete keep the last matching one.
    /// </summary>
    private List<SiICountdownControl> registeredCountdownControls;

    private SiCCountdownManager()
    {
      this.registeredCountdownControls = new List<SiICountdownControl>();
    }

    public static SiCCountdownManager Instance
    {
      get
      {
        InitInstance();
        return instance;
      }
    }

    /// <summary>
    /// Creates the instance and subscribes it to countdown messages only once; later calls do
    /// nothing.
    /// </summary>
    public static void InitInstance()
    {
      if (instance == null)
      {
        instance = new SiCCountdownManager();
        instance.Register();
      }
    }

    private void Register()
    {
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICountdown)).Register(
          (SiCAPIMessageHandler<SiSMessageGUICountdownData>.MsgDelegate)this.OnMessageGuiCountdown);
    }

    public void Unregister()
    {
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICountdown)).Unregister(
          (SiCAPIMessageHandler<SiSMessageGUICountdownData>.MsgDelegate)this.OnMessageGuiCountdown);
    }

    public void RegisterCountdownControl(SiICountdownControl countdownControl)
    {
      this.registeredCountdownControls.Add(countdownControl);
    }

    public void UnregisterCountdownControl(SiICountdownControl countdownControl)
    {
      this.registeredCountdownControls.Remove(countdownControl);
    }

    private void OnMessageGuiCountdown(SiSMessageGUICountdownData data)
    {
      // Candidates are the controls whose current target equals the message target after
      // conversion; controls bound to other targets never see the message.
      var count = this.registeredCountdownControls.FindAll(
          (SiICountdownControl countdownControl) =>
          {
            return countdownControl.CurrentGUICountdownTarget == data.m_eCountdownTarget.ConvertToSiECountdownTarget();
          });

      SiICountdownControl siCountdownControl = null;

      //If we have at least one countdown control in our scope
      if (count != null && count.Count > 0)
      {
        //If we have an init call, take the first registered control that has no ID yet
        if (data.eMsgAction == SiEMessageAction.MA_Create)
        {
          siCountdownControl = count.Find(
                 (countdownControl) =>
                 {
                   return string.IsNullOrWhiteSpace(countdownControl.ID);
                 });
        }
        else
        {
          // A control matches when both IDs are non-blank and equal, or when it is the only
          // candidate, whatever its ID. For example, a single candidate with ID A still receives
          // an Update for ID B. With several matches the loop keeps the last one.
          foreach (SiICountdownControl ctr in count)
          {
            if ((!string.IsNullOrWhiteSpace(ctr.ID) && !string.IsNullOrWhiteSpace(data.m_sID) && ctr.ID == data.m_sID) ||
              (count.Count == 1))
            {
              siCountdownControl = ctr;
            }
          }
        }
      }

      if (siCountdownControl != null)
      {
        if (data.eMsgAction == SiEMessageAction.MA_Create)
        {
          siCountdownControl.ID = data.m_sID; //We will denote to this, as we create it
        }
        else if (data.eMsgAction == SiEMessageAction.MA_Delete)
        {
          // A deleted countdown stops and gives up its ID, so the next Create can pick the control
          // again.
          siCountdownControl.Stop();
          siCountdownControl.ID = null;
        }


        // A Create message both claims the control and runs its action, so one message can bind
        // and start showing a countdown.
        if (data.eMsgAction == SiEMessageAction.MA_Create || data.eMsgAction == SiEMessageAction.MA_Update)
        {
          switch (data.m_eAction)
          {
            case SiECountdownAction.eCA_Inital:
              siCountdownControl.ShowCountdown(data.m_iCountdownTime);
              break;
            case SiECountdownAction.eCA_Restart:
              siCountdownControl.Restart();
              break;
            case SiECountdownAction.eCA_Start:
              siCountdownControl.Start();
              break;
            case SiECountdownAction.eCA_Delete:
              siCountdownControl.Stop();
              break;
            // Unknown actions change nothing. Delete messages never reach this switch; they are
            // handled above.
            default:
              return;
          }
        }
      }
    }
  }
}
