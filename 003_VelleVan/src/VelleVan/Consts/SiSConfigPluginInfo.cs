/*
 * Describes one plugin entry: active flag, use state, name, version, licence, description, link,
 * icon id, tooltip, and nullable flags for download, link, starting a download and installed
 * state.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSConfigPluginInfo : SiSListItemInfoBase
    {
        public bool? m_bIsActive;
        public SiENotifications m_eUseState;
        public string m_sPluginName;
        public string m_sVersion;
        public string m_sLicence;
        public string m_sDescription;
        public string m_sLink;
        public string m_sIconGUID;
        public bool? m_bIsDownload;
        public bool? m_bIsLink;
        public bool? m_bStartDownload;
        public bool? m_bIsInstalled;
        public string m_sToolTipText;
    }
}
