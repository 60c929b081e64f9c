/*
 * One machine property in a list: its id, the control type and dialog type used for it, header,
 * description, dialog filter and input text, a value range, a selected list item id and child
 * entries of type SiSMachinePropertyListItemInfo.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMachinePropertyInfo : SiSListItemInfoBase
    {
        public SiEMachineControlType m_eControlType;
        public SiEMachinePropertyDialogType m_eDialogType;
        public List<SiSMachinePropertyListItemInfo> m_ListItems;
        public int m_MachinePropertyID;
        public SiSRangeInfo m_rangeInfo;
        public string m_sDescription;
        public string m_sDialogFilter;
        public string m_sHeader;
        public string m_sInputText;
        public int m_ListItemID;
    }
}
