/*
 * A group name with its color held as a hex RGB string.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMaterialClassMachiningProcessGroup : SiSItemInfoBase
    {
        public string m_sColorHEXRGB;
        public string m_sGroupName;
    }
}
