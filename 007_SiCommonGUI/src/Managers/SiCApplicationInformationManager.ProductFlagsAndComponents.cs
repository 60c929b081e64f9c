using VelleVan.Consts;
using FenraNo.Diagnostics;
using FenraNo.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Manager class for application information information. Also SDK Revision, manufacturing 
    /// article and software components information can be get/set with this manager
    /// </summary>
    public partial class SiCApplicationInformationManager : INotifyPropertyChanged   
    {
        private static SiCApplicationInformationManager instance = null;

        private Dictionary<string, string> _swComponents = new Dictionary<string, string>();
        private SiSProductInfo _productInfo = new SiSProductInfo();
        /// <summary>
        /// Lookup from numeric region code to region. It stays null until RegionCountryID is first
        /// assigned.
        /// </summary>
        private SortedDictionary<int, SiCRegionElement> _systemRegions = null;
        private const bool _isBetaVersion = true;
        private int _regionCulture;
        private string _releaseConfiguration;

        /// <summary>
        /// Singleton like access to the manager
        /// </summary>
        public static SiCApplicationInformationManager Instance
        {
            get { InitInstance(); return instance; }
        }

        /// <summary>
        /// Property to get Software components name/version pair
        /// </summary>
        public Dictionary<string, string> SWComponents 
        {
            get { return _swComponents; }
        }

        /// <summary>
        /// Instance Initialization
        /// </summary>
        internal static void InitInstance()
        {
            if (instance == null)
            {
                instance = new SiCApplicationInformationManager();
            }

        }

        public string ReleaseConfiguration
        {
            get
            {
                // Cached after the first lookup and cleared only when Product is set. A null
                // result is queried again on each read.
                if (_releaseConfiguration == null)
                {
                    _releaseConfiguration = SiCConfigurationManager.Instance.GetReleaseState();
                }

                return _releaseConfiguration;
            }
        }

        /// <summary>
        /// Helper property to get if application product is CEREC (booth, desktop or connect)
        /// </summary>
        public bool IsCerec
        {
            get
            {
                return Product == EProduct.P_CEREC;
            }
        }

        /// <summary>
        /// Helper property to get if application product is CEREC Premium
        /// </summary>
        public bool IsCerecPremium
        {
            get
            {
                return Product == EProduct.P_CEREC_PREMIUM;
            }
        }

        /// <summary>
        /// Helper property to get if application product is CEREC Premium Stack
        /// </summary>
        public bool IsCerecPremiumStack
        {
            get
            {
                return Product == EProduct.P_CEREC_PREMIUM_STACK;
            }
        }

        /// <summary>
        /// Helper property to get if application product is CEREC Ortho
        /// </summary>
        public bool IsCerecOrtho
        {
            get
            {
                return Product == EProduct.P_CEREC_ORTHO;
            }
        }
        /// <summary>
        /// Helper property to get if application product is CEREC Connect
        /// </summary>
        public bool IsCerecConnect
        {
            get
            {
                return Product == EProduct.P_CONNECT;
            }
        }

        /// <summary>
        /// Helper property to get if application product is InLab
        /// </summary>
        public bool IsInLab
        {
            get
            {
                return Product == EProduct.P_INLAB;
            }
        }

        /// <summary>
        /// Helper property to get if application product is InLab Stack
        /// </summary>
        public bool IsInLabStack
        {
            get
            {
                return Product == EProduct.P_INLAB_STACK;
            }
        }

        /// <summary>
        /// Property for indicate if the application version is in development
        /// </summary>
        public bool IsDevelopmentVersion
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Property for indicate if the application version is a beta version
        /// </summary>
        public bool IsBeta
        {
            get
            {
                // Exact, case-sensitive comparison with the release state string.
                return ReleaseConfiguration == "Beta" || ReleaseConfiguration == "UpdateBeta";
            }
        }

        /// <summary>
        /// Property for indicate if the application version is a Release Candidate version
        /// </summary>
        public bool IsRC
        {
            get
            {
                return ReleaseConfiguration == "RC";
            }
        }

        public string UDI
        {
            get
            {
                // Returns null when no WPF application is running, for example in tests or tools.
                if (Application.Current == null)
                {
                    return null;
                }

                string udi;
                // A Release build reads the release identifier and every other state reads the
                // Beta/RC one. When that resource is missing, the generic identifier resource is
                // used.
                if (ReleaseConfiguration == "Release")
                {
                    udi = Application.Current.TryFindResource("IDS_Splash_UniqueDeviceIdentifierRelease")?.ToString();
                }
                else
                {
                    udi = Application.Current.TryFindResource("IDS_Splash_UniqueDeviceIdentifierBetaRC")?.ToString();
                }

                if (udi != null)
                {
                    return udi;
                }

                return Application.Current.TryFindResource("IDS_Splash_UniqueDeviceIdentifier")?.ToString();
            }
        }

        public string GetRegionISOThreeLettersName()
        {
            // Returns "0" until the lookup exists, which requires a prior RegionCountryID
            // assignment, and while the product region is not positive. A product region missing
            // from the lookup throws KeyNotFoundException.
            if (_systemRegions != null && (int)_productInfo.iRegionCountryID > 0)
            {
                SiCRegionElement region = _systemRegions[(int)_productInfo.iRegionCountryID];
                return region.ThreeLetterCode;
            }
            return "0";
        }

        public bool IsJapanFlagActive 
        {
            get { return (int)_productInfo.iRegionCountryID == 392; }
        }

        /// <summary>
        /// Add a complete range of software components to the dictionary
        /// </summary>
        /// <param name="componentNames">Array with software component names</param>
        /// <param name="componentVersions">Array with software component versions</param>
        /// <returns>Success</returns>
        public bool AddSWComponentRange(string[] componentNames, string[] componentVersions)
        {
            // Existing entries are cleared before the new ones are added. On failure, such as a
            // duplicate name or fewer versions than names, the error is logged, false is returned,
            // and the entries added so far remain.
            _swComponents.Clear();
            try
            {
                int itemCount = 0;
                foreach (var item in componentNames)
                {
                    _swComponents.Add(componentNames[itemCount], componentVersions[itemCount++]);
                }
                return true;
            }
            catch (Exception ex)
            {
                SiCLogger.Error($"SiCApplicationInformationManager.AddSWComponentRange: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Merge revision number obtained from SiCConfigurationManager to version number inserted in Product Info XML
        /// </summary>
        private void MergeRevisionNumberToVersion()
        {
            if (_productInfo != null && _productInfo.sVersion != null)
            {
                // The count of 4 keeps any extra parts in the last element, so "1.2.3.4.5" gives
                // "4.5" as the fourth part, and that part is then replaced entirely. Versions with
                // fewer than four parts are left unchanged.
                var splittedProductInfoVersion = _productInfo.sVersion.Split(new char[] { '.' }, 4, StringSplitOptions.None);
                if (splittedProductInfoVersion.GetLength(0) >= 4)
                {
                    var changeSet = Consts.PlasticSCM.GetChangeset();

                    if (!string.IsNullOrWhiteSpace(changeSet))
                    {
                        changeSet = changeSet.Trim();
                    }

                    var splittedChangeSet = changeSet.Split(new char[] { ':' }, 2, StringSplitOptions.None);
                    if (splittedChangeSet.GetLength(0) >= 1)
                    {
                        changeSet = splittedChangeSet[0];
                    }
                    splittedProductInfoVersion[3] = changeSet;
                    
                    _productInfo.sVersion = string.Format("{0}.{1}.{2}.{3}", splittedProductInfoVersion[0], splittedProductInfoVersion[1],
                        splittedProductInfoVersion[2], splittedProductInfoVersion[3]);
                }
            }
        }

        public void ForceSetRegionCountryID(int newId)
        {
            // The product region is reset first because the setter ignores the new value while the
            // product region is positive. After the reset, newId is validated against the known
            // regions.
            _productInfo.iRegionCountryID = ERegion.R_UNDEFINED;
            RegionCountryID = newId;
        }

        /// <summary>
        /// OnPropertyChanged event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
