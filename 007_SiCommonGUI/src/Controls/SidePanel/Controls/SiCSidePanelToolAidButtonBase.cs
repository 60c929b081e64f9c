using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.Controls.SidePanel.Controls
{
    /// <summary>
    /// Side panel button whose item info is of type T.
    /// </summary>
    public class SiCSidePanelToolAidButtonBase<T> : SiCIconPresenterButton where T : SiSListItemInfoBase
    {
        /// <summary>
        /// The item info as T; null while the button holds no info of that type.
        /// </summary>
        public new T ItemInfo
        {
            get { return base.ItemInfo as T; }
            set { base.ItemInfo = value; }
        }
    }
}
