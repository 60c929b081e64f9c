/*
 * Summary of one magazine as a list item: the magazine, its change mode, a title and main and
 * additional instruction texts.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMagazineSummary : SiSListItemInfoBase
    {
        public SiSDMUMagazine aMagazine;
        public EMagazineChangeMode m_eMagazineMode;
        public string m_sAdditionalInstruction;
        public string m_sMainInstruction;
        public string m_sTitle;
    }
}
