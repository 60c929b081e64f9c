/*
 * Shows a configuration entry in the system menu. Its label and icon come from resource key
 * patterns filled with the item's m_eConfig value, and items match on that value alone.
 */
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel;

namespace SiCommonGUI.ViewModel.SystemMenu
{
    public class SiCSystemMenuItemConfigViewModel : SiCSystemMenuItemSelectionListViewModel
    {
        #region Properties

        public override string TextLabel
        {
            get
            {
                // The "IDS_{0}" pattern and the config value go to SiCSidePanelHelper, which
                // builds and resolves the key.
                var textLabelValue = SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", ItemInfo.m_configItem.m_eConfig);
                return textLabelValue;
            }
        }

        public override ImageSource Icon
        {
            get
            {
                var resourceValue = SiCSidePanelHelper.GetApplicationImageResource("IDI_{0}32", ItemInfo.m_configItem.m_eConfig);
                return resourceValue;
            }
        }

        #endregion

        #region Constructors

        public SiCSystemMenuItemConfigViewModel(SiSSystemMenuItemInfo itemInfo) : base(itemInfo)
        {
        }

        #endregion

        public override void Update(SiSSystemMenuItemInfo updateInfo)
        {
            base.Update(updateInfo);
        }

        public override bool DoesInfoMatch(SiSSystemMenuItemInfo systemMenuInfo)
        {
            // Compares only m_eConfig, so infos that differ in other fields still count as the
            // same item.
            return systemMenuInfo.m_configItem.m_eConfig == ItemInfo.m_configItem.m_eConfig;
        }
    }
}
