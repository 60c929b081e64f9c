/*
 * Portal configuration: a new object starts with camera and system info already created, while the
 * dongle list and the type string start null.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPortalComConfigInfo
    {
        public SiSPortalComCameraInfo m_infoCamera = new SiSPortalComCameraInfo();
        public SiSPortalComSystemInfo m_infoSystem = new SiSPortalComSystemInfo();
        public List<SiSPortalComDongleInfo> m_lstInfoDongle;
        public string m_sACType;
    }
}
