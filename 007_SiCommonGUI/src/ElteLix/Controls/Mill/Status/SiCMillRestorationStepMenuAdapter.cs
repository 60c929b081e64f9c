/*
 * Base for restoration step menus that show a mill info prompt for one restoration and send the
 * chosen button back. Assigning Data stores the prompt, marks the menu visible, reports the
 * restoration's progress visibility to the status manager and refreshes the menu. GetUiButtons and
 * SendRespond then read that stored prompt. A response also carries any barcode stored for
 * RestorationID, and that barcode is then removed from the status manager.
 */
using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.Mill.Status
{
  internal abstract class SiCMillRestorationStepMenuAdapter : SiCNewMillStepMenuAdapter
  {
    public SiCMillRestorationStepMenuAdapter(EMenuType menuType, SiEMenuTarget menuTarget, SiCNewMillContextKey keyContext)
      : base(false)
    {
      MenuType = menuType;
      MenuTarget = menuTarget;
      KeyContext = keyContext;
    }

    /// <summary>
    /// Button kinds.
    /// </summary>
    public enum EMenuType
    {
      Info,
      Wait,
      Error,
      Progress,
      BarcodeInput
    }

    private SiSNewMillInfoParams _data;

    internal SiSNewMillInfoParams Data
    {
      get
      {
        return _data;
      }

      set
      {
        // The assigned value must be non-null, because the following lines read its restoration
        // ID.
        _data = value;
        IsVisible = true;
        SiCMillStatusManager.Instance.SetProgressVisibilityOnRestorationElement(Data.sRestorationID,IsVisible);
        UpdateMenu();
      }
    }


    public SiEMenuTarget MenuTarget { get; private set; }
    public SiCNewMillContextKey KeyContext { get; private set; }

    public string RestorationID { get; internal set; }
    public EMenuType MenuType { get; private set; }

    protected override uint GetUiButtons()
    {
      // Before any prompt has been assigned, no buttons are shown.
      if (_data == null) return 0;
      return _data.uiButtons;
    }

    protected override SiCMenuKey CreateMenuKey()
    {
      // The key uses RestorationID, which is set apart from the restoration ID held in Data.
      return new SiCMenuKey(MenuTarget, SiEMenuTargetKind.MTK_Unit /*== restoration ID*/, RestorationID);
    }

    protected override void SendRespond(ENewMillButtonType eNewMillButtonType)
    {
      SiSNewMillInfoResponse response = new SiSNewMillInfoResponse();
      response.keyContext = _data.keyContext;
      response.eInfo = _data.eInfo;
      response.eButtonType = eNewMillButtonType;

      string barCode = GetBarCode();
      // A blank barcode leaves sResult unset and keeps any stored entry in place.
      if (!string.IsNullOrWhiteSpace(barCode))
      {
        response.sResult = barCode;

        //we have send BC we dont need the value anymore, so clear it.
        SiCMillStatusManager.Instance.RemoveFromRestaurationBarcodeDictionary(RestorationID);
      }


      new SiCAPIMessageGUINewMillShowMillInfoResponseLevel3(response).Post();

    }

    protected virtual string GetBarCode()
    {
      string barCode = string.Empty;
      if (!string.IsNullOrEmpty(RestorationID))
      {
        barCode = SiCMillStatusManager.Instance.GetValueFromRestaurationBarcodeDictionary(RestorationID);
      }

      return barCode;
    }
  }
}
