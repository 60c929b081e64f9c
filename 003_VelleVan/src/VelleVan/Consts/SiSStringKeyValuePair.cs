/*
 * Serializable string pair; key and value are both null by default.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSStringKeyValuePair
    {
        public string m_sKey;
        public string m_sValue;
    }
}
