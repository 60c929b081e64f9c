/*
 * Same shape as SiSSetUIValueMsgData, but the target is picked from EValueDataObject.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSSetValueMsgData
    {
        public EValueDataObject eDataObject;
        public SiSCAIValueData ValueData;
    }
}
