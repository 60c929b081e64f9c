/*
 * System menu entry for a plugin. Its label is the plugin's configured name shown untranslated.
 * Its icon is fetched from core resources using the plugin's icon id, with "IDI_Plugin32" passed
 * alongside. Entries are matched by plugin name.
 */
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel;

namespace SiCommonGUI.ViewModel.SystemMenu
{
    public class SiCSystemMenuItemPluginViewModel : SiCSystemMenuItemSelectionListViewModel
    {
        public override string TextLabel
        {
            get
            {
                // do not localize name of plugin configuration
                var pluginName = ItemInfo.m_pluginItem.m_sPluginName;
                // A name that the string templates mark as ignored gives an empty label.
                if (SiSStringTemplates.IsIgnore(pluginName))
                {
                    pluginName = string.Empty;
                }

                return pluginName;
            }
        }

        public override ImageSource Icon
        {
            get
            {
                var pluginIcon = SiCSidePanelHelper.GetImageBrushFromCoreResources<ImageBrush>(
                    ItemInfo.m_pluginItem.m_sIconGUID, "IDI_Plugin32", true);

                // When the helper returns no brush, the null-conditional yields null and the entry
                // has no icon.
                return pluginIcon?.ImageSource;
            }
        }

        public SiCSystemMenuItemPluginViewModel(SiSSystemMenuItemInfo itemInfo) : base(itemInfo)
        {
        }

        public override void Update(SiSSystemMenuItemInfo updateInfo)
        {
            base.Update(updateInfo);

            var pluginUpdateInfo = updateInfo.m_pluginItem;
            // Only an update carrying a real icon id replaces the stored one and refreshes Icon. A
            // missing plugin part, or a null or ignored id, keeps the current icon.
            if ((pluginUpdateInfo != null) && (pluginUpdateInfo.m_sIconGUID != null) && !SiSStringTemplates.IsIgnore(pluginUpdateInfo.m_sIconGUID))
            {
                ItemInfo.m_pluginItem.m_sIconGUID = pluginUpdateInfo.m_sIconGUID;
                OnPropertyChanged("Icon");
            }
        }

        public override bool DoesInfoMatch(SiSSystemMenuItemInfo systemMenuInfo)
        {
            // Two infos with the same plugin name count as the same item, whatever else differs
            // between them.
            return (systemMenuInfo.m_pluginItem.m_sPluginName == ItemInfo.m_pluginItem.m_sPluginName);
        }
    }
}
