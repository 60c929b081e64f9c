using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSCAISetValueMsgData
    {
        public ECAIValueDataObject eDataObject;
        public SiSCAIValueData ValueData;
    }
}
