/*
 * List item pairing a multi-unit abutment's display name with its numeric ID.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMultiUnitAbutmentInfo : SiSListItemInfoBase
    {
        public string m_sMultiUnitAbutmentName;
        public uint m_uiMultiUnitAbutmentID;
    }
}
