/*
 * Wraps one printer pixel size value on the shared item base; SiSStackOrderInfo holds a list of
 * these items.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPrinterPixelSizeItem : SiSItemInfoBase
    {
        public SiEPrinterPixelSize m_ePrinterPixelSize;
    }
}
