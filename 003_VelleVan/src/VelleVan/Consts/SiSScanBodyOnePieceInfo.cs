/*
 * List entry for a one-piece scan body, given by its numeric ID and its name.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSScanBodyOnePieceInfo : SiSListItemInfoBase
    {
        public string m_sScanBodyName;
        public uint m_uiScanBodyID;
    }
}
