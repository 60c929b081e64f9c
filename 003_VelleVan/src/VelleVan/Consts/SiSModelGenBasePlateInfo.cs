/*
 * List item naming one base plate type for model generation.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSModelGenBasePlateInfo : SiSListItemInfoBase
    {
        public SiEInterfaceModelGenBaseplate m_ePlateType;
    }
}
