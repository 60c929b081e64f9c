/*
 * Shows which restoration mode, single or bridge, is selected in the workflow action-key step
 * menu. While loaded, it listens for step menu messages and keeps the selected restoration item
 * and the menu's visibility from each one. A short one-shot timer then queues an update on the UI
 * thread. The update sets the icon's selected state, label and brush from that item. Clicking the
 * icon only posts a request to enable restoration mode.
 */
namespace SiCommonGUI.Controls
{
   using VelleVan;
   using VelleVan.Consts;
   using SiCommonGUI.Controls.StepMenu;
   using FenraNo;
   using System.Collections.Generic;
   using System.Timers;
   using System.Windows;
   using System.Windows.Automation;
   using System.Windows.Media;

   public class SiCDockIconPresenterControlRestorationMode : SiCDockIconPresenterControl
   {
      #region Fields

      /// <summary>
      /// Resource keys for the label text of the two restoration functions; any other function gets
      /// an empty key.
      /// </summary>
      private static Dictionary<SiEMenuItemFunction, string> dictTypeToIconTextKey = new Dictionary<SiEMenuItemFunction, string>
      {
         {SiEMenuItemFunction.ENTRY_RESTORATION_MODE_SINGLE, "IDS_Dockbar_DefineSingleMode"},
         {SiEMenuItemFunction.ENTRY_RESTORATION_MODE_BRIDGE, "IDS_Dockbar_DefineBridgeMode"}
      };

      /// <summary>
      /// Looked up once, when the class is first used; a missing resource gives a null brush.
      /// </summary>
      private static Dictionary<SiEMenuItemFunction, Brush> dictTypeToIconBrush = new Dictionary<SiEMenuItemFunction, Brush>
      {
         {SiEMenuItemFunction.ENTRY_RESTORATION_MODE_SINGLE, Application.Current.TryFindResource("IDI_Dockbar_DefineSingleMode" + 45) as Brush},
         {SiEMenuItemFunction.ENTRY_RESTORATION_MODE_BRIDGE, Application.Current.TryFindResource("IDI_Dockbar_DefineBridgeMode" + 45) as Brush}
      };

      protected Timer _timerMessageDelay;
      protected SiSMenuItem _item;
      protected bool _isVisible;

      #endregion

      protected override void OnLoaded (RoutedEventArgs e)
      {
         base.OnLoaded(e);
         // Unsubscribed again on unload, so a control that is no longer shown stops handling
         // messages from the shared manager.
         SiCStepMenuManager.Instance.ProcessCommand += OnStepMenuMessageArrived;
      }

      protected override void OnUnloaded (RoutedEventArgs e)
      {
         base.OnUnloaded(e);
         SiCStepMenuManager.Instance.ProcessCommand -= OnStepMenuMessageArrived;
      }

      private void OnStepMenuMessageArrived (object sender, SiCHandledEventArgs<SiSMessageGUIMenuData> e)
      {
         // Cleared on every message and set again only when a selected restoration item is found.
         _isVisible = false;

         var data = e.Data;

         if (data.menuKey.GetTarget() == SiEMenuTarget.WORKFLOW_ACTIONKEY && data.items.Count > 0)
         {
            SiSMenuItem item = data.GetMenuItem(SiEMenuItemFunction.ENTRY_RESTORATION_MODE_SINGLE);
            if (item != null && item.isSelected == true)
            {
               _isVisible = (bool)data.isVisible;
               StartClickMessageTimer();
               _item = item;
            }

            // Bridge is checked after single, so if both are selected, bridge is the item kept.
            item = data.GetMenuItem(SiEMenuItemFunction.ENTRY_RESTORATION_MODE_BRIDGE);
            if (item != null && item.isSelected == true)
            {
               _isVisible = (bool)data.isVisible;
               StartClickMessageTimer();
               _item = item;
            }
         }
      }

      public SiCDockIconPresenterControlRestorationMode ()
      {
         BindIconLabelFrontTextProperty(TranslateAreaTypeToIconTextKey(SiEMenuItemFunction.ENTRY_RESTORATION_MODE_SINGLE));
         SetDockItemBrush(TranslateAreaTypeToIconBrush(SiEMenuItemFunction.ENTRY_RESTORATION_MODE_SINGLE));
      }

      private void SetRestorationMode ()
      {
         if (_item == null)
         {
            return;
         }

         // Selected only when the menu was visible and the stored item is selected.
         SetSelected(_isVisible && _item.isSelected.Value);

         BindIconLabelFrontTextProperty(TranslateAreaTypeToIconTextKey(_item.eMenuItemFunction));
         SetDockItemBrush(TranslateAreaTypeToIconBrush(_item.eMenuItemFunction));
         AutomationProperties.SetAutomationId(DockIcon, "DockIconPresenterControlRestorationMode");
      }

      protected void StartClickMessageTimer ()
      {
         if (_timerMessageDelay == null)
         {
            // Created on first use, then reused; with AutoReset off it fires once per Start.
            _timerMessageDelay = new Timer(120);
            _timerMessageDelay.AutoReset = false;
            _timerMessageDelay.Elapsed += OnClickDelayTimerElapsed;
         }

         _timerMessageDelay.Start();
      }

      protected void OnClickDelayTimerElapsed (object sender, ElapsedEventArgs e)
      {
         // Elapsed runs on a thread-pool thread, so the UI work is queued on the control's
         // dispatcher instead of touching it directly.
         this.Dispatcher.BeginInvoke(new System.Threading.ThreadStart(SetRestorationMode));
      }

      private static Brush TranslateAreaTypeToIconBrush (SiEMenuItemFunction itemType)
      {
         if (dictTypeToIconBrush.ContainsKey(itemType))
         {
            return dictTypeToIconBrush[itemType];
         }
         else
         {
            return null;
         }
      }

      private static string TranslateAreaTypeToIconTextKey (SiEMenuItemFunction itemType)
      {
         if (!dictTypeToIconTextKey.ContainsKey(itemType))
         {
            return "";
         }
         else
         {
            return dictTypeToIconTextKey[itemType];
         }
      }

      protected override void OnIconClicked (object sender, RoutedEventArgs e)
      {
         // The icon's state is not changed here; it follows the next step menu message.
         SiCAPIMessageManager.Instance.Post(new SiCAPIMessageGUIEnableWindowAdministrationLevel2(EWorkflowMessageMapLevel2Administration.ENABLE_RESTORATION_MODE));
      }
   }
}
