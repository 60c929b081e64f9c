/*
 * One restoration element for a tooth number, with design mode, type and meta info as strings, and
 * a features object created along with it.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPortalComRestorationElement
    {
        public SiSPortalComRestorationElementFeatures m_infoFeatures = new SiSPortalComRestorationElementFeatures();
        public int m_iToothNumber;
        public string m_sDesignMode;
        public string m_sMetaInfo;
        public string m_sRestorationType;
    }
}
