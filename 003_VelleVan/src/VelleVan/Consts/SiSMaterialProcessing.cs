/*
 * A list item whose only own field is a processing mode.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMaterialProcessing : SiSListItemInfoBase
    {
        public EProcessingMode eProcessingMode;
    }
}
