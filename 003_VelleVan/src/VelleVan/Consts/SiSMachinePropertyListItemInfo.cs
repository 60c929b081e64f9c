/*
 * One choice within a machine property's list, found by its id and shown with header and
 * description.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMachinePropertyListItemInfo : SiSListItemInfoBase
    {
        public int m_MachinePropertyListItemID;
        public string m_sDescription;
        public string m_sHeader;
    }
}
