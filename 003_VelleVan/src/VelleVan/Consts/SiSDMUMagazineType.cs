/*
 * Lists material class process groups for a magazine type together with OK and Cancel button
 * definitions and an input mode.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDMUMagazineType : SiSListItemInfoBase
    {
        public string m_sName;
        public string m_sMagazineID;
        public List<SiSMaterialClassMachiningProcessGroup> aTypeList;
        public SiSNewMillSelectionListButton OKButton;
        public SiSNewMillSelectionListButton CancelButton;
        public SiEDMUMagazineInputMode m_eInputMode;
    }
}
