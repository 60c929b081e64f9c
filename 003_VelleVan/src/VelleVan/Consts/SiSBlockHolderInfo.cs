using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// A block holder (multi block adapter): its type, its state flags and its usage.
    /// </summary>
    [Serializable]
    public class SiSBlockHolderInfo
    {
        public SiEMultiBlockAdapterType eBlockHolderType;
        /// <summary>
        /// Bits of SiEBlockHolderFlags.
        /// </summary>
        public uint uiBlockHolderFlags;
        public List<SiSBlockHolderUsage> aBlockHolderUsage;
    }
}
