/*
 * System menu entry that nests to any depth through its own list of sub items; each entry can
 * carry a config item, a plugin item or a separator, and a workflow command.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSSystemMenuItemInfo : SiSListItemInfoBase
    {
        public List<SiSSystemMenuItemInfo> m_aSubMenuItems;
        public SiSConfigInfo m_configItem;
        public SiESystemMenuWorkflowMessageCommand m_eSystemMenuWorkflowMessageCommand;
        public SiSConfigPluginInfo m_pluginItem;
        public SiSSystemMenuSeparatorInfo m_separatorItem;
    }
}
