/*
 * File name and GUID string, held by both portal orders and received orders.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPortalComFileInfo
    {
        public string m_sFileName;
        public string m_sGUID;
    }
}
