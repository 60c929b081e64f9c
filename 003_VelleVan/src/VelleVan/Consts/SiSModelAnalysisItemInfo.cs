/*
 * List item for model analysis with its item type, title and help text.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSModelAnalysisItemInfo : SiSListItemInfoBase
    {
        public SiEModelAnalysisItemType m_eItemType;
        public string m_sHelpText;
        public string m_sTitle;
    }
}
