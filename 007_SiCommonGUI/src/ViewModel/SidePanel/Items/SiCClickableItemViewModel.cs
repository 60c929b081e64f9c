/*
 * Base for side-panel items that act on a click. It exposes one cached relay command, ties the
 * adapter's optional keyboard shortcut to the adapter's visibility, and prompts command
 * re-evaluation when the adapter's enablement changes. The constructor subscribes to the adapter
 * and registers the shortcut, and Cleanup reverses both steps. A click is rechecked against the
 * keyboard lock and the adapter's IsEnabled, then runs the adapter's perf probe and OnClick, which
 * sends the response and writes an analytics entry.
 */
using System.ComponentModel;
using System.Windows.Input;
using VelleVan.Consts;
using SiCommonGUI.Diagnostics;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using FenraNo;
using FenraNo.Commands;
using FenraNo.Diagnostics;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public abstract class SiCClickableItemViewModel : SiCSidePanelItemViewModel
    {
        private ICommand _clickCommand;
        public ICommand ClickCommand
        {
            get
            {
                // The command is created once and cached, so every caller gets the same instance,
                // and the instance passed to RegisterShortcut is the same one later passed to
                // UnregisterShortcut.
                if (_clickCommand == null)
                {
                    _clickCommand = new SiCRelayCommand(ExecuteClickCommand, CanExecuteClickCommand);
                }
                return _clickCommand;
            }
        }

        public SiCClickableItemViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
        {
            Adapter.PropertyChanged += Adapter_PropertyChanged;

            // An item whose adapter is already visible gets its shortcut at construction, before
            // any IsVisible change arrives.
            UpdateKeyboardShortcutRegistration();
        }

        public override void Cleanup()
        {
            base.Cleanup();
            Adapter.PropertyChanged -= Adapter_PropertyChanged;

            UnregisterKeyboardShortcut();
        }

        private void Adapter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Visibility drives registration, so a hidden item's shortcut is removed and restored
            // when it reappears.
            if (e.PropertyName == nameof(SiIListItemInfoAdapterViewModel.IsVisible))
            {
                UpdateKeyboardShortcutRegistration();
            }
            else if (e.PropertyName == nameof(SiIListItemInfoAdapterViewModel.IsEnabled))
            {
                // Asks WPF's CommandManager to raise RequerySuggested, so bound commands re-query
                // CanExecuteClickCommand, which reads Adapter.IsEnabled.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        private void UpdateKeyboardShortcutRegistration()
        {
            if (Adapter != null)
            {
                if (Adapter.IsVisible)
                {
                    RegisterKeyboardShortcut();
                }
                else 
                {
                    UnregisterKeyboardShortcut();
                }
            }
        }

        private void RegisterKeyboardShortcut()
        {
            // Items without a shortcut identifier never register and never unregister.
            if (Adapter != null && Adapter.ShortcutIdentifier != null)
            {
                SiCShortcutManager.Instance.RegisterShortcut(Adapter.ShortcutIdentifier, ClickCommand);
            }
        }

        private void UnregisterKeyboardShortcut()
        {
            if (Adapter != null && Adapter.ShortcutIdentifier != null)
            {
                SiCShortcutManager.Instance.UnregisterShortcut(Adapter.ShortcutIdentifier, ClickCommand);
            }
        }

        /// <summary>
        /// Default click behaviour sends a clicked response with no range info and then logs. An
        /// override replaces both steps unless it calls base.
        /// </summary>
        protected virtual void OnClick()
        {
            SendResponse(true, null);
            LogToAnalyticsSidePanel();
        }
        
        private void LogToAnalyticsSidePanel()
        {
            // The control field is the identifier text after its first underscore. For example,
            // "abc_def" yields "def", and text without an underscore gives IndexOf -1, so
            // Substring(0) keeps the whole string. The state is "disabled" when
            // ItemInfo.isSelected holds true and "enabled" otherwise, so isSelected must have a
            // value here.
            if (Adapter.SelectionListKey.GetTarget() == SiESelectionTarget.DisplayGroupSelectionList)
            {
                SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("application", "gui", "display_objects",
                    new {
                        control = Adapter.Identifier.ToString().Substring(Adapter.Identifier.ToString().IndexOf('_') + 1),
                        state = Adapter.ItemInfo.isSelected.Value ? "disabled" : "enabled",
                        subsystem = SiCLogger.ProductState?.ActiveSubSystem
                    });
            }
            
            // GetTarget returns one target, so at most one of these two entries is written per
            // click, and other lists log nothing.
            if (Adapter.SelectionListKey.GetTarget() == SiESelectionTarget.AnalyzingToolsSelectionList)
            {
                SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("application", "gui", "analyzing_tools", 
                    new
                    {
                        control = Adapter.Identifier.ToString().Substring(Adapter.Identifier.ToString().IndexOf('_') + 1),
                        state = Adapter.ItemInfo.isSelected.Value ? "disabled" : "enabled",
                        subsystem = SiCLogger.ProductState?.ActiveSubSystem
                    });
            }
        }
        
        private bool CanExecuteClickCommand(object parameter)
        {
            // A locked keyboard manager blocks clicks on every item, whatever its adapter's state.
            return !FenraNo.Manager.SiCKeyboardManager.Instance.IsLocked && Adapter.IsEnabled;
        }

        private void ExecuteClickCommand(object parameter)
        {
            // Execute can be reached without a preceding CanExecute call, so the same conditions
            // are checked again before anything runs.
            if (CanExecuteClickCommand(parameter))
            {
                // The perf probe runs before OnClick, so it precedes the response and the logging.
                Adapter.RunPerfProbe();
                OnClick();
            }
        }
    }
}
