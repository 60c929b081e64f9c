using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// The product the core runs: its kind, name, version and the region it is set up for.
    /// </summary>
    [Serializable]
    public class SiSProductInfo
    {
        public EProduct eProduct;
        public string sName;
        public string sVersion;
        public ERegion iRegionCountryID;
    }
}
