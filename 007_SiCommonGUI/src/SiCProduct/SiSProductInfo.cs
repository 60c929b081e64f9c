/*
 * Holds identifying data for one product: its kind, display name, version and culture/region
 * settings. When no explicit name is stored, the name is derived from the product kind.
 */
using System;

namespace SiCommonGUI.SiCProduct
{
    /// <summary>
    /// Each kind has its own small integer, and 0 means unknown.
    /// </summary>
    public enum EProduct
    {
        ePROD_Unknown = 0,
        ePROD_OraCheck = 0x1,
        ePROD_PFD = 0x2,
        ePROD_PrepCheck = 0x3,
        ePROD_FEM = 0x4,
        ePROD_GM = 0x5,
        ePROD_SPD = 0x6
    }

    public class SiSProductInfo
    {
        public EProduct eProduct;
        private string sProductName;
        public string sVersion;
        public string sCulture;
        public int iCultureLCID;
        public int iFeatureCultureLCID;
        public int iRegionCountryID;

        public SiSProductInfo()
        {
            eProduct = EProduct.ePROD_Unknown;
            // An empty name makes sName fall back to the name for the product kind, so reading
            // sName on a default instance throws.
            sProductName = "";
        }

        public SiSProductInfo(EProduct Product, string rName, string rVersion)
        {
            eProduct = Product;
            // Assigned through the property, so an empty rName still falls back, while a null
            // rName is stored and later returned as null.
            sName = rName;
            sVersion = rVersion;
        }

        public SiSProductInfo(EProduct Product, string rName, string rVersion, string rCulture, int iLCID, int iCountryID)
        {
            eProduct = Product;
            sName = rName;
            sVersion = rVersion;
            sCulture = rCulture;
            iCultureLCID = iLCID;
            // iFeatureCultureLCID is not set by any constructor and stays 0 unless assigned
            // directly.
            iRegionCountryID = iCountryID;
        }

        public string sName
        {
            get
            {
                // Only an exactly empty stored name triggers the fallback; for example ePROD_FEM
                // with "" returns "inLabCheck".
                if (sProductName == "")
                {
                    switch (eProduct)
                    {
                        case EProduct.ePROD_OraCheck: return "OraCheck";
                        case EProduct.ePROD_PrepCheck: return "prepCheck";
                        case EProduct.ePROD_PFD: return "inLabPartialFramework";
                        case EProduct.ePROD_FEM: return "inLabCheck";
                        case EProduct.ePROD_GM: return "inLabModel";
                        case EProduct.ePROD_SPD: return "inLabSplint";
                        // Reached for ePROD_Unknown or any cast value outside 1 to 6.
                        default: throw new ApplicationException("Application Name not defined !");
                    }
                };
                return sProductName;
            }
            set { sProductName = value; }
        }
    }
}
