/*
 * Two flags of an element: baseline and preparation margin.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPortalComRestorationElementFeatures
    {
        public bool m_bBaseLine;
        public bool m_bPreparationMargin;
    }
}
