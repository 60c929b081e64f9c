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
        /// The template chosen for the item; null keeps the default one.
        /// </summary>
        protected string templateName;

        protected bool isSelected;

        protected override string TemplateName
        {
            get { return templateName ?? base.TemplateName; }
        }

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
