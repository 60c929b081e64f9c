/*
 * Camera part of SiSPortalComConfigInfo: camera name, serial number and a guided scanning flag.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPortalComCameraInfo
    {
        public bool m_bGuidedScanning;
        public string m_sCamera;
        public string m_sSerialNumber;
    }
}
