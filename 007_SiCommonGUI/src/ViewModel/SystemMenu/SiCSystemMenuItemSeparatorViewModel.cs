/*
 * A system menu separator with an empty label and no icon, identified only by
 * m_separatorItem.m_sId.
 */
using System.Windows.Media;
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.SystemMenu
{
    public class SiCSystemMenuItemSeparatorViewModel : SiCSystemMenuItemSelectionListViewModel
    {
        #region Properties

        public override string TextLabel
        {
            get { return string.Empty; }
        }

        public override ImageSource Icon
        {
            get { return null; }
        }

        #endregion

        #region Constructors

        public SiCSystemMenuItemSeparatorViewModel(SiSSystemMenuItemInfo itemInfo) : base(itemInfo)
        {
        }

        #endregion

        public override void Update(SiSSystemMenuItemInfo updateInfo)
        {
            base.Update(updateInfo);
        }

        public override bool DoesInfoMatch(SiSSystemMenuItemInfo systemMenuInfo)
        {
            // String equality on m_sId, so separators with the same id, or both with null ids,
            // match.
            return systemMenuInfo.m_separatorItem.m_sId == ItemInfo.m_separatorItem.m_sId;
        }
    }
}
