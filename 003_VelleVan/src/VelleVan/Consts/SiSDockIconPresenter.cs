/*
 * One dock item as a grouped, sorted list item: icon, position, text, add-on icon with count, and
 * progress.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDockIconPresenter : SiSListItemInfoBase
    {
        public SiEDockIcon m_eDockIcon;
        public SiEDockItemPosition m_eDockItemPosition;
        public string m_sDescription;
        public bool? m_customBool;
        public bool? m_EnableProgress;
        public SiEAddonIconType m_eAddonIcon;
        /// <summary>
        /// -1 means "not sent": the view keeps its count.
        /// </summary>
        public int m_iAddonCount = -1;
        /// <summary>
        /// Unlike the add-on count, it has no "not sent" default: left unset, it is 0.
        /// </summary>
        public double m_dProgress;
    }
}
