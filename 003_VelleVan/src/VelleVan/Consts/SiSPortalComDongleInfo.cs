/*
 * One dongle entry of SiSPortalComConfigInfo, identified by a GUID string.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPortalComDongleInfo
    {
        public string m_sGUID;
    }
}
