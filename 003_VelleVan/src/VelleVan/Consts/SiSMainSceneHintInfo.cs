/*
 * A list item naming one hint of the main scene by hint id and hint type.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMainSceneHintInfo : SiSListItemInfoBase
    {
        public SiEHintId m_eHintId;
        public SiEHintType m_eHintType;
    }
}
