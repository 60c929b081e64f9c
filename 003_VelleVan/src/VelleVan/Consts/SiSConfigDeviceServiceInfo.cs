/*
 * Groups the service items of one device type into a single list item.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSConfigDeviceServiceInfo : SiSListItemInfoBase
    {
        public SiEDeviceType m_eDeviceType;
        public List<SiSConfigDeviceServiceItemInfo> m_aServiceListe;
    }
}
