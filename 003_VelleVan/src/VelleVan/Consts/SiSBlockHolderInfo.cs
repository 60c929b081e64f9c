using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// A block holder (multi block adapter) and its usage.
    /// </summary>
    [Serializable]
    public class SiSBlockHolderInfo
    {
        public SiEMultiBlockAdapterType eBlockHolderType;
        public List<SiSBlockHolderUsage> aBlockHolderUsage;
        public uint uiBlockHolderFlags;
    }
}
