/*
 * One language entry: a language string and its native name.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSConfigLanguageInfo : SiSListItemInfoBase
    {
        public string m_sLanguage;
        public string m_sLanguageNativeName;
    }
}
