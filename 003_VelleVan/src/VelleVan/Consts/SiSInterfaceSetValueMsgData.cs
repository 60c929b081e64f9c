/*
 * Pairs a data object selector with the value data for it; with no base class it carries no flags.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSInterfaceSetValueMsgData
    {
        public EInterfaceValueDataObject eDataObject;
        public SiSCAIValueData ValueData;
    }
}
