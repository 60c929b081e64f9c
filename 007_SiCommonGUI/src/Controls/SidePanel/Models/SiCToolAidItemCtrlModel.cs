/*
 * Item model for one tool aid entry that adds a CanCollapse flag. The flag is copied from the item
 * info whenever the item is updated and announced through property change notification. The model
 * also gives read-only access to the entry's function and item type, which are stored in the item
 * control's data object.
 */
using System.ComponentModel;

using VelleVan.Consts;

using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.SidePanel.Controls;

using FenraNo.Base;

namespace SiCommonGUI.Controls.SidePanel.Models
{
    public class SiCToolAidItemCtrlModel : SiCSelectionListItemCtrlModel<SiSToolAidItemInfo, SiCSidePanelToolAidButton>, SiICollapsable
    {
        #region "SiCSelectionListItemCtrlModel"

        protected override void Update(object info)
        {
            base.Update(info);
            SiSToolAidItemInfo typedInfo = info as SiSToolAidItemInfo;
            if (typedInfo != null)
            {
                // A value is copied only when the info is a SiSToolAidItemInfo with a non-null
                // m_canCollapse. Otherwise CanCollapse keeps its prior value, which is false for a
                // new item.
                if (typedInfo.m_canCollapse != null)
                {
                    CanCollapse = typedInfo.m_canCollapse;
                }
            }
        }
        #endregion "SiCSelectionListItemCtrlModel"

        #region "SiCToolAidItemCtrlModel"

        public const string CanCollapsePropertyName = "CanCollapse";
        private bool        _canCollapse;
        public bool CanCollapse
        {
            get
            {
                return _canCollapse;
            }

            set
            {
                // Notification fires only on an actual change, so repeated updates with the same
                // value raise nothing.
                if (_canCollapse != value)
                {
                    _canCollapse = value;
                    OnCanCollapseChanged(System.EventArgs.Empty);
                }
            }
        }

        private void OnCanCollapseChanged(System.EventArgs e)
        {
            OnPropertyChanged(CanCollapsePropertyName);
        }
        #endregion "SiCToolAidItemCtrlModel"

        public SiEToolAidFunction ToolAidFunction
        {
            // Read from the data object by key on every access; this class never caches it.
            get { return ItemControl.DataObject.Get<SiEToolAidFunction>("ToolAidFunction"); }
        }

        public SiEToolAidItemType ToolAidType
        {
            get { return ItemControl.DataObject.Get<SiEToolAidItemType>("ToolAidItemType"); }
        }
    }
}
