/*
 * Carries machines and machine properties, with a command for each list and an int command id.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSConfigGenericMachinesInfo : SiSItemInfoBase
    {
        public List<SiSMachineInfo> m_Machines;
        public List<SiSMachinePropertyInfo> m_MachineProperties;
        public SiEGenericMachinesCommand m_eMachineCommand;
        public int m_CommandID;
        public SiEGenericMachinesCommand m_eMachinePropertyCommand;
    }
}
