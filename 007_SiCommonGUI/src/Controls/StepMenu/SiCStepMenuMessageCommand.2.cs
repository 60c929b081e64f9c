/*
 * Reports a step-menu selection as a SiCAPIMessageWFAStepMenuSelectedLevel2 message built from the
 * key, the item function and the command. If the delay is configured and the command is an OK or
 * Cancel confirmation, the item is marked confirmed at once, and the message is posted later. That
 * later post comes from a thread-pool wait and is sent back to the dispatcher at idle priority.
 * ResetToFactorySettings with compact parameters is handled locally and posts nothing. Every path
 * then calls the subsystem manager's step-menu logging.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using FenraNo.StepMenu;

namespace SiCommonGUI.Controls.StepMenu
{
  public class SiCStepMenuMessageCommand : SiCStepMenuCommandBase
  {

    #region Constructors

    internal SiCStepMenuMessageCommand(object targetObject, DependencyProperty targetProperty, SiEMenuItemCommand itemCommand)
      : base(targetObject, targetProperty, itemCommand)
    {}

    /// <summary>
    /// The item is passed as the target object with no target property.
    /// </summary>
    internal SiCStepMenuMessageCommand(SiCStepMenuItemProxy<SiEMenuItemFunction> item, SiEMenuItemCommand itemCommand = SiEMenuItemCommand.None)
      : base(item, null, itemCommand)
    {}

    #endregion

    #region Execute

    protected override void OnExecute(SiCMenuKey key, SiCStepMenuItemProxy<SiEMenuItemFunction> item, SiEMenuItemCommand itemCommand, SiEMenuItemFunction itemFunction)
    {
      var data = new SiSMessageWFAMenuSelectedData { menuKey = key, eMenuItemFunction = itemFunction, eMenuItemCommand = itemCommand };
      if (SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.DelayMessageToCore &&
          (itemCommand.Equals(SiEMenuItemCommand.IsConfirmedOK) || itemCommand.Equals(SiEMenuItemCommand.IsConfirmedCancel))) /*  Ok/Cancel */
      {
        // The zero default is always replaced, because the enclosing condition admits only the two
        // commands that the switch handles, and both set TouchGUIHighlightDelay.
        TimeSpan waitTime = new TimeSpan(0);
        switch (itemCommand)
        {
          case SiEMenuItemCommand.IsConfirmedOK:
            // The flag is set synchronously on the calling thread, while the message is posted
            // only after waitTime has passed.
            item.IsConfirmedOK = true;
            waitTime = SiCConfigurationManager.Instance.TouchGUIHighlightDelay;
            break;
          case SiEMenuItemCommand.IsConfirmedCancel:
            item.IsConfirmedCancel = true;
            waitTime = SiCConfigurationManager.Instance.TouchGUIHighlightDelay;
            break;
        }
        // Sleeping on a pool thread keeps the UI thread free. Post is then sent back to the
        // dispatcher at ApplicationIdle, so it runs after pending UI work. data is built before
        // the wait and captured by the closure.
        ThreadPool.QueueUserWorkItem(obj =>
                                     {
                                       Thread.Sleep(waitTime);
                                       Application.Current.Dispatcher.BeginInvoke(new Action(() => new SiCAPIMessageWFAStepMenuSelectedLevel2(data).Post()),
                                                                                  DispatcherPriority.ApplicationIdle);
                                     });
      }
      else if (itemFunction == SiEMenuItemFunction.ResetToFactorySettings && SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.CanUseCompactParameters())
      {
        /*only for Compact I don't need the core to calculate new parameters after reset, so we can directly reset to factory settings here*/
        SiCCompactParametersManager.Instance.ResetSelectedPresetToFactorySettings();
      }
      else
      {
        new SiCAPIMessageWFAStepMenuSelectedLevel2(data).Post();
      }
      // Runs on every path; in the delayed case it runs before the deferred post.
      SiCSubsystemManager.Instance.getStepMenuLogging();
    }

    #endregion

  }
}
