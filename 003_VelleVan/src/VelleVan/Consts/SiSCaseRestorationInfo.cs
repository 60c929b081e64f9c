/*
 * Summarizes a restoration for a case list entry: material name, device name and its restoration
 * elements.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSCaseRestorationInfo : SiSItemInfoBase
    {
        public string m_sMaterialName;
        public string m_sDeviceName;
        public List<SiSRestorationElement> m_aRestorationElementList;
    }
}
