/*
 * List entry pairing a restoration type with a tooth number on the shared list item base.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSRestorationTypeInfo : SiSListItemInfoBase
    {
        public EInterfaceRestorationType eType;
        public int m_nToothNumber;
    }
}
