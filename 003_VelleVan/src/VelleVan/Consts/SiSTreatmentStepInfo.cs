/*
 * One treatment step on the shared list item base: step number, type, addon icon and tooltip, with
 * a nested item for each jaw, so each jaw carries its own item state.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSTreatmentStepInfo : SiSListItemInfoBase
    {
        public SiEAddonIconType m_eAddon;
        public SiETreatmentStepType m_eTreatmentStepType;
        public int m_iStepNumber;
        public SiSItemInfoBase m_lowerJaw;
        public string m_sToolTip;
        public SiSItemInfoBase m_upperJaw;
    }
}
