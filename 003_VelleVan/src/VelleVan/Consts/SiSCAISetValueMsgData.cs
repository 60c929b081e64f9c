/*
 * A serializable item names a value data object and gives the value for it.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSCAISetValueMsgData : SiSItemInfoBase
    {
        public ECAIValueDataObject eDataObject;
        public SiSCAIValueData ValueData;
    }
}
