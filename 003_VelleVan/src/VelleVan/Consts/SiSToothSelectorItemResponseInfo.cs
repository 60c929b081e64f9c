/*
 * Reply from the tooth selector: a response type with the tooth range and the element and bridge
 * IDs; it uses the same int start and stop fields as SiSToothSelectorItemInfo.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSToothSelectorItemResponseInfo
    {
        public SiEResponseType m_eResponseType;
        public int m_nStartTooth;
        public int m_nStopTooth;
        public string m_sRestorationElementID;
        public string m_sBridgeID;
    }
}
