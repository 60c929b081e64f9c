/*
 * One property with its string value, plus a flag named bUpdateFirst.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSSystemInformationManagerData
    {
        public bool bUpdateFirst;
        public string sProperty;
        public string sValue;
    }
}
