using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// A value (ValueData) that the GUI sends for the acquisition object eDataObject.
    /// </summary>
    [Serializable]
    public class SiSCAISetValueResponse : SiSItemInfoBase
    {
        public ECAIValueDataObject eDataObject;
        public SiSCAIValueData ValueData;
    }
}
