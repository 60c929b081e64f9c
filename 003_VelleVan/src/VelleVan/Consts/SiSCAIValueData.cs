/*
 * A serializable value holder in which uiDataTypes tags the field that holds the value. Tag 4,
 * SiEValueDataObjectType's boolean, goes with bVal.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSCAIValueData
    {
        public uint uiDataTypes;
        public string sVal;
        public bool bVal;
        public double dVal;
        public int iVal;
        public bool? tsVal;
    }
}
