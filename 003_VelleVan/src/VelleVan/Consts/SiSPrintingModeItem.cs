/*
 * Wraps one printing mode value on the shared item base; SiSStackOrderInfo holds a list of these
 * items.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPrintingModeItem : SiSItemInfoBase
    {
        public SiEPrintingMode m_ePrintingMode;
    }
}
