using System;
using System.Windows;
using System.Windows.Threading;
using System.Threading;


using FenraNo.StepMenu;

using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using FenraNo.Diagnostics;
namespace SiCommonGUI.Controls.StepMenu
{
    /// <summary>
    /// Command um eine Step Menü Aktion abzusenden.
    /// 
    /// Kann in einem XAML als externes Command gesetzt werden, wenn eine Command-Property im Template eines Controls, z.B.
    /// SiCStepMenuItem.Command an bindung eines StepMenuCommand in einer VM geknüpft wird.
    /// 
    /// Oder als Instanz eine interne StepMenu-Command: ist Eigenschaft dieser StepMenuCommandKlasse.
    /// </summary>
    public class SiCStepMenuMessageCommand : SiCStepMenuCommandBase
    {
        #region Constructors

        /// <summary>
        /// Konstruktor für eine StepMenu Command mit explizitem TargetObject
        /// </summary>
        /// <param name="targetObject"></param>
        /// <param name="targetProperty"></param>
        /// <param name="itemCommand"></param>
        internal SiCStepMenuMessageCommand(Object targetObject, DependencyProperty targetProperty, SiEMenuItemCommand itemCommand)
            : base(targetObject, targetProperty, itemCommand)
        {
        }

        /// <summary>
        /// Konstruktor für eine StepMenu Command ohne explizitem TargetObject, das Targetobject ist das Parameterobject welches später übergeben wird.
        /// </summary>
        /// <param name="item"></param>
        internal SiCStepMenuMessageCommand(SiCStepMenuItemProxy<VelleVan.Consts.SiEMenuItemFunction> item, SiEMenuItemCommand itemCommand = SiEMenuItemCommand.Click)
            : base(item, null, itemCommand)
        {
        }

        #endregion

        /// <summary>
        /// Turns a menu selection into a level-2 selection message for the core. In every path it
        /// also sets the subsystem flag and calls the step menu logging.
        /// </summary>
        protected override void OnExecute(SiCMenuKey key, SiCStepMenuItemProxy<SiEMenuItemFunction> item, SiEMenuItemCommand itemCommand, SiEMenuItemFunction itemFunction)
        {
            var data = new SiSMessageWFAMenuSelectedData()
            {
                menuKey = key,
                eMenuItemFunction = itemFunction,
                eMenuItemCommand = itemCommand
            };

            // in a proper installation we can delay OK and Cancel Buttons
            // so that an animation of the Item can be shown
            if (SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.DelayMessageToCore)
            {
                // Only OK and Cancel are delayed. Every other command takes the immediate path
                // below.
                if (itemCommand.Equals(SiEMenuItemCommand.OK) || itemCommand.Equals(SiEMenuItemCommand.Cancel))
                {
                    // Time Extension for confirmations
                    var waitTime = new TimeSpan(0);
                    switch (itemCommand)
                    {
                        case SiEMenuItemCommand.OK:
                            // The item is marked confirmed before the wait starts, so its
                            // highlight is visible during the delay.
                            item.IsConfirmedOK = true;
                            waitTime = SiCConfigurationManager.Instance.TouchGUIHighlightDelay;
                            break;
                        case SiEMenuItemCommand.Cancel:
                            item.IsConfirmedCancel = true;
                            waitTime = SiCConfigurationManager.Instance.TouchGUIHighlightDelay;
                            break;


                    }

                    // With no running WPF Application, this path posts no message. Logging and the
                    // subsystem flag are still set.
                    if (Application.Current != null)
                    {
                        // The sleep runs on a pool thread so the UI thread stays free to render
                        // the highlight. The post then goes back to the dispatcher at
                        // ApplicationIdle, after pending input and rendering.
                        ThreadPool.QueueUserWorkItem(obj =>
                        {
                            Thread.Sleep(waitTime);
                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                            {
                                new SiCAPIMessageWFAStepMenuSelectedLevel2(data).Post();
                            }));
                        });
                    }
                    // This runs at once, before the delayed message is posted.
                    SiCSubsystemManager.Instance.getStepMenuLogging();
                    SiCSubsystemManager.Instance.SubSystemChangeByStepMenu = true;
                    // Returning here means the ClearScan and RestartProblem handling below never
                    // runs for delayed OK or Cancel.
                    return;
                }
            }

            // bei Active-Flight-Reset beimGesamtabbruch werden die Parameterwerte auf Default zurückgesetzt
            if (itemFunction == SiEMenuItemFunction.ClearScan &&
                SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.CanUseCompactParameters())
            {
                // With compact parameters, ClearScan only resets the preset to factory settings.
                // No message is sent to the core in that case.
                SiCCompactParametersManager.Instance.ResetSelectedPresetToFactorySettings();
            }
            else
            {
                if (itemFunction == SiEMenuItemFunction.RestartProblem)
                {
                    // The JSON configuration is written before the restart message is posted.
                    SiCConfigurationManager.Instance.WriteJsonConfigurations();
                }
                new SiCAPIMessageWFAStepMenuSelectedLevel2(data).Post();
            }
            SiCSubsystemManager.Instance.getStepMenuLogging();
            SiCSubsystemManager.Instance.SubSystemChangeByStepMenu = true;

        }
    }
}
