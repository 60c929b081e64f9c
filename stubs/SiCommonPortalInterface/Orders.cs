// Stands in for the order classes of the portal interface: an order sent to the portal and a model received from it.
using System.Collections.Generic;

namespace SiCommonPortalInterface.PortalOrder
{
  public class SiCPortalOrder
  {
    public class SiSPortalComFileInfo
    {
      public string m_sFileName;
      public string m_sGUID;
    }

    public class SiSPortalComPatientInfo
    {
      public string m_sFirstName;
      public string m_sLastName;
      public string m_sDateOfBirth;
      public string m_sDentist;
      public string m_DentistUUID;
      public string m_sExtId;
      public string m_sPictureGUID;
      public string m_sUniqueID;
    }

    public class SiSPortalComCaseInfo
    {
      public string m_sCaseID;
    }

    public class SiSPortalComRestorationElementFeatures
    {
      public bool m_bPreparationMargin;
      public bool m_bBaseLine;
    }

    public class SiSPortalComRestorationElement
    {
      public int m_iToothNumber;
      public string m_sDesignMode;
      public string m_sRestorationType;
      public string m_sMetaInfo;
      public SiSPortalComRestorationElementFeatures m_infoFeatures;
    }

    public class SiSPortalComMaterialInfo
    {
      public string m_sCompany;
      public string m_sMaterial;
      public string m_sMaterialType;
    }

    public class SiSPortalComShadeInfo
    {
      public string m_sShadeColor;
      public string m_sShadeGuide;
    }

    public class SiSPortalComRestorationInfo
    {
      public List<SiSPortalComRestorationElement> m_lstElements;
      public SiSPortalComMaterialInfo m_material;
      public SiSPortalComShadeInfo m_shadeFinal;
      public SiSPortalComShadeInfo m_shadeStump;
      public string m_sMetaInfo;
    }

    public SiSPortalComFileInfo m_infoFile = new SiSPortalComFileInfo();
    public SiSPortalComPatientInfo m_infoPatient = new SiSPortalComPatientInfo();
    public SiSPortalComCaseInfo m_infoCase = new SiSPortalComCaseInfo();
    public string m_sFavoriteLabExternalUid;
    public string m_sTempFolder;
    public List<SiSPortalComRestorationInfo> m_lstRestorations;
    public List<string> m_lstImageAreas;
  }
}

namespace SiCommonPortalInterface.PortalReceiveOrder
{
  public class SiCPortalReceiveOrder
  {
    public class SiSPortalComCameraInfo
    {
      public string m_sCamera;
      public string m_sSerialNumber;
      public bool m_bGuidedScanning;
    }

    public class SiSPortalComSystemInfo
    {
      public int m_iCPUCount;
      public int m_iCPUSpeed;
      public string m_sFeature;
      public string m_sMachineName;
      public string m_sModelName;
      public string m_sOperatingSystem;
      public string m_sVendorName;
    }

    public class SiSPortalComConfigInfo
    {
      public SiSPortalComCameraInfo m_infoCamera;
      public SiSPortalComSystemInfo m_infoSystem;
    }

    public class SiSPortalComFileInfo
    {
      public string m_sFileName;
      public string m_sGUID;
    }

    public class SiSPortalComProductInfo
    {
      public string m_sProduct;
      public string m_sVersion;
    }

    public SiEPortal3DModelStatus m_eOrderRequest;
    public SiSPortalComConfigInfo m_infoConfig = new SiSPortalComConfigInfo();
    public SiSPortalComFileInfo m_infoFile = new SiSPortalComFileInfo();
    public SiSPortalComProductInfo m_infoProduct = new SiSPortalComProductInfo();
  }
}

// The program imports the namespaces below and calls nothing from them; each NamespaceDoc only makes its namespace exist.
namespace SiCommonPortalInterface.Localization
{
  internal static class NamespaceDoc { }
}

namespace SiCommonPortalInterface.Localization.Portal
{
  internal static class NamespaceDoc { }
}

namespace SiCommonPortalInterface.Dto.Model.ReportDataDtoSample
{
  internal static class NamespaceDoc { }
}

namespace SiCommonPortalInterface.PortalActualPatientInformation
{
  internal static class NamespaceDoc { }
}
