/*
 * Shade color and shade guide, used for the final and stump shades.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPortalComShadeInfo
    {
        public string m_sShadeColor;
        public string m_sShadeGuide;
    }
}
