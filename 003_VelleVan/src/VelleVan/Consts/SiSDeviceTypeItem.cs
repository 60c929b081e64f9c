/*
 * Wraps one device type value as a list item.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDeviceTypeItem : SiSListItemInfoBase
    {
        public SiEDeviceType m_eDeviceType;
    }
}
