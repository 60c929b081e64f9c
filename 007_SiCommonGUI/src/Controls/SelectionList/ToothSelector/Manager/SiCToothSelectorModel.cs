/*
 * Keeps a single shared list of tooth selector entries and turns it into drawing descriptions for
 * SiCToothSelectorController.Instance. Incoming SiSToothSelectorItemInfo messages go through
 * AddItem, UpdateItem and RemoveItem. Messages in calculateRestorationType mode only change the
 * active restoration type and design mode. Messages whose start tooth is the virtual OK or UK
 * tooth also set the OK/UK selected and enabled flags. Other messages add, update or remove list
 * items, and each item keeps its values in a string-keyed Data dictionary. The active type and
 * mode are pushed to the controller on every assignment, while item changes reach the controller
 * only when GenerateToothSelectorItems runs, which happens in ListUpdateCompleted, ClearItems and
 * the calculateRestorationType path of RemoveItem.
 */
namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Manager
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text;

  using VelleVan;
  using VelleVan.Consts;
  using FenraNo.SelectionList;

  using SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter;
  using SiCommonGUI.Controls.SelectionList.ToothSelector.Descriptions;
  using SiCommonGUI.Controls.SelectionList.ToothSelector.Model;
  using SiCommonGUI.Managers;

  /// <summary>
  /// Singleton selection list model over SiSToothSelectorItemInfo; implementing SiIMonolithicList
  /// lets a batch of item changes end in one rebuild of the descriptions in ListUpdateCompleted
  /// instead of one per message.
  /// </summary>
  public class SiCToothSelectorModel : SiCSelectionListModel<SiSToothSelectorItemInfo>, SiIMonolithicList
  {
    /// <summary>
    /// holds the value if model should generate upper jaw element
    /// </summary>
    private bool _okSelected = false;

    /// <summary>
    /// holds the value if model should generate lower jaw element
    /// </summary>
    private bool _ukSelected = false;

    /// <summary>
    /// Enabled flags for the OK and UK elements; SetJawDetails sets them only when the message
    /// carries an isEnabled value, and RemoveItem and ClearItems reset them to false.
    /// </summary>
    private bool _okEnabled = false;
    private bool _ukEnabled = false;
    /// <summary>
    /// Initialised directly on the field, so the property setter does not run and the controller is
    /// not told about CROWN at construction.
    /// </summary>
    private EInterfaceRestorationType _activeRestorationType = EInterfaceRestorationType.CROWN;
    /// <summary>
    /// Starts as UNSPECIFIED, so until a message sets a design mode the controller mapping falls to
    /// each type's default branch, e.g. CROWN maps to Crown.
    /// </summary>
    private EInterfaceRestorationDesignMode _activeDesignMode = EInterfaceRestorationDesignMode.UNSPECIFIED;

    /// <summary>
    /// Adds or merges one message; an item with the same start and stop tooth is updated in place
    /// rather than duplicated, and calculateRestorationType messages never become items.
    /// </summary>
    public override void AddItem(SiSToothSelectorItemInfo info)
    {
      // Runs before the mode check, so a message for a virtual OK/UK tooth updates the jaw flags
      // even when it is only a calculateRestorationType message.
      SetJawDetails(info);
      if (info.m_eMessageMode == SiEToothSelectorMessageMode.calculateRestorationType )
      {
        // Type is set before mode, and each setter notifies the controller; the first notification
        // pairs the new type with the old mode, the second pairs both new values. Example: old
        // mode FULLCONTOUR, new CROWN with DOUBLECROWN maps first to Framework, then to Telescope.
        this.ActiveRestorationType = info.m_eRestorationType;
        this.ActiveDesignMode = info.m_eDesignMode;
        return;
      }

      // INVALID and EXPLORER leave the active type unchanged, so an explorer item can be added
      // without switching the selector away from the current restoration type.
      if (info.m_eRestorationType != EInterfaceRestorationType.INVALID && info.m_eRestorationType != EInterfaceRestorationType.EXPLORER)
      {
        this.ActiveRestorationType = info.m_eRestorationType;
      }
      // This test checks the restoration type, not the design mode, against EXPLORER, so an
      // EXPLORER message keeps the previous design mode even when it carries a valid one.
      if (info.m_eDesignMode != EInterfaceRestorationDesignMode.INVALID && info.m_eRestorationType != EInterfaceRestorationType.EXPLORER)
      {
        this.ActiveDesignMode = info.m_eDesignMode;
      }

      // Linear search over all items for an entry covering the same tooth span; the first match
      // wins and the method returns without adding.
      foreach (SiCSelectionListItemAutoModel item in this.Items)
      {
        IDictionary<string, object> data = item.Data;
        // Items without either tooth key can never match and are skipped.
        if (data.ContainsKey("StartTooth") && data.ContainsKey("StopTooth"))
        {
          // Unboxing with (int) needs the stored value to be a boxed int; any other boxed type
          // throws InvalidCastException here.
          if (((int)data["StartTooth"]).Equals(info.m_nStartTooth))
          {
            if (((int)data["StopTooth"]).Equals(info.m_nStopTooth))
            {
              // A stored null RestorationElementID matches any incoming ID. Example: a stored item
              // 11–11 with a null ID is updated by an incoming 11–11 message with ID "A". The key
              // must be present, or the indexer throws.
              if ((string)data["RestorationElementID"] == null || ((string)data["RestorationElementID"]).Equals(info.m_sRestorationElementID))
              {

                // The matched item takes the new values and only this one item is touched, even if
                // later items share the same span.
                item.Update(info);
                return;
              }
            }
          }
        }
      }
      // No item covers this span with a matching ID, so the base class adds a new entry.
      base.AddItem(info);
    }

    /// <summary>
    /// Same jaw and calculateRestorationType handling as AddItem; a calculate message returns true
    /// without touching any item, otherwise the result of the base update is passed back.
    /// </summary>
    public override bool UpdateItem(SiSToothSelectorItemInfo info)
    {
      SetJawDetails(info);
      if (info.m_eMessageMode == SiEToothSelectorMessageMode.calculateRestorationType )
      {
        this.ActiveRestorationType = info.m_eRestorationType;
        this.ActiveDesignMode = info.m_eDesignMode;
        return true;
      }
      return base.UpdateItem(info);
    }

    /// <summary>
    /// A calculate message changes only the active type, not the design mode, and rebuilds the
    /// descriptions at once. For a virtual OK/UK tooth the flags of that jaw are cleared and the
    /// message still falls through to the base removal.
    /// </summary>
    public override bool RemoveItem(SiSToothSelectorItemInfo info)
    {
      if (info.m_eMessageMode == SiEToothSelectorMessageMode.calculateRestorationType )
      {
        this.ActiveRestorationType = info.m_eRestorationType;
        this.GenerateToothSelectorItems();
        return true;
      }
      else if (((SiEVirtualToothNo)info.m_nStartTooth).Equals(SiEVirtualToothNo.VIRTUAL_TOOTH_OK))
      {
        this.OKSelected = false;
        this.OKEnabled = false;
      }
      else if (((SiEVirtualToothNo)info.m_nStartTooth).Equals(SiEVirtualToothNo.VIRTUAL_TOOTH_UK))
      {
        this.UKSelected = false;
        this.UKEnabled = false;
      }
      return base.RemoveItem(info);
    }

    /// <summary>
    /// Clears the ToothSelector
    /// </summary>
    public override void ClearItems()
    {
      // Items are cleared before GenerateToothSelectorItems runs, so the controller receives an
      // empty description list. The active type and design mode are kept and still decide the
      // element groups passed along.
      base.ClearItems();
      this.IsVisible = false;
      this.OKSelected = false;
      this.UKSelected = false;
      this.OKEnabled = false;
      this.UKEnabled = false;
      this.GenerateToothSelectorItems();
    }

    /// <summary>
    /// The setter notifies the controller and raises PropertyChanged on every assignment, even if
    /// the value is unchanged, so repeated messages with the same type still re-apply the
    /// controller mapping.
    /// </summary>
    public EInterfaceRestorationType ActiveRestorationType
    {
      get
      {
        return this._activeRestorationType;
      }
      set
      {
        this._activeRestorationType = value;
        this.OnActiceRestorationTypeChanged(this._activeRestorationType, this._activeDesignMode);
        this.OnPropertyChanged("ActiveRestorationType");
      }
    }

    /// <summary>
    /// Protected and set only from the calculate and add paths; like the type setter, it re-sends
    /// the current type/mode pair to the controller on every assignment.
    /// </summary>
    protected EInterfaceRestorationDesignMode ActiveDesignMode
    {
      get { return this._activeDesignMode;}
      set
      {
        this._activeDesignMode = value;
        this.OnActiceRestorationTypeChanged(this._activeRestorationType, this._activeDesignMode);
        this.OnPropertyChanged("ActiveRestorationType");
      }
    }

    /// <summary>
    /// This and the next three flag properties raise PropertyChanged on every assignment, including
    /// unchanged values; they are written by SetJawDetails, RemoveItem and ClearItems.
    /// </summary>
    public bool OKSelected
    {
      get
      {
        return this._okSelected;
      }
      set
      {
        this._okSelected = value;
        this.OnPropertyChanged("OKSelected");
      }
    }

    public bool UKSelected
    {
      get
      {
        return this._ukSelected;
      }
      set
      {
        this._ukSelected = value;
        this.OnPropertyChanged("UKSelected");
      }
    }

    public bool OKEnabled
    {
      get
      {
        return this._okEnabled;
      }
      set
      {
        this._okEnabled = value;
        this.OnPropertyChanged("OKEnabled");
      }
    }

    public bool UKEnabled
    {
      get
      {
        return this._ukEnabled;
      }
      set
      {
        this._ukEnabled = value;
        this.OnPropertyChanged("UKEnabled");
      }
    }


    #region private member

    /// <summary>
    /// Acts only on messages whose start tooth is the virtual OK or UK tooth; every other tooth
    /// leaves the jaw flags alone.
    /// </summary>
    private void SetJawDetails(SiSToothSelectorItemInfo info)
    {
      if (((SiEVirtualToothNo)info.m_nStartTooth).Equals(SiEVirtualToothNo.VIRTUAL_TOOTH_OK))
      {
        // TSSM_NONE leaves the selected flag as it was, TSSM_DEFAULT clears it, and any other mode
        // (marked, focused, selected) sets it. Example: TSSM_FOCUSED on the OK tooth gives
        // OKSelected true.
        if (!info.m_eSelectionMode.Equals(SiEToothSelectorElementSelectionMode.TSSM_NONE))
        {
          if (info.m_eSelectionMode.Equals(SiEToothSelectorElementSelectionMode.TSSM_DEFAULT))
          {
            this.OKSelected = false;
          }
          else
          {
            this.OKSelected = true;
          }
        }
        // A null isEnabled keeps the previous enabled flag, so messages can change selection
        // without touching enablement.
        if (info.isEnabled.HasValue)
        {
          this.OKEnabled = info.isEnabled.Value;
        }
      }
      else if (((SiEVirtualToothNo)info.m_nStartTooth).Equals(SiEVirtualToothNo.VIRTUAL_TOOTH_UK))
      {
        if (!info.m_eSelectionMode.Equals(SiEToothSelectorElementSelectionMode.TSSM_NONE))
        {
          if (info.m_eSelectionMode.Equals(SiEToothSelectorElementSelectionMode.TSSM_DEFAULT))
          {
            this.UKSelected = false;
          }
          else
          {
            this.UKSelected = true;
          }
        }
        if (info.isEnabled.HasValue)
        {
          this.UKEnabled = info.isEnabled.Value;
        }
      }
    }

    /// <summary>
    /// Maps the interface type and design mode onto the controller's restoration type and smarty
    /// overlay type. Some branches set only one of the two and leave the other as the controller
    /// had it, and types without a case, such as INVALID or PREPARATION, change nothing.
    /// </summary>
    private void OnActiceRestorationTypeChanged(EInterfaceRestorationType activeRestoraionType, EInterfaceRestorationDesignMode activeDesignMode)
    {
      switch (activeRestoraionType)
      {
        case EInterfaceRestorationType.UNSPECIFIED:
          // UNSPECIFIED resets both controller values to None.
          SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.None;
          SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.None;
          break;
        case EInterfaceRestorationType.EXPLORER:
          // Explorer mode shows teeth as missing with a matching missing overlay.
          SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.Missing;
          SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Missing;
          break;
        case EInterfaceRestorationType.PONTIC:
        case EInterfaceRestorationType.COMBI_PONTIC:
          // Pontics leave the smarty type untouched; FULLCONTOUR gives FrameworkPontic, and every
          // other mode, ANATOMIC_CAD_MODE_NONE included, gives Pontic.
          switch (activeDesignMode)
        {
            case EInterfaceRestorationDesignMode.FULLCONTOUR:
            SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.FrameworkPontic;
              break;
            case EInterfaceRestorationDesignMode.ANATOMIC_CAD_MODE_NONE:          
            default:
            SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.Pontic;
            break;
        }
          break;
        case EInterfaceRestorationType.ABUTMENT:
        case EInterfaceRestorationType.TEMPORARY:
        case EInterfaceRestorationType.IMPLANT_SCANBODY:
          // The anatomic and combined design modes listed give CrownAbutment; every other mode,
          // including UNSPECIFIED, gives Abutment. The smarty type is not changed.
          switch (activeDesignMode)
        {
            case EInterfaceRestorationDesignMode.ANATOMIC_FULL_ANATOMIC:
            case EInterfaceRestorationDesignMode.COMBINED_MANUAL_ANATOMICCAD:
            case EInterfaceRestorationDesignMode.COMBINED_MANUAL_ANATOMICDESIGNERS:
            case EInterfaceRestorationDesignMode.ANATOMIC_WAX:
            case EInterfaceRestorationDesignMode.ANATOMIC_WAX_MULTICOLOR:
            case EInterfaceRestorationDesignMode.ANATOMIC_ETCH:
            case EInterfaceRestorationDesignMode.ANATOMIC_ETCH_MULTICOLOR:
            SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.CrownAbutment;
              break;
            default:
            SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.Abutment;
              break;
        }
          break;
        case EInterfaceRestorationType.VENEER:
          SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.None;
          SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.Veneer;
          break;
        case EInterfaceRestorationType.CROWN:
        case EInterfaceRestorationType.PARTIAL_CROWN:
        case EInterfaceRestorationType.COMBI_CROWN:
        case EInterfaceRestorationType.COMBI_PARTIAL_CROWN:
          SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.None;
          // The smarty overlay is cleared first; FULLCONTOUR gives Framework, DOUBLECROWN gives
          // Telescope, any other mode Crown.
          switch (activeDesignMode)
        {
            case EInterfaceRestorationDesignMode.FULLCONTOUR:
            SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.Framework;
              break;
            case EInterfaceRestorationDesignMode.DOUBLECROWN:
            SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.Telescope;
              break;
            default:
            SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.Crown;
              break;
        }
          break;
        case EInterfaceRestorationType.INLAY:
          SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.None;
          SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.Inlay;
          break;
        // BAR and ATTACHMENT only set the overlay type and keep the controller's current
        // restoration type.
        case EInterfaceRestorationType.BAR:
          SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Bar;
          break;
        case EInterfaceRestorationType.ATTACHMENT:
          SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Attachment;
          break;
        case EInterfaceRestorationType.CONNECTOR:
          // Only INTERSECTION gives the intersection overlay; FULLCONTOUR and every other mode
          // give ConnectorAnatomic.
          switch (activeDesignMode)
          {
            case EInterfaceRestorationDesignMode.FULLCONTOUR:
            default:
              SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.ConnectorAnatomic;
              break;
            case EInterfaceRestorationDesignMode.INTERSECTION:
              SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.ConnectorIntersection;
              break;
          }
          break;
        case EInterfaceRestorationType.IMPLANT_PLANNING:
          SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.None;
          SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.ImplantPlanning;
          break;
        case EInterfaceRestorationType.AUTO_DETECT:
          // AUTO_DETECT sets only the restoration type and leaves the overlay as it was.
          SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.AutoDetect;
          break;
      }
    }


    /// <summary>
    /// Builds the full description list from scratch, one entry per item in list order, and hands
    /// it with the element groups to the controller. Each item's own stored RestorationType picks
    /// the description; items without that key, with a type that has no case, or missing the keys
    /// checked in their case add nothing.
    /// </summary>
    internal void GenerateToothSelectorItems()
    {
      List<SiCToothSelectorDescriptionBase> items = new List<SiCToothSelectorDescriptionBase>();
      // Element groups are NoneTooths only while the active type is CONNECTOR, ATTACHMENT or BAR,
      // and None otherwise; this is decided once from the active type, not per item.
      SiEElementGroups activeGroups = SiEElementGroups.None;

      // style first holds the active type for the group choice and is then reused for each item's
      // stored type, so after the loop it no longer reflects the active type.
      EInterfaceRestorationType style = this.ActiveRestorationType;
      switch (style)
      {
        case EInterfaceRestorationType.CONNECTOR:
        case EInterfaceRestorationType.ATTACHMENT:
        case EInterfaceRestorationType.BAR:
          activeGroups = SiEElementGroups.NoneTooths;
          break;
        default:
          break;
      }

      // Run through all Items and add it to Root
      foreach (SiCSelectionListItemAutoModel item in this.Items)
      {
        IDictionary<string, object> data = item.Data;

        SiCToothSelectorDescriptionBase core = null;
        if (data.ContainsKey("RestorationType"))
        {
          // The stored value must be a boxed EInterfaceRestorationType, or this cast throws.
          style = (EInterfaceRestorationType)data["RestorationType"];
          switch (style)
          {
            case EInterfaceRestorationType.BAR:
              if (data.ContainsKey("StartTooth") && data.ContainsKey("StopTooth"))
              {
                // While the active type is EXPLORER a bar item is shown as a missing span over its
                // start and stop teeth; otherwise it is drawn as a bar over the same span.
                if (this.ActiveRestorationType == EInterfaceRestorationType.EXPLORER)
                {
                  SiCToothSelectorMultiToothDescription tmp = new SiCToothSelectorMultiToothDescription();
                  // Only the tooth keys are checked; IsEnabled, RestorationElementID and
                  // SelectionMode are read directly here and in the other cases, so every item
                  // reaching this point must carry them or the indexer throws.
                  tmp.IsEnabled = (bool)data["IsEnabled"];
                  tmp.RestorationId = (string)data["RestorationElementID"];

                  tmp.Start = (int)data["StartTooth"];
                  tmp.Stop = (int)data["StopTooth"];
                  tmp.ToothRestorationType = SiEToothRestorationType.Missing;
                  tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);

                  core = tmp;
                }
                else
                {
                  SiCToothSelectorBarDescription tmp = new SiCToothSelectorBarDescription();
                  tmp.IsEnabled = (bool)data["IsEnabled"];
                  tmp.RestorationId = (string)data["RestorationElementID"];
                  tmp.Start = (int)data["StartTooth"];
                  tmp.Stop = (int)data["StopTooth"];
                  tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);
                  core = tmp;
                }
              }
              break;
            case EInterfaceRestorationType.ATTACHMENT:
              // Attachments are drawn only while the active type is ATTACHMENT or BAR. Example:
              // with active CROWN an attachment item is skipped and adds no description.
              if ((this.ActiveRestorationType == EInterfaceRestorationType.ATTACHMENT || this.ActiveRestorationType == EInterfaceRestorationType.BAR) && data.ContainsKey("StartTooth") && data.ContainsKey("StopTooth"))
              {
                SiCToothSelectorAttachmentDescription tmp = new SiCToothSelectorAttachmentDescription();
                tmp.IsEnabled = (bool)data["IsEnabled"];
                tmp.RestorationId = (string)data["RestorationElementID"];
                tmp.Start = (int)data["StartTooth"];
                tmp.Stop = (int)data["StopTooth"];
                tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);
                core = tmp;
              }
              break;
            case EInterfaceRestorationType.CONNECTOR:
              // Connectors are drawn for the Smile and SelrifenProceraForscan products whatever the
              // active type; for other products only while the active type is CONNECTOR or BAR.
              if (data.ContainsKey("StartTooth") && data.ContainsKey("StopTooth")
                && data.ContainsKey("DesignMode")
                && (SiCApplicationInformationManager.Instance.Product == EProduct.Smile || SiCApplicationInformationManager.Instance.Product == EProduct.SelrifenProceraForscan || this.ActiveRestorationType == EInterfaceRestorationType.CONNECTOR ||this.ActiveRestorationType == EInterfaceRestorationType.BAR))
              {
                // The stored design mode picks the connector mode: ANATOMIC_CAD_MODE_NONE gives
                // Indeterminate, INTERSECTION gives Intersection, anything else Anatomic.
                EInterfaceRestorationDesignMode dmode = (EInterfaceRestorationDesignMode)data["DesignMode"];
                switch (dmode)
                {
                  case EInterfaceRestorationDesignMode.ANATOMIC_CAD_MODE_NONE:
                    {
                      SiCToothSelectorConnectorDescription tmp = new SiCToothSelectorConnectorDescription();
                      tmp.IsEnabled = (bool)data["IsEnabled"];
                      tmp.RestorationId = (string)data["RestorationElementID"];
                      tmp.ConnectorMode = SiEConnectorMode.Indeterminate;
                      tmp.Start = (int)data["StartTooth"];
                      tmp.Stop = (int)data["StopTooth"];
                      tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);
                      core = tmp;
                      break;
                    }
                  case EInterfaceRestorationDesignMode.INTERSECTION:
                    {
                      SiCToothSelectorConnectorDescription tmp = new SiCToothSelectorConnectorDescription();
                      tmp.IsEnabled = (bool)data["IsEnabled"];
                      tmp.RestorationId = (string)data["RestorationElementID"];
                      tmp.ConnectorMode = SiEConnectorMode.Intersection;
                      tmp.Start = (int)data["StartTooth"];
                      tmp.Stop = (int)data["StopTooth"];
                      tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);
                      core = tmp;
                      break;
                    }
                  default:
                    {
                      SiCToothSelectorConnectorDescription tmp = new SiCToothSelectorConnectorDescription();
                      tmp.IsEnabled = (bool)data["IsEnabled"];
                      tmp.RestorationId = (string)data["RestorationElementID"];
                      tmp.ConnectorMode = SiEConnectorMode.Anatomic;
                      tmp.Start = (int)data["StartTooth"];
                      tmp.Stop = (int)data["StopTooth"];
                      tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);
                      core = tmp;
                      break;
                    }
                }
              }
              break;
            case EInterfaceRestorationType.EXPLORER:
              {
                // Explorer items are single teeth drawn as missing, whatever their stored design
                // mode.
                if (data.ContainsKey("StartTooth") && data.ContainsKey("SelectionMode"))
                {
                  SiCToothSelectorToothDescription tmp = new SiCToothSelectorToothDescription();
                  tmp.IsEnabled = (bool)data["IsEnabled"];
                  tmp.RestorationId = (string)data["RestorationElementID"];
                  tmp.ToothRestorationType = SiEToothRestorationType.Missing;
                  tmp.Tooth = (int)data["StartTooth"];

                  tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);

                  core = tmp;
                }
              }
              break;
            case EInterfaceRestorationType.COMBI_PONTIC:
            case EInterfaceRestorationType.PONTIC:
              {
                if (data.ContainsKey("StartTooth") && data.ContainsKey("SelectionMode"))
                {
                  // DesignMode is read without a key check, so pontic items must carry it;
                  // FULLCONTOUR gives FrameworkPontic and any other mode Pontic.
                  EInterfaceRestorationDesignMode dmode = (EInterfaceRestorationDesignMode)data["DesignMode"];
                  if (dmode == EInterfaceRestorationDesignMode.FULLCONTOUR)
                  {
                    SiCToothSelectorToothDescription tmp = new SiCToothSelectorToothDescription();
                    tmp.IsEnabled = (bool)data["IsEnabled"];
                    tmp.RestorationId = (string)data["RestorationElementID"];
                    tmp.ToothRestorationType = SiEToothRestorationType.FrameworkPontic;

                    tmp.Tooth = (int)data["StartTooth"];
                    tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);
                    core = tmp;
                  }
                  else
                  {
                    SiCToothSelectorToothDescription tmp = new SiCToothSelectorToothDescription();
                    tmp.IsEnabled = (bool)data["IsEnabled"];
                    tmp.RestorationId = (string)data["RestorationElementID"];
                    tmp.ToothRestorationType = SiEToothRestorationType.Pontic;

                    tmp.Tooth = (int)data["StartTooth"];
                    tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);
                    core = tmp;
                  }
                }
              }
              break;
            case EInterfaceRestorationType.TEMPORARY:
            case EInterfaceRestorationType.ABUTMENT:
            case EInterfaceRestorationType.IMPLANT_SCANBODY:
              {
                // Unlike the pontic and crown cases, this case checks DesignMode before reading
                // it, so abutment items without it are skipped instead of throwing.
                if (data.ContainsKey("StartTooth") && data.ContainsKey("SelectionMode") && data.ContainsKey("DesignMode"))
                {
                  EInterfaceRestorationDesignMode dmode = (EInterfaceRestorationDesignMode)data["DesignMode"];
                  // The anatomic and combined modes give CrownAbutment, ABUTMENTMULTILAYER gives
                  // AbutmentMultilayer, and every other mode Abutment.
                  switch (dmode)
                  {
                    case EInterfaceRestorationDesignMode.COMBINED_MANUAL_ANATOMICCAD:
                    case EInterfaceRestorationDesignMode.COMBINED_MANUAL_ANATOMICDESIGNERS:
                    case EInterfaceRestorationDesignMode.ANATOMIC_ETCH_MULTICOLOR:
                    case EInterfaceRestorationDesignMode.ANATOMIC_FULL_ANATOMIC:
                    case EInterfaceRestorationDesignMode.ANATOMIC_ETCH:
                    case EInterfaceRestorationDesignMode.ANATOMIC_WAX_MULTICOLOR:
                    case EInterfaceRestorationDesignMode.ANATOMIC_WAX:
                      {
                        SiCToothSelectorToothDescription tmp = new SiCToothSelectorToothDescription();
                        tmp.IsEnabled = (bool)data["IsEnabled"];
                        tmp.RestorationId = (string)data["RestorationElementID"];
                        tmp.ToothRestorationType = SiEToothRestorationType.CrownAbutment;

                        tmp.Tooth = (int)data["StartTooth"];
                        tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);
                        core = tmp;
                      }
                      break;
                    case EInterfaceRestorationDesignMode.ABUTMENTMULTILAYER:
                      {
                        SiCToothSelectorToothDescription tmp = new SiCToothSelectorToothDescription();
                        tmp.IsEnabled = (bool)data["IsEnabled"];
                        tmp.RestorationId = (string)data["RestorationElementID"];
                        tmp.ToothRestorationType = SiEToothRestorationType.AbutmentMultilayer;

                        tmp.Tooth = (int)data["StartTooth"];
                        tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);
                        core = tmp;
                      }
                      break;
                    default:
                      {
                        SiCToothSelectorToothDescription tmp = new SiCToothSelectorToothDescription();
                        tmp.IsEnabled = (bool)data["IsEnabled"];
                        tmp.RestorationId = (string)data["RestorationElementID"];
                        tmp.ToothRestorationType = SiEToothRestorationType.Abutment;

                        tmp.Tooth = (int)data["StartTooth"];
                        tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);
                        core = tmp;
                      }
                      break;
                  }
                }
              }
              break;
            case EInterfaceRestorationType.VENEER:
              {
                if (data.ContainsKey("StartTooth") && data.ContainsKey("SelectionMode"))
                {
                  SiCToothSelectorToothDescription tmp = new SiCToothSelectorToothDescription();
                  tmp.IsEnabled = (bool)data["IsEnabled"];
                  tmp.RestorationId = (string)data["RestorationElementID"];
                  tmp.ToothRestorationType = SiEToothRestorationType.Veneer;

                  tmp.Tooth = (int)data["StartTooth"];
                  tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);
                  core = tmp;
                }
              }
              break;
            case EInterfaceRestorationType.CROWN:
            case EInterfaceRestorationType.PARTIAL_CROWN:
            case EInterfaceRestorationType.COMBI_CROWN:
            case EInterfaceRestorationType.COMBI_PARTIAL_CROWN:
              {
                if (data.ContainsKey("StartTooth") && data.ContainsKey("SelectionMode"))
                {
                  // DesignMode is read without a key check; FULLCONTOUR gives Framework,
                  // DOUBLECROWN Telescope, CROWNMULTILAYER CrownMultilayer, and any other mode
                  // Crown.
                  EInterfaceRestorationDesignMode dmode = (EInterfaceRestorationDesignMode)data["DesignMode"];
                  switch (dmode)
                  {
                    case EInterfaceRestorationDesignMode.FULLCONTOUR:
                      {
                        SiCToothSelectorToothDescription tmp = new SiCToothSelectorToothDescription();
                        tmp.IsEnabled = (bool)data["IsEnabled"];
                        tmp.RestorationId = (string)data["RestorationElementID"];
                        tmp.ToothRestorationType = SiEToothRestorationType.Framework;

                        tmp.Tooth = (int)data["StartTooth"];
                        tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);
                        core = tmp;
                      }
                      break;
                    case EInterfaceRestorationDesignMode.DOUBLECROWN:
                      {
                        SiCToothSelectorToothDescription tmp = new SiCToothSelectorToothDescription();
                        tmp.IsEnabled = (bool)data["IsEnabled"];
                        tmp.RestorationId = (string)data["RestorationElementID"];
                        tmp.ToothRestorationType = SiEToothRestorationType.Telescope;

                        tmp.Tooth = (int)data["StartTooth"];
                        tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);
                        core = tmp;
                      }
                      break;
                    case EInterfaceRestorationDesignMode.CROWNMULTILAYER:
                      {
                        SiCToothSelectorToothDescription tmp = new SiCToothSelectorToothDescription();
                        tmp.IsEnabled = (bool)data["IsEnabled"];
                        tmp.RestorationId = (string)data["RestorationElementID"];
                        tmp.ToothRestorationType = SiEToothRestorationType.CrownMultilayer;

                        tmp.Tooth = (int)data["StartTooth"];
                        tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);
                        core = tmp;
                      }
                      break;
                    default:
                      {
                        SiCToothSelectorToothDescription tmp = new SiCToothSelectorToothDescription();
                        tmp.IsEnabled = (bool)data["IsEnabled"];
                        tmp.RestorationId = (string)data["RestorationElementID"];
                        tmp.ToothRestorationType = SiEToothRestorationType.Crown;

                        tmp.Tooth = (int)data["StartTooth"];
                        tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);
                        core = tmp;
                      }
                      break;
                  }
                }
              }
              break;
            case EInterfaceRestorationType.INLAY:
              {
                if (data.ContainsKey("StartTooth") && data.ContainsKey("SelectionMode"))
                {
                  SiCToothSelectorToothDescription tmp = new SiCToothSelectorToothDescription();
                  tmp.IsEnabled = (bool)data["IsEnabled"];
                  tmp.RestorationId = (string)data["RestorationElementID"];
                  tmp.ToothRestorationType = SiEToothRestorationType.Inlay;

                  tmp.Tooth = (int)data["StartTooth"];
                  tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);
                  core = tmp;
                }
              }
              break;
            case EInterfaceRestorationType.PREPARATION:
              {
                if (data.ContainsKey("StartTooth") && data.ContainsKey("SelectionMode"))
                {
                  SiCToothSelectorToothDescription tmp = new SiCToothSelectorToothDescription();
                  tmp.IsEnabled = (bool)data["IsEnabled"];
                  tmp.RestorationId = (string)data["RestorationElementID"];
                  tmp.ToothRestorationType = SiEToothRestorationType.Preparation;

                  tmp.Tooth = (int)data["StartTooth"];
                  // Preparations always get the Ignore state; the stored SelectionMode is required
                  // by the key check above but its value is not used.
                  tmp.ToothSelectionState = SiEToothSelectionState.Ignore;
                  core = tmp;
                }
              }
              break;
            case EInterfaceRestorationType.IMPLANT_PLANNING:
            {
              if (data.ContainsKey("StartTooth") && data.ContainsKey("SelectionMode"))
                {
                  SiCToothSelectorToothDescription tmp = new SiCToothSelectorToothDescription();
                  tmp.IsEnabled = (bool)data["IsEnabled"];
                  tmp.RestorationId = (string)data["RestorationElementID"];
                  tmp.ToothRestorationType = SiEToothRestorationType.ImplantPlanning;

                  tmp.Tooth = (int)data["StartTooth"];
                  tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);
                  core = tmp;
                }
            }
              break;
            case EInterfaceRestorationType.AUTO_DETECT:
              {
                if (data.ContainsKey("StartTooth") && data.ContainsKey("SelectionMode"))
                {
                  SiCToothSelectorToothDescription tmp = new SiCToothSelectorToothDescription();
                  tmp.IsEnabled = (bool)data["IsEnabled"];
                  tmp.RestorationId = (string)data["RestorationElementID"];
                  tmp.ToothRestorationType = SiEToothRestorationType.AutoDetect;

                  tmp.Tooth = (int)data["StartTooth"];
                  tmp.ToothSelectionState = this.ConvertSelectionState((SiEToothSelectorElementSelectionMode)data["SelectionMode"]);
                  core = tmp;
                }
              }
              break;

          }
        }

        // ToolTip (StartTooth, ToothLayers)
        if (core is SiCToothSelectorToothDescription)
        {
          // Only single-tooth descriptions get tooltip data; Layers and HasLayerWithRestoration
          // are read without key checks, so every item that produced such a description must carry
          // both keys.
          SiCToothSelectorToothDescription core2 = core as SiCToothSelectorToothDescription;

          // as yields null when the stored value is null or not a layer sequence, and an empty
          // sequence fails the count test; in both cases RestorationInformations is left unset.
          var layerList = data["Layers"] as IEnumerable<SiSLayerInfo>;
          if (layerList != null && layerList.Count() > 0)
          {
            core2.RestorationInformations = SiCRestorationElementInfoToToolTipInfoConverter.GetLayerRestorationInformation(layerList, (int)data["StartTooth"], (string)data["RestorationElementID"]);
          }

          // The nullable cast lets a stored null pass through as "unknown" instead of throwing.
          core2.HasLayerWithRestoration = (bool?)data["HasLayerWithRestoration"];
        }

        if (core != null)
        {
          // Items that produced no description are left out, so the list handed on can be shorter
          // than Items.
          items.Add(core);
        }
      }

      // The controller gets the whole list each time, which replaces whatever descriptions it
      // showed before.
      SiCToothSelectorController.Instance.ApplyDescriptions(items, activeGroups);
    }

    /// <summary>
    /// Translates a message selection mode into a drawing state; TSSM_NONE becomes Ignore, and
    /// TSSM_DEFAULT or any value without a case becomes Default.
    /// </summary>
    private SiEToothSelectionState ConvertSelectionState(SiEToothSelectorElementSelectionMode selectionMode)
    {
      switch (selectionMode)
      {
        case SiEToothSelectorElementSelectionMode.TSSM_MARKED:
          return SiEToothSelectionState.Marked;
        case SiEToothSelectorElementSelectionMode.TSSM_FOCUSED:
          return SiEToothSelectionState.Focus;
        case SiEToothSelectorElementSelectionMode.TSSM_SELECTED:
          return SiEToothSelectionState.Selected;
        case SiEToothSelectorElementSelectionMode.TSSM_NONE:
          return SiEToothSelectionState.Ignore;
        case SiEToothSelectorElementSelectionMode.TSSM_DEFAULT:
        default:
          return SiEToothSelectionState.Default;
      }
    }

    /// <summary>
    /// Each new list item is an auto model created with a null argument and initialised from the
    /// runtime type of the message, not its declared type.
    /// </summary>
    protected override FenraNo.SelectionList.SiISelectionListItem CreateItemModel(SiSToothSelectorItemInfo info)
    {
      var itemModel = new SiCSelectionListItemAutoModel(null);
      itemModel.Initialize(info.GetType());
      return itemModel;
    }

    /// <summary>
    /// Finds an item by RestorationElementID alone and returns the first match, unlike AddItem,
    /// which matches by tooth span. Two null IDs count as equal, and null is returned when nothing
    /// matches.
    /// </summary>
    protected override FenraNo.SelectionList.SiISelectionListItem GetItemModel(SiSToothSelectorItemInfo info)
    {
      foreach (SiCSelectionListItemAutoModel item in this.Items)
      {
        IDictionary<string, object> data = item.Data;
        // Every item must carry RestorationElementID, or the indexer throws before later items are
        // checked.
        if (info.m_sRestorationElementID == (string)data["RestorationElementID"])
        {
          return item;
        }
      }

      return null;
    }

    /// <summary>
    /// Builds a text block with one ItemProperties section per item, listing each Data key and
    /// value as "key: value" between the ToothSelectorRestorations markers.
    /// </summary>
    private void PrintItems()
    {
      StringBuilder sb = new StringBuilder();
      sb.AppendLine("[ToothSelectorRestorations]");
      foreach (SiCSelectionListItemAutoModel item in this.Items)
      {
        sb.AppendLine("<ItemProperties>");
        foreach (var kvp in item.Data)
        {
          sb.AppendLine(string.Format("{0}: {1}", kvp.Key, kvp.Value));
        }
        sb.AppendLine("</ItemProperties>");
      }

      sb.AppendLine("[/ToothSelectorRestorations]");
    }
    #endregion

    /// <summary>
    /// The tooth selector is never shown on the crystal layer, whatever its state.
    /// </summary>
    public override bool ShowOnCrystalLayer()
    {
      return false;
    }

    #region Singleton
    /// <summary>
    /// Created once, eagerly, when the type is first used; the private constructor means Instance
    /// is the only way to reach the model.
    /// </summary>
    private static readonly SiCToothSelectorModel _instance = new SiCToothSelectorModel();

    private SiCToothSelectorModel()
      : base()
    {
      // The list starts hidden; ClearItems hides it again, and nothing in this class makes it
      // visible.
      this.IsVisible = false;
    }

    public static SiCToothSelectorModel Instance
    {
      get
      {
        return _instance;
      }
    }
    #endregion

    #region SiIMonolithicList Members

    /// <summary>
    /// Nothing is prepared at batch start; all work happens when the batch completes.
    /// </summary>
    public void ListUpdateStarted()
    {
      //NOP in ToothSelector
    }

    public void ListUpdateCompleted()
    {
      // Rebuilds all descriptions once after a batch of add, update and remove messages, so the
      // controller sees the final state rather than each step.
      this.GenerateToothSelectorItems();
    }

    #endregion



  }
}
