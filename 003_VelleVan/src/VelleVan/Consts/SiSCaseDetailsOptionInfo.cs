/*
 * A serializable list item describes a case-details option: its tool aid function, two sub-content
 * flags that may stay null, and a disabled message.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSCaseDetailsOptionInfo : SiSListItemInfoBase
    {
        public SiEToolAidFunction m_eToolAidFunction;
        public bool? m_tsHasSubContent;
        public bool? m_tsIsSubContentChecked;
        public string m_sDisabledMessage;
    }
}
