/*
 * A serializable list item holds an area type, a GUID string and an integer calculation progress.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSAcqAreaCalculationInfo : SiSListItemInfoBase
    {
        public ECAIAreaType m_eAreaType;
        public string m_sGUID;
        public int m_iCalculationProgress;
    }
}
