/*
 * A serializable argument holds a string value and a flag marking it as a resource key.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSArgumentData
    {
        public string m_sValue;
        public bool m_bIsResourceKey;
    }
}
