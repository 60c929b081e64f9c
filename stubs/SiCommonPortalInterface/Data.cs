// Stands in for the data classes of the portal interface: what the program and the portal clients exchange.
using System.Collections.Generic;
using System.Windows.Media;

namespace SiCommonPortalInterface
{
  public class SiCPortalControlData
  {
    public enum SiEPortalClientModus
    {
      SI_MODUS_CONNECT, SI_MODUS_WORK, SI_MODUS_SINGLE_SESSION, SI_MODUS_SWITCH_NOCOMMAND,
      SI_MODUS_ORDER_EXTERNAL_OPPOSING, SI_MODUS_COMMAND_LINE, SI_MODUS_MODIFY3D, SI_MODUS_ORDER_EXTERNAL_ARCH,
      SI_MODUS_INVALID
    }

    public class SiSPortalComProductInfo
    {
      public string m_sProduct;
      public string m_sVersion;
    }

    public class SiSPortalGuiConfigurationInfo
    {
      public string m_sDownloadFolderAssembly;
      public string m_sWebServiceURL;
      public string m_sSecurityIdentity;
      public string m_sUpdateServiceURL;
      public SiEPortalClientModus m_ePortalClientModus;
      public bool m_bUpdateForbidden;
    }

    public class SiSPortalComDongleInfo
    {
      public string m_sGUID;
    }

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
      public string m_sHWInfoVendor;
      public string m_sHWInfoName;
      public string m_sHWInfoVersion;
      public string m_sHWInfoIdentifyingNumber;
    }

    public class SiSPortalComConfigInfo
    {
      public SiSPortalComCameraInfo m_infoCamera = new SiSPortalComCameraInfo();
      public SiSPortalComSystemInfo m_infoSystem = new SiSPortalComSystemInfo();
      public string m_sACType;
      public List<SiSPortalComDongleInfo> m_lstInfoDongle = new List<SiSPortalComDongleInfo>();
    }

    public class SiSPortalGuiLoginInfo
    {
      public string m_sCredentialsBlob;
    }

    public string m_sPortalClientId;
    public VelleVan.Consts.SiEPortalManagerSessionType m_ePortalManagerSessionType;
    public SiSPortalGuiConfigurationInfo m_infoConfigGui = new SiSPortalGuiConfigurationInfo();
    public SiSPortalComConfigInfo m_infoConfig = new SiSPortalComConfigInfo();
    public SiSPortalComProductInfo m_infoProduct = new SiSPortalComProductInfo();
    public SiSPortalGuiLoginInfo m_guiLogininfo = new SiSPortalGuiLoginInfo();
  }

  public class SiCPortalEnvironmentData
  {
    public enum SiEPortalOdontogramType
    {
      SI_PORTAL_ODONTOGRAM_MODE_FDI, SI_PORTAL_ODONTOGRAM_MODE_UNIVERSAL
    }

    public string m_sIgnorestring;
    public string m_sCulture;
    public SiEPortalOdontogramType Odontogram { get; set; }
  }

  public class SiSPortalMessageBoxData
  {
    public enum EPortalMessageBoxFlags
    {
      SI_MESSAGE_FLAGS_CRITICAL, SI_MESSAGE_FLAGS_HIDE_TIMEOUT, SI_MESSAGE_FLAGS_QUESTIONMARK,
      SI_MESSAGE_FLAGS_SERIOUS, SI_MESSAGE_FLAGS_TIMEOUT, SI_MESSAGE_FLAGS_WARNING
    }

    public enum EPortalMessageBoxResult
    {
      SI_MESSAGE_RESULT_ABORT, SI_MESSAGE_RESULT_CANCEL, SI_MESSAGE_RESULT_IGNORE, SI_MESSAGE_RESULT_NEXT_TIME,
      SI_MESSAGE_RESULT_NO, SI_MESSAGE_RESULT_NO_TO_ALL, SI_MESSAGE_RESULT_OK, SI_MESSAGE_RESULT_RETRY,
      SI_MESSAGE_RESULT_TIMEOUT, SI_MESSAGE_RESULT_USER_DEFINED, SI_MESSAGE_RESULT_YES,
      SI_MESSAGE_RESULT_YES_TO_ALL
    }

    public enum EPortalMessageBoxType
    {
      SI_MESSAGE_TYPE_ABORT_IGNORE, SI_MESSAGE_TYPE_ERROR, SI_MESSAGE_TYPE_INFO,
      SI_MESSAGE_TYPE_INFO_CANCEL_OCL, SI_MESSAGE_TYPE_INFO_OCL, SI_MESSAGE_TYPE_INFO_OK_CANCEL_OCL,
      SI_MESSAGE_TYPE_OK_CANCEL, SI_MESSAGE_TYPE_OK_CANCEL_OCL, SI_MESSAGE_TYPE_OK_CANCEL_OCL_TIMEOUT,
      SI_MESSAGE_TYPE_OK_OCL, SI_MESSAGE_TYPE_QUESTION_YESNO, SI_MESSAGE_TYPE_RETRY_CANCEL_OCL,
      SI_MESSAGE_TYPE_SERIOUS_OCL, SI_MESSAGE_TYPE_YESNO_NEXTTIME
    }

    public EPortalMessageBoxFlags eFlags;
    public EPortalMessageBoxResult eResult;
    public EPortalMessageBoxType eType;
    public string sCaption;
    public string sText;
    public string sErrorCode;
    public string sExcClassName;
    public string sExcFileName;
    public string sExcHistoryTrace;
    public uint uiAutoCloseTimeout;
    public uint uiExcCodeLine;
    public uint uiThreadID;
  }

  public class SiCPortalWorkIndicatorMsgData
  {
    public SiEPortalWorkIndicatorEvent eEvent;
    public int iProgress;
    public string sDescShort;
    public string sID;
  }

  public class SiCPortalStepMenuItem
  {
    public SiEPortalStepMenuItemFunction Type { get; set; }
    public SiEPortalStepMenuItemAction DoAction { get; set; }
    public string Text { get; set; }
    public object Data { get; set; }
    public string Group { get; set; }
    public ImageBrush ImageBrush { get; set; }
    public string OkText { get; set; }
    public string CancelText { get; set; }
    public SiEPortalStepMenuItemFunction? OkCommand { get; set; }
    public SiEPortalStepMenuItemFunction? CancelCommand { get; set; }
    public bool IsSelectable { get; set; }
    public bool? IsSelected { get; set; }
    public bool? IsEnabled { get; set; }
    public bool? IsVisible { get; set; }
    public bool? IsOptional { get; set; }
    public bool? IsDone { get; set; }
    public bool? IsConfirmVisible { get; set; }
    public bool? IsConfirmOkEnabled { get; set; }
    public bool? IsConfirmCancelEnabled { get; set; }
    public bool? IsStatebarVisible { get; set; }
  }

  public class SiCPortalLoggedIn
  {
    public bool bSuccess;
    public string sErrorMessage;
    public string sCredentialsBlob;
  }

  public class SiCPortalLoggedOut
  {
    public bool bSuccess;
    public string sErrorMessage;
  }

  public class SiCPortalCaseInfoData
  {
    public string Ordernumber { get; set; }
  }

  public class SiCPortalUserContextData
  {
    public SiEPortalUserContextDataType Type { get; set; }
    public string DataJson { get; set; }
  }

  public class SiCPortalCommonContextData
  {
    public SiEPortalCommonContextDataType Type { get; set; }
    public string DataJson { get; set; }
  }

  public class SiEPortalConfigurationEntry
  {
  }
}
