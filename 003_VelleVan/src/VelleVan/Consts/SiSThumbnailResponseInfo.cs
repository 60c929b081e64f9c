/*
 * Reply about a thumbnail: its GUID, the destination area and the selection type.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSThumbnailResponseInfo
    {
        public ECAIAreaType m_eDestinationArea;
        public SiEThumbnailSelectionType m_eSelectionType;
        public string m_sGUID;
    }
}
