using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// A value (ValueData) that the core sets on the acquisition object eDataObject.
    /// </summary>
    [Serializable]
    public class SCAISetValueMsgData : SiSItemInfoBase
    {
        public ECAIValueDataObject eDataObject;
        public SiSCAIValueData ValueData;
    }
}
