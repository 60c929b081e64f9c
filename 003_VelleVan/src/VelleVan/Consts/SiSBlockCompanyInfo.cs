/*
 * A serializable list item describes a block company: name, numeric ID, image ID, material name,
 * processing mode and two checkbox flags that may stay null.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSBlockCompanyInfo : SiSListItemInfoBase
    {
        public string m_Name;
        public uint m_uiID;
        public string m_ImageID;
        public bool? m_tsShowCheckbox;
        public bool? m_tsIsChecked;
        public string m_MaterialName;
        public EProcessingMode eProcessingMode;
    }
}
