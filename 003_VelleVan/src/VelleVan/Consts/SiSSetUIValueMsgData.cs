/*
 * Message naming a UI value by eUIValue and carrying its data in a SiSCAIValueData.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSSetUIValueMsgData
    {
        public eUIValue eDataObject;
        public SiSCAIValueData ValueData;
    }
}
