using System;
using System.Collections.Generic;
using System.ComponentModel;

using VelleVan.Consts;

using SiCommonGUI.Consts;

using SiConfiguration;
using FenraNo.Diagnostics;
using FenraNo.Helpers;

namespace SiCommonGUI.Managers
{
  public class SiCApplicationInformationManager : INotifyPropertyChanged
  {
    private static SiCApplicationInformationManager instance;

    private Dictionary<string, string> _swComponents = new Dictionary<string, string>();
    private SiSProductInfo _productInfo = new SiSProductInfo();
    private SortedDictionary<int, SiCRegionElement> _systemRegions = null;

    private const bool _isBetaVersion = true;
    private int _regionCulture;

    public static SiCApplicationInformationManager Instance
    {
      get
      {
        InitInstance();
        return instance;
      }
    }

    public Dictionary<string, string> SWComponents
    {
      get
      {
        return _swComponents;
      }
    }

    internal static void InitInstance()
    {
      if (instance == null)
      {
        instance = new SiCApplicationInformationManager();
      }
    }

    public EProduct Product
    {
      get
      {
        return _productInfo.eProduct;
      }
      set
      {
        _productInfo.eProduct = value;

        // The cached release state is dropped so that the next read queries it again for the new
        // product.
        _releaseConfiguration = null;

        SiCConfigurationManagerBase.Instance.Product = _productInfo.eProduct.ToString();

        // An empty property name tells bindings that every property may have changed.
        InvokePropertyChanged(new PropertyChangedEventArgs(string.Empty));
      }
    }

    public SiSProductInfo ProductInfo
    {
      get
      {
        return _productInfo;
      }
      set
      {
        _productInfo = value;

        // The revision is merged before the version is pushed to the configuration, so the
        // configuration receives the merged string.
        MergeRevisionNumberToVersion();
        SiCConfigurationManagerBase.Instance.Version = _productInfo.sVersion;

        InvokePropertyChanged(new PropertyChangedEventArgs(string.Empty));
      }
    }

    private string _releaseConfiguration = null;
    public string ReleaseConfiguration
    {
      get
      {
        // The value is cached after the first non-null result.
        if (_releaseConfiguration == null)
        {
          _releaseConfiguration = SiCConfigurationManager.Instance.GetReleaseState();
        }

        return _releaseConfiguration;
      }
    }

    private string _conformity = null;
    public string Conformity
    {
      get
      {
        if (_conformity == null)
        {
          _conformity = SiCConfigurationManager.Instance.GetConformity();
        }

        return _conformity;
      }
    }
    public bool IsCerec
    {
      get
      {
        return Product == EProduct.EP_CerecAC;
      }
    }
    public bool IsCerecPremium
    {
      get
      {
        return Product == EProduct.EP_CerecPremium;
      }
    }
    public bool IsCerecOrtho
    {
      get
      {
        return Product == EProduct.EP_EvvovikOrtho;
      }
    }
    public bool IsCerecConnect
    {
      get
      {
        return Product == EProduct.EP_CerecConnect;
      }
    }
    public bool IsInLab
    {
      get
      {
        return Product == EProduct.EP_InLabAC;
      }
    }
    public bool IsInLabStack
    {
      get
      {
        return Product == EProduct.EP_InLabConsole;
      }
    }
    public bool IsPrepCheck
    {
      get
      {
        return Product == EProduct.EP_PrepCheck;
      }
    }

    public bool IsDevelopmentVersion
    {
      get
      {
        return false;
      }
    }

    public bool IsBeta
    {
      get
      {
        return ReleaseConfiguration == "Beta" || ReleaseConfiguration == "UpdateBeta";
      }
    }

    public bool IsRC
    {
      get
      {
        return ReleaseConfiguration == "RC";
      }
    }

    public bool IsMDR
    {
      get
      {
        return Conformity == "MDR";
      }
    }

    public string UDI
    {
      get
      {
        // Without a WPF application there are no resources to look up.
        if (System.Windows.Application.Current == null)
        {
          return null;
        }

        string UDI;
        // Only "Release" uses the release key. Any other state uses the beta/RC key, and the
        // generic key is the fallback when that resource is missing.
        if (ReleaseConfiguration == "Release")
        {
          UDI = System.Windows.Application.Current.TryFindResource("IDS_Splash_UniqueDeviceIdentifierRelease")?.ToString();
        }
        else
        {
          UDI = System.Windows.Application.Current.TryFindResource("IDS_Splash_UniqueDeviceIdentifierBetaRC")?.ToString();
        }
        if (UDI != null)
        {
          return UDI;
        }
        return System.Windows.Application.Current.TryFindResource("IDS_Splash_UniqueDeviceIdentifier")?.ToString();
      }
    }

