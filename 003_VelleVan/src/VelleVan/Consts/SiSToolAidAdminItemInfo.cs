/*
 * Extends the tool aid item with restoration type, design mode and their combined value; all three
 * are set on their own, and nothing here keeps them in step.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSToolAidAdminItemInfo : SiSToolAidItemInfo
    {
        public SiERestorationTypeDesignModeCombination m_eCombinedType;
        public EInterfaceRestorationDesignMode m_eDesignMode;
        public EInterfaceRestorationType m_eRestorationType;
    }
}
