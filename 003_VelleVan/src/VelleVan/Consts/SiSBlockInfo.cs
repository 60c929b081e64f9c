using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSBlockInfo : SiSListItemInfoBase
    {
        public int nID;
        public string sName;
        public string sBlockCompanyName;
        public string sBlockMaterialName;
        public int nAttrs;
        public string sImageID;
        /// <summary>
        /// -1 means "not sent": the view keeps its icon.
        /// </summary>
        public SiEBlockStatusIcon eStatusIcon = (SiEBlockStatusIcon)(-1);
        public bool? m_tsShowCheckbox;
        public bool? m_tsIsChecked;
        public bool? tsShowCheckbox;
        public bool? m_isRonde;
        public bool? m_isCompactViewItem;
        public bool? m_tsIsBlockImageVisible;

        /// <summary>
        /// Every field is a value or a string, so a memberwise copy shares nothing with this one.
        /// </summary>
        public SiSBlockInfo DeepCopy()
        {
            return (SiSBlockInfo)MemberwiseClone();
        }
    }
}