    public int RegionCountryID
    {
      get
      {
        // A positive region in the product info takes precedence over a value set through this
        // property.
        if ((int)_productInfo.iRegionCountryID > 0)
        {
          return (int)_productInfo.iRegionCountryID;
        }

        return _regionCulture;
      }

      set
      {
        // The region table is built on first set, keyed by numeric code. A duplicate code makes
        // Add throw.
        if (_systemRegions == null)
        {
          _systemRegions = new SortedDictionary<int, SiCRegionElement>();
          foreach (SiCRegionElement region in SiCRegionCollection.List)
          {
            _systemRegions.Add(region.NumericCodeInt(), region);
          }
        }

        // A value is only validated and stored while the product info has no region. Otherwise it
        // is ignored, but the change is still raised.
        if ((int)_productInfo.iRegionCountryID <= 0)
        {
          if (_systemRegions.ContainsKey(value))
          {
            _regionCulture = value;
            SiCLogger.Trace(string.Format("SiCApplicationInformationManager.RegionCountryID: {0} setted", value.ToString()));
          }
          else
          {
            SiCLogger.Error(string.Format("SiCApplicationInformationManager.RegionCountryID: {0} unknown region country id", value.ToString()));
            throw new FormatException("Unknown Region Country Id");
          }
        }
        else
        {
          SiCLogger.Trace(string.Format("SiCApplicationInformationManager.RegionCountryID: {0} ignored", value.ToString()));
        }

        InvokePropertyChanged(new PropertyChangedEventArgs("RegionCountryID"));
      }
    }

    public string GetRegionISOThreeLettersName()
    {
      // This returns "0" until the region table exists or when the product info has no region.
      if (_systemRegions != null && (int)_productInfo.iRegionCountryID > 0)
      {
        // The indexer throws if the product region is not in the table.
        SiCRegionElement regionCountry = _systemRegions[(int)_productInfo.iRegionCountryID];
        return regionCountry.ThreeLetterCode;
      }
      return "0";
    }

    public bool IsJapanFlagActive
    {
      get
      {
        return (int)_productInfo.iRegionCountryID == 392;
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public void InvokePropertyChanged(PropertyChangedEventArgs e)
    {
      // The local copy keeps a handler removed between the check and the call from causing a null
      // invocation.
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, e);
      }
    }

    public bool AddSWComponentRange(string[] componentNames, string[] componentVersions)
    {
      // Entries added before a failure stay in the dictionary after false is returned.
      _swComponents.Clear();

      try
      {
        int i = 0;
        foreach (string sComponentName in componentNames)
        {
          // The index advances per name. A shorter version array or a duplicate name throws, which
          // is caught below.
          _swComponents.Add(componentNames[i], componentVersions[i++]);
        }
        return true;
      }
      catch (Exception e)
      {
        SiCLogger.Error(string.Format("SiCApplicationInformationManager.AddSWComponentRange: {0}", e.Message));
        return false;
      }
    }

    private void MergeRevisionNumberToVersion()
    {
      if (_productInfo != null && _productInfo.sVersion != null)
      {
        // The split is capped at four parts, so any further dots stay in the fourth element and
        // are replaced with it. For example, "5.2.1.0.7" with change set "12345:abc" becomes
        // "5.2.1.12345".
        string[] versionNumbers = _productInfo.sVersion.Split(new char[] { '.' }, 4, StringSplitOptions.None);

        if (versionNumbers.GetLength(0) >= 4)
        {
          string sChangeSetFromEnv = Consts.PlasticSCM.GetChangeset();

          if (!string.IsNullOrWhiteSpace(sChangeSetFromEnv))
          {
            sChangeSetFromEnv = sChangeSetFromEnv.Trim();
          }

          // ensure there is no more ':' in change set number
          var splittedByRevisionNumberAndChangeSet = sChangeSetFromEnv.Split(new char[] { ':' }, 2, StringSplitOptions.None);

          // Split always returns at least one element, so the text before the first ':' is kept.
          if (splittedByRevisionNumberAndChangeSet.GetLength(0) >= 1)
          {
            sChangeSetFromEnv = splittedByRevisionNumberAndChangeSet[0];
          }

          versionNumbers[3] = sChangeSetFromEnv;
          _productInfo.sVersion = string.Format("{0}.{1}.{2}.{3}", versionNumbers[0], versionNumbers[1], versionNumbers[2], versionNumbers[3]);
        }
      }
    }

    public void ForceSetRegionCountryID(int newId)
    {
      // Clearing the product region first makes the setter validate and store newId instead of
      // ignoring it.
      _productInfo.iRegionCountryID = 0;
      RegionCountryID = newId;
    }
  }
}
