/*
 * Shows a dock icon that mirrors which restoration bypass mode the step menu has selected. Loading
 * subscribes it to the step menu manager's command event and unloading unsubscribes it. Each
 * message resets visibility, and a Status-target message with a selected single or bridge bypass
 * item stores that item and starts a one-shot 120 ms timer. When the timer fires, the UI thread
 * applies the stored item's selection, label key and brush. Clicking the icon posts a request to
 * open an administration window.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.StepMenu;
using FenraNo;
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows;
using System.Windows.Automation;

namespace SiCommonGUI.Controls
{
    public class SiCDockIconPresenterControlRestorationMode : SiCDockIconPresenterControl
    {
        protected Timer _timerMessageDelay;
        protected SiSMenuItem _item;
        protected bool _isVisible;

        protected override void OnLoaded(RoutedEventArgs e)
        {
            base.OnLoaded(e);
            SiCStepMenuManager.Instance.ProcessCommand += OnStepMenuMessageArrived;
        }

        protected override void OnUnloaded(RoutedEventArgs e)
        {
            base.OnUnloaded(e);
            SiCStepMenuManager.Instance.ProcessCommand -= OnStepMenuMessageArrived;
        }

        /// <summary>
        /// Cleared on every message, so a later message without a selected bypass item leaves the
        /// icon unselected when a pending timer fires.
        /// </summary>
        void OnStepMenuMessageArrived(object sender, SiCHandledEventArgs<SiSMessageGUIMenuData> e)
        {
            _isVisible = false;

            SiSMessageGUIMenuData msgData = e.Data;
            if (msgData.menuKey.GetTarget() == SiEMenuTarget.Status && msgData.items.Count > 0)
            {
                SiSMenuItem item = msgData.GetMenuItem(SiEMenuItemFunction.RestorationModeSingleBypass);
                if (item != null && item.isSelected == true)
                {
                    _isVisible = msgData.isVisible.Value;
                    StartClickMessageTimer();
                    _item = item;
                }

                // Checked after the single bypass item, so if both are selected the bridge item
                // overwrites _item and wins.
                item = msgData.GetMenuItem(SiEMenuItemFunction.RestorationModeBridgeBypass);
                if (item != null && item.isSelected == true)
                {
                    _isVisible = msgData.isVisible.Value;
                    StartClickMessageTimer();
                    _item = item;
                }
            }
        }

        public SiCDockIconPresenterControlRestorationMode()
        {
            // Until a message arrives, the icon shows the single bypass label and brush.
            BindIconLabelFrontTextProperty(TranslateAreaTypeToIconTextKey(SiEMenuItemFunction.RestorationModeSingleBypass));
            SetDockItemBrush(TranslateAreaTypeToIconBrush(SiEMenuItemFunction.RestorationModeSingleBypass));
        }

        private void SetRestorationMode()
        {
            // Nothing is applied before the first matching message has stored an item.
            if (_item == null) return;
            // The icon is selected only while the menu is visible and the stored item is selected.
            SetSelected(_isVisible && _item.isSelected.Value);

            BindIconLabelFrontTextProperty(TranslateAreaTypeToIconTextKey(_item.eMenuItemFunction));
            SetDockItemBrush(TranslateAreaTypeToIconBrush(_item.eMenuItemFunction));
            AutomationProperties.SetAutomationId(DockIcon, "DockIconPresenterControlRestorationMode");
        }

        protected void StartClickMessageTimer()
        {
            // The timer is created once and reused, and AutoReset false makes each Start fire
            // Elapsed only once.
            if (_timerMessageDelay == null)
            {
                _timerMessageDelay = new Timer(120);
                _timerMessageDelay.AutoReset = false;
                _timerMessageDelay.Elapsed += OnClickDelayTimerElapsed;
            }
            _timerMessageDelay.Start();
        }

        protected void OnClickDelayTimerElapsed(Object sender, ElapsedEventArgs e)
        {
            // Elapsed runs on a thread pool thread, so the update is queued to the control's
            // dispatcher rather than touching the UI directly.
            Dispatcher.BeginInvoke(new System.Threading.ThreadStart(SetRestorationMode));
        }

        static private System.Windows.Media.Brush TranslateAreaTypeToIconBrush(SiEMenuItemFunction itemType)
        {
            // An unmapped function yields a null brush.
            if (dictTypeToIconBrush.ContainsKey(itemType))
                return dictTypeToIconBrush[itemType];
            else
                return null;
        }

        static private string TranslateAreaTypeToIconTextKey(SiEMenuItemFunction itemType)
        {
            // An unmapped function yields an empty text key.
            if (dictTypeToIconTextKey.ContainsKey(itemType))
                return dictTypeToIconTextKey[itemType];
            else
                return "";
        }

        protected override void OnIconClicked(object sender, RoutedEventArgs e)
        {
            // The same request is posted whichever bypass mode is shown.
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageGUIEnableWindowAdministrationLevel2(EWorkflowMessageMapLevel2Administration.SystemConfigurationLimitedLayerControl));
        }

        /// <summary>
        /// Brushes are looked up once, when the type is initialized, from application resources
        /// whose names end in "45". A missing or non-brush resource is stored as null.
        /// </summary>
        static private Dictionary<SiEMenuItemFunction, System.Windows.Media.Brush> dictTypeToIconBrush =
            new Dictionary<SiEMenuItemFunction, System.Windows.Media.Brush>()
            {
                {SiEMenuItemFunction.RestorationModeSingleBypass, (System.Windows.Application.Current.TryFindResource ("IDI_Dockbar_DefineSingleMode" + 45.ToString())) as System.Windows.Media.Brush},
                {SiEMenuItemFunction.RestorationModeBridgeBypass, (System.Windows.Application.Current.TryFindResource ("IDI_Dockbar_DefineBridgeMode" + 45.ToString())) as System.Windows.Media.Brush},
            };

        static private Dictionary<SiEMenuItemFunction, string> dictTypeToIconTextKey =
            new Dictionary<SiEMenuItemFunction, string>()
            {
                {SiEMenuItemFunction.RestorationModeSingleBypass, "IDS_Dockbar_DefineSingleMode"},
                {SiEMenuItemFunction.RestorationModeBridgeBypass, "IDS_Dockbar_DefineBridgeMode"},
            };
    }
}
