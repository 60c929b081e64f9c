/*
 * State of the first start steps: active step index, language list, three agreement choices and a
 * region as int.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDialogFirstStartInfo : SiSItemInfoBase
    {
        public int m_iActiveStep;
        public List<SiSConfigLanguageInfo> m_aLanguageList;
        public bool m_bAcceptEula;
        public bool m_bParticipate;
        public bool m_bAcceptDisclaimer;
        public int m_iRegion;
    }
}
