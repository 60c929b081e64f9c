/*
 * Holds the running product's identity, product info, conformity and region for the GUI, and
 * raises PropertyChanged when they change. Setting Product or ProductInfo also pushes the product
 * name or version into the shared configuration manager and raises a change with an empty name,
 * which tells bindings that every property changed. RegionCountryID prefers the region in the
 * product info and falls back to a separately set value, which is checked against the known
 * regions.
 */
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
  public partial class SiCApplicationInformationManager : INotifyPropertyChanged
  {
    public EProduct Product
    {
      get
      {
        return _productInfo.eProduct;
      }
      set
      {
        _productInfo.eProduct = value;

        // Dropped so a release configuration cached for the previous product is not kept.
        _releaseConfiguration = null;

        SiCConfigurationManagerBase.Instance.Product = _productInfo.eProduct.ToString();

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

        // Merged first so the version handed to the configuration manager already includes the
        // revision.
        MergeRevisionNumberToVersion();
        SiCConfigurationManagerBase.Instance.Version = _productInfo.sVersion;

        InvokePropertyChanged(new PropertyChangedEventArgs(string.Empty));
      }
    }

    private string _conformity = null;
    public string Conformity
    {
      get
      {
        // Loaded on first read only; a null result leaves it unloaded, so it is asked for again
        // next time.
        if (_conformity == null)
        {
          _conformity = SiCConfigurationManager.Instance.GetConformity();
        }

        return _conformity;
      }
    }
    public bool IsPrepCheck
    {
      get
      {
        return Product == EProduct.EP_PrepCheck;
      }
    }

    public bool IsMDR
    {
      get
      {
        return Conformity == "MDR";
      }
    }

    public int RegionCountryID
    {
      get
      {
        // A positive id in the product info wins; zero or negative falls back to the setter's
        // stored value.
        if ((int)_productInfo.iRegionCountryID > 0)
        {
          return (int)_productInfo.iRegionCountryID;
        }

        return _regionCulture;
      }

      set
      {
        // Built once, keyed by each region's numeric code; Add throws if two regions share a code.
        if (_systemRegions == null)
        {
          _systemRegions = new SortedDictionary<int, SiCRegionElement>();
          foreach (SiCRegionElement region in SiCRegionCollection.List)
          {
            _systemRegions.Add(region.NumericCodeInt(), region);
          }
        }

        // A value is only validated and stored while the product info has no region. Otherwise it
        // is ignored, but the change is still raised. R_UNDEFINED is no region yet, which the main
        // window reports.
        if ((int)_productInfo.iRegionCountryID <= 0)
        {
          if (value == (int)ERegion.R_UNDEFINED || _systemRegions.ContainsKey(value))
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

    public void InvokePropertyChanged(PropertyChangedEventArgs e)
    {
      // Copied to a local so a handler removed between the null check and the call cannot cause a
      // null dereference.
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, e);
      }
    }
  }
}
