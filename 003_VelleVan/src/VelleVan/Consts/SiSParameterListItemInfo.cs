/*
 * Parameter list item with a unique ID and resource keys for its image and text.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSParameterListItemInfo : SiSListItemInfoBase
    {
        public string m_sImageResourceKey;
        public string m_sTextResourceKey;
        public string m_sUniqueID;
    }
}
