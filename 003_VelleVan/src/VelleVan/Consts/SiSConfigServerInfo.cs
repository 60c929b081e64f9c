/*
 * Holds one server name as a list item.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSConfigServerInfo : SiSItemInfoBase
    {
        public string m_sServerName;
    }
}
