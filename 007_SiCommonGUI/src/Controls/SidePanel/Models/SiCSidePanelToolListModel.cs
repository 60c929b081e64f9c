/*
 * Selection list model for side panel tool buttons. Whenever the enabled state changes, it tells
 * WPF's CommandManager to re-query commands, so CanExecute results bound to the buttons refresh.
 */
using System.Windows.Input;

using VelleVan.Consts;

using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.SidePanel.Controls;
using SiCIconPresenterButtonSidePanel = SiCommonGUI.Controls.SidePanel.Controls.SiCIconPresenterButtonSidePanel;

namespace SiCommonGUI.Controls.SidePanel.Models
{
    public class SiCSidePanelToolListModel : SiCSelectionListCtrlModel<SiSSidePanelItemInfo, SiCIconPresenterButtonSidePanel>
    {
        #region Protected Methods

        protected override void OnIsEnabledChanged(System.EventArgs eventArgs)
        {
            base.OnIsEnabledChanged(eventArgs);
            CommandManager.InvalidateRequerySuggested();
        }
        #endregion Protected Methods

        public override bool ShowOnCrystalLayer()
        {
            return false;
        }
    }
}
