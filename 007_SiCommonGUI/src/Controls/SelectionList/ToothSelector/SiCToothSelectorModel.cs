/*
 * Keeps one shared list of tooth selector items and mirrors incoming item messages onto the shared
 * SiCToothSelectorController. Add and update calls first copy the upper and lower jaw selection
 * and enable flags onto the controller. Remove calls clear those flags for the jaw being removed.
 * Items in even_message mode only change the active restoration type and design mode. Other items
 * go to the base list, and AddItem reuses an existing item that covers the same tooth range. Each
 * change of the active type or mode is turned into the controller's overlay and display types, and
 * tooth or jaw clicks from the controller are sent on through SiCSelectionListManager as
 * data-select messages.
 */
#region using directives

using System;
using System.Text;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Base;
using FenraNo.CustomControls.ToothSelector;
using FenraNo.CustomControls.ToothSelector.Model;
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controller;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Model;

#endregion

namespace SiCommonGUI.Controls.SelectionList.ToothSelector
{
    public partial class SiCToothSelectorModel : SiCSelectionListModel<SiSToothSelectorItemInfo>, SiIMonolithicList
    {
        /// <summary>
        /// Starting restoration type. Because the field is written directly, this value is not
        /// pushed to the controller until one of the property setters runs.
        /// </summary>
        private EInterfaceRestorationType _activeRestorationType = EInterfaceRestorationType.eResType_Temporary;
        /// <summary>
        /// Starting design mode. It is paired with the restoration type whenever the display
        /// mapping runs, so the first type change is mapped with INVALID_DESIGN_MODE.
        /// </summary>
        private EInterfaceRestorationDesignMode _activeDesignMode = EInterfaceRestorationDesignMode.INVALID_DESIGN_MODE;

        #region C'tor

        /// <summary>
        /// Runs once, from the static _instance initializer. The three handlers are attached before
        /// IsVisible is set to false, so they are in place for OnIsVisibleChanged to detach
        /// whenever that override runs for a hidden list.
        /// </summary>
        private SiCToothSelectorModel()
        {
            SiCToothSelectorController.Instance.ElementClicked += OnElementClicked;
            SiCToothSelectorController.Instance.JawClicked += OnJawClicked;
            SiCRestorationSelectorController.Instance.RestorationElementsModel.ModelUpdated += RestorationElementsModel_ModelUpdated;
            IsVisible = false;
        }

        /// <summary>
        /// The constructor is private, so callers reach the model only through this shared
        /// instance.
        /// </summary>
        public static SiCToothSelectorModel Instance
        {
            get { return _instance; }
        }

        #endregion

        #region add
        public override void AddItem(SiSToothSelectorItemInfo info)
        {
            // Jaw flags are applied before any early return, so even a mode-only message still
            // updates the upper or lower jaw state on the controller.
            SetJawDetails(info);

            // A mode-only message never creates or updates a list item. Both setters run the
            // display mapping, so it runs twice: first with the new type and the old design mode,
            // then with both new values.
            if (info.m_eMessageMode == SiEToothSelectorMessageMode.even_message)
            {
                ActiveRestorationType = info.m_eRestorationType;
                ActiveDesignMode = info.m_eDesignMode;
                return;
            }

            // Pontic items in even_drall_message mode leave the active type and design mode
            // untouched. Every other item that is not mode-only may change them, subject to the
            // filters below.
            if (info.m_eMessageMode != SiEToothSelectorMessageMode.even_drall_message ||
                info.m_eRestorationType != EInterfaceRestorationType.eResType_Pontic)
            {
                // UNKNOWN and abutment types never become the active type, so adding an abutment
                // item keeps the currently active type and its display mapping.
                if (info.m_eRestorationType != EInterfaceRestorationType.UNKNOWN_RESTORATION_TYPE &&
                    info.m_eRestorationType != EInterfaceRestorationType.eResType_Abutment)
                {
                    ActiveRestorationType = info.m_eRestorationType;
                }
                // The design mode is taken only when it is defined. The restoration type check
                // means an abutment item is ignored here even when it carries a valid mode.
                if (info.m_eDesignMode != EInterfaceRestorationDesignMode.UNDEFINED_DESIGN_MODE &&
                    info.m_eRestorationType != EInterfaceRestorationType.eResType_Abutment)
                {
                    ActiveDesignMode = info.m_eDesignMode;
                }
            }

            // An item counts as the same one when its start and stop teeth match and its element
            // ID is either unset or equal. The first such item is updated in place and nothing is
            // added. Example: an existing item spanning 14 to 16 with a null ID absorbs any
            // incoming 14 to 16 info, whatever that info's ID is.
            foreach (SiCToothSelectorItemInfoViewModel item in Items)
            {
                if (item.StartTooth.Equals(info.m_nStartTooth))
                {
                    if (item.StopTooth.Equals(info.m_nStopTooth))
                    {
                        if (item.RestorationElementID == null || item.RestorationElementID.Equals(info.m_sRestorationElementID))
                        {
                            item.Update(info, true);
                            return;
                        }
                    }
                }
            }
            // No item covers the same range with a compatible ID, so the base list adds a new one.
            base.AddItem(info);
        }        
        #endregion

        #region update
        /// <summary>
        /// Unlike AddItem, items that are not mode-only do not touch the active type or design mode
        /// here. They go straight to the base update once the jaw flags are set.
        /// </summary>
        public override bool UpdateItem(SiSToothSelectorItemInfo info)
        {
            SetJawDetails(info);

            // Mode-only message: reports success without passing anything to the base list.
            if (info.m_eMessageMode == SiEToothSelectorMessageMode.even_message)
            {
                ActiveRestorationType = info.m_eRestorationType;
                ActiveDesignMode = info.m_eDesignMode;
                return true;
            }

            bool res = base.UpdateItem(info);
            return res;
        }

        /// <summary>
        /// The setter reruns the display mapping with the current restoration type and raises a
        /// change notification on every assignment, even when the value is unchanged.
        /// </summary>
        protected EInterfaceRestorationDesignMode ActiveDesignMode
        {
            get { return _activeDesignMode; }
            set
            {
                _activeDesignMode = value;
                OnActiveRestorationTypeChanged(_activeRestorationType, _activeDesignMode);
                OnPropertyChanged("ActiveRestorationType");
            }
        }
        #endregion

        #region remove

        /// <summary>
        /// SetJawDetails is not called here. The jaw flags can only be reset on removal, never set.
        /// </summary>
        public override bool RemoveItem(SiSToothSelectorItemInfo info)
        {
            // A mode-only remove message updates just the restoration type, keeping the current
            // design mode. It then regenerates the items instead of removing anything.
            if (info.m_eMessageMode == SiEToothSelectorMessageMode.even_message)
            {
                ActiveRestorationType = info.m_eRestorationType;
                GenerateToothSelectorItems();
                return true;
            }

            // Removing an item that starts on a virtual jaw tooth clears that jaw's selected and
            // enabled flags before the base removal. As in SetJawDetails, Upper drives the OK
            // flags and Lower drives the UK flags.
            if (info.m_nStartTooth.Equals(SiEVirtualToothNo.Upper))
            {
                SiCToothSelectorController.Instance.OKSelected = false;
                SiCToothSelectorController.Instance.OKEnabled = false;
            }
            else if (info.m_nStartTooth.Equals(SiEVirtualToothNo.Lower))
            {
                SiCToothSelectorController.Instance.UKSelected = false;
                SiCToothSelectorController.Instance.UKEnabled = false;
            }

            bool res = base.RemoveItem(info);
            return res;
        }

        public override void ClearItems()
        {
            // Call base clear item first
            base.ClearItems();
            IsVisible = false;
            SiCToothSelectorController.Instance.OKSelected = false;
            SiCToothSelectorController.Instance.UKSelected = false;
            SiCToothSelectorController.Instance.OKEnabled = false;
            SiCToothSelectorController.Instance.UKEnabled = false;
            // Called after every flag is reset, so whatever it produces sees both jaws deselected
            // and disabled.
            GenerateToothSelectorItems();
        }

        #endregion remove

        #region UpdateControl

        /// <summary>
        /// Ties the three subscriptions to visibility. Hiding removes the handlers the constructor
        /// added, and showing adds them again.
        /// </summary>
        protected override void OnIsVisibleChanged(EventArgs eventArgs)
        {
            if (!IsVisible)
            {
                SiCToothSelectorController.Instance.ElementClicked -= OnElementClicked;
                SiCToothSelectorController.Instance.JawClicked -= OnJawClicked;
                SiCRestorationSelectorController.Instance.RestorationElementsModel.ModelUpdated -= RestorationElementsModel_ModelUpdated;
            }
            else
            {
                SiCToothSelectorController.Instance.ElementClicked += OnElementClicked;
                SiCToothSelectorController.Instance.JawClicked += OnJawClicked;
                SiCRestorationSelectorController.Instance.RestorationElementsModel.ModelUpdated += RestorationElementsModel_ModelUpdated;
            }
        }

        #endregion // UpdateControl

        #region Helper

        /// <summary>
        /// Like ActiveDesignMode, every assignment reruns the display mapping with the current
        /// design mode and raises a change notification.
        /// </summary>
        public EInterfaceRestorationType ActiveRestorationType
        {
            get { return _activeRestorationType; }
            set
            {
                _activeRestorationType = value;
                OnActiveRestorationTypeChanged(_activeRestorationType, _activeDesignMode);
                OnPropertyChanged("ActiveRestorationType");
            }
        }

        /// <summary>
        /// Only items whose start tooth is one of the virtual jaw numbers change controller state;
        /// all other items leave the jaw flags alone. Upper maps to the OK flags and Lower to the
        /// UK flags.
        /// </summary>
        private void SetJawDetails(SiSToothSelectorItemInfo info)
        {
            if (info.m_nStartTooth.Equals(SiEVirtualToothNo.Upper))
            {
                // Tooth selecion status
                if (!info.m_eSelectionMode.Equals(SiEToothSelectorElementSelectionMode.SI_SELECTOR_UNKNOW))
                {
                    // An unknown selection mode leaves the selected flag as it was. DESELECTED
                    // clears it and every other mode sets it. Example: PRIMARY and
                    // READY_FOR_DELETE both mark the jaw selected.
                    if (info.m_eSelectionMode.Equals(SiEToothSelectorElementSelectionMode.SI_SELECTOR_DESELECTED))
                    {
                        SiCToothSelectorController.Instance.OKSelected = false;
                    }
                    else
                    {
                        SiCToothSelectorController.Instance.OKSelected = true;
                    }
                }

                // Tooth enable status
                if (info.isEnabled.HasValue)
                {
                    // isEnabled is nullable, and a null value keeps the current enabled flag.
                    SiCToothSelectorController.Instance.OKEnabled = info.isEnabled.Value;
                }
            }
            else if (info.m_nStartTooth.Equals(SiEVirtualToothNo.Lower))
            {
                // Tooth selecion status
                if (!info.m_eSelectionMode.Equals(SiEToothSelectorElementSelectionMode.SI_SELECTOR_UNKNOW))
                {
                    // The same rules as for the upper jaw, applied to the UK flags.
                    if (info.m_eSelectionMode.Equals(SiEToothSelectorElementSelectionMode.SI_SELECTOR_DESELECTED))
                    {
                        SiCToothSelectorController.Instance.UKSelected = false;
                    }
                    else
                    {
                        SiCToothSelectorController.Instance.UKSelected = true;
                    }
                }

                // Tooth enable status
                if (info.isEnabled.HasValue)
                {
                    SiCToothSelectorController.Instance.UKEnabled = info.isEnabled.Value;
                }
            }
        }

        /// <summary>
        /// Turns the model's restoration type and design mode into the controller's overlay
        /// (smarty) type and display restoration type. Several cases set only one of the two and
        /// leave the other at its earlier value. Types with no case change neither. Example:
        /// eResType_Abutment sets only the overlay, so the display restoration type stays as
        /// before.
        /// </summary>
        private void OnActiveRestorationTypeChanged(EInterfaceRestorationType activeRestorationType, EInterfaceRestorationDesignMode activeDesignMode)
        {
            switch (activeRestorationType)
            {
                case EInterfaceRestorationType.NO_RESTORATION_TYPE:
                    SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Empty;
                    SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.Default;
                    break;

                case EInterfaceRestorationType.eResType_Jacket:
                    SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Empty;
                    SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.Full;
                    break;

                // These types clear the overlay and pick the display type by design mode. With the
                // starting state of Temporary and INVALID_DESIGN_MODE, this case gives
                // DefaultYellow.
                case EInterfaceRestorationType.eResType_Temporary:
                case EInterfaceRestorationType.eResType_Partial_Denture:
                case EInterfaceRestorationType.eResType_Temporary_Crown:
                case EInterfaceRestorationType.eResType_Temporary_Bridge:
                    {
                        SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Empty;
                        switch (activeDesignMode)
                        {
                            case EInterfaceRestorationDesignMode.BRIDGE_MODE:
                                SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.ModulaDefault;
                                break;
                            case EInterfaceRestorationDesignMode.MODULA_FRAME_DESIGN_MODE:
                                SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.ModulaPartialFramework;
                                break;
                            default:
                                SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.DefaultYellow;
                                break;
                        }
                        break;
                    }

                case EInterfaceRestorationType.eResType_AutoGen_Abutment:
                    {
                        SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Empty;
                        SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.DefaultWithAbutment;
                        break;
                    }

                // Plain custom restorations set only the display type. INVALID_DESIGN_MODE is
                // listed here, so a custom restoration without a valid mode still gets
                // DefaultCustom.
                case EInterfaceRestorationType.eResType_Custom:
                    switch (activeDesignMode)
                    {
                        case EInterfaceRestorationDesignMode.INVALID_DESIGN_MODE:
                        case EInterfaceRestorationDesignMode.DEFAULT_DESIGN_MODE:
                        case EInterfaceRestorationDesignMode.ABUTMENT_DESIGN_MODE:
                        case EInterfaceRestorationDesignMode.TBAR_DESIGN_MODE:
                        case EInterfaceRestorationDesignMode.RETAINING_BAR_DESIGN_MODE:
                        case EInterfaceRestorationDesignMode.LOCATOR_DESIGN_MODE:
                        case EInterfaceRestorationDesignMode.SMART_EDITOR_DESIGN_MODE:
                        case EInterfaceRestorationDesignMode.SMART_EDITOR_PINPOINT_MODE:
                            SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.DefaultCustom;
                            break;

                        default:
                            SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.DefaultWithBlankLabel;
                            break;
                    }

                    break;

                // Differs from eResType_Custom because INVALID_DESIGN_MODE is not listed. That
                // mode falls to the default and gives DefaultWithBlankLabel.
                case EInterfaceRestorationType.eResType_Custom_Abutment:
                case EInterfaceRestorationType.eResType_Custom_Bridge:
                case EInterfaceRestorationType.eResType_Custom_Bar:
                case EInterfaceRestorationType.eResType_Custom_Splint:
                    switch (activeDesignMode)
                    {
                        case EInterfaceRestorationDesignMode.DEFAULT_DESIGN_MODE:
                        case EInterfaceRestorationDesignMode.ABUTMENT_DESIGN_MODE:
                        case EInterfaceRestorationDesignMode.TBAR_DESIGN_MODE:
                        case EInterfaceRestorationDesignMode.RETAINING_BAR_DESIGN_MODE:
                        case EInterfaceRestorationDesignMode.LOCATOR_DESIGN_MODE:
                        case EInterfaceRestorationDesignMode.SMART_EDITOR_DESIGN_MODE:
                        case EInterfaceRestorationDesignMode.SMART_EDITOR_PINPOINT_MODE:
                            SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.DefaultCustom;
                            break;

                        default:
                            SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.DefaultWithBlankLabel;
                            break;
                    }

                    break;

                // Bridge types set only the display type: BRIDGE_MODE gives DefaultWithCap and any
                // other mode gives DefaultWithBridge. The overlay is kept.
                case EInterfaceRestorationType.eResType_Bridge:
                case EInterfaceRestorationType.eResType_Bridge_Framework:
                case EInterfaceRestorationType.eResType_Bridge_Anatomic:
                    if (activeDesignMode == EInterfaceRestorationDesignMode.BRIDGE_MODE)
                    {
                        SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.DefaultWithCap;
                    }
                    else
                    {
                        SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.DefaultWithBridge;
                    }
                    break;

                // Abutments set only the overlay, chosen by design mode with Abutment as the
                // fallback.
                case EInterfaceRestorationType.eResType_Abutment:
                    {
                        switch (activeDesignMode)
                        {
                            case EInterfaceRestorationDesignMode.LOCATOR_DESIGN_MODE:
                                SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Locator;
                                break;

                            case EInterfaceRestorationDesignMode.SMART_EDITOR_DESIGN_MODE:
                                SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.DesignSmarty;
                                break;

                            case EInterfaceRestorationDesignMode.SMART_EDITOR_PINPOINT_MODE:
                                SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.DesignSmartyPinpoint;
                                break;

                            default:
                                SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Abutment;
                                break;
                        }
                        break;
                    }

                // Only the overlay is set; the display restoration type is kept.
                case EInterfaceRestorationType.eResType_Attachment:
                    SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Attachment;
                    break;

                // The overlay follows the design mode, with Pontic as the fallback. The display
                // type changes only in lab mode, to ExternalBridge, and is kept otherwise.
                case EInterfaceRestorationType.eResType_Pontic:
                    {
                        switch (activeDesignMode)
                        {
                            case EInterfaceRestorationDesignMode.COPING_DESIGN_MODE:
                                SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Coping;
                                break;

                            case EInterfaceRestorationDesignMode.FRAMEWORK_DESIGN_MODE:
                                SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Framework;
                                break;

                            case EInterfaceRestorationDesignMode.ANATOMIC_DESIGN_MODE:
                                SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Anatomic;
                                break;

                            case EInterfaceRestorationDesignMode.REDUCED_DESIGN_MODE:
                                SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Reduced;
                                break;

                            default:
                                SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Pontic;
                                break;
                        }

                        if (IsInLabMode())
                        {
                            SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.ExternalBridge;
                        }
                        break;
                    }

                case EInterfaceRestorationType.eResType_Veneer:
                    SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.Veneer;
                    SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Veneer;
                    break;

                case EInterfaceRestorationType.eResType_Inlay:
                case EInterfaceRestorationType.eResType_Onlay:
                    {
                        SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Empty;
                        SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.InOnlay;
                        break;
                    }

                // Only the display type is set; the overlay is kept.
                case EInterfaceRestorationType.PE_DESIGNER_OUTLINE:
                    SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.DefaultDesigner;
                    break;

                // Unlike the bridge types above, this case also clears the overlay and does not
                // look at the design mode.
                case EInterfaceRestorationType.eResType_External_Bridge:
                    SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Empty;
                    SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.DefaultWithBridge;
                    break;

                case EInterfaceRestorationType.PE_DESIGNER_ONLAY:
                    SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Empty;
                    SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.InOnlayWithAbutment;
                    break;

                case EInterfaceRestorationType.eResType_Model:
                    SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Empty;
                    SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.DefaultYellow;
                    break;
            }
        }

        /// <summary>
        /// Maps selector message modes to selection states. UNKNOW becomes Undefined, while
        /// DESELECTED and any value not listed become Nothing.
        /// </summary>
        private SiEToothSelectionState ConvertSelectionState(SiEToothSelectorElementSelectionMode selectionMode)
        {
            switch (selectionMode)
            {
                case SiEToothSelectorElementSelectionMode.SI_SELECTOR_PRIMARY:
                    return SiEToothSelectionState.Primary;
                case SiEToothSelectorElementSelectionMode.SI_SELECTOR_SELECTED:
                    return SiEToothSelectionState.Selected;
                case SiEToothSelectorElementSelectionMode.SI_SELECTOR_READY_FOR_DELETE:
                    return SiEToothSelectionState.ReadyForDelete;
                case SiEToothSelectorElementSelectionMode.SI_SELECTOR_UNKNOW:
                    return SiEToothSelectionState.Undefined;

                default:
                    return SiEToothSelectionState.Nothing;
            }
        }

        #endregion // Helper

        #region Item Generating Methods

        /// <summary>
        /// Builds a blank view model without reading info.
        /// </summary>
        protected override SiISelectionListItem CreateItemModel(SiSToothSelectorItemInfo info)
        {
            SiCToothSelectorItemInfoViewModel itemModel = new SiCToothSelectorItemInfoViewModel();
            return itemModel;
        }

        /// <summary>
        /// Looks up an item by restoration element ID only, ignoring the tooth range that AddItem
        /// matches on. The first match wins, and null means no item has that ID.
        /// </summary>
        protected override SiISelectionListItem GetItemModel(SiSToothSelectorItemInfo info)
        {
            foreach (SiCToothSelectorItemInfoViewModel item in Items)
            {
                if (info.m_sRestorationElementID == item.RestorationElementID)
                {
                    return item;
                }
            }
            return null;
        }

        #endregion Item Generating Methods

        /// <summary>
        /// Writes a plain-text dump of every item's properties to the console, one block per item
        /// between opening and closing markers.
        /// </summary>
        private void PrintItems()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("[ToothSelectorRestorations]");

            foreach (SiCToothSelectorItemInfoViewModel tsinfo in Items)
            {
                sb.AppendLine("<ItemProperties>");
                sb.AppendLine(String.Format("{0}: {1}", "MessageMode", tsinfo.MessageMode));
                sb.AppendLine(String.Format("{0}: {1}", "StartTooth", tsinfo.StartTooth));
                sb.AppendLine(String.Format("{0}: {1}", "StopTooth", tsinfo.StopTooth));
                sb.AppendLine(String.Format("{0}: {1}", "RestorationElementID", tsinfo.RestorationElementID));
                sb.AppendLine(String.Format("{0}: {1}", "BridgeID", tsinfo.BridgeID));
                sb.AppendLine(String.Format("{0}: {1}", "DesignMode", tsinfo.DesignMode));
                sb.AppendLine(String.Format("{0}: {1}", "RestorationType", tsinfo.RestorationType));
                sb.AppendLine(String.Format("{0}: {1}", "SelectionMode", tsinfo.SelectionMode));
                sb.AppendLine(String.Format("{0}: {1}", "CurrentLayer", tsinfo.CurrentLayer));
                sb.AppendLine(String.Format("{0}: {1}", "Layers", tsinfo.Layers.ToString()));
                sb.AppendLine(String.Format("{0}: {1}", "HasLayerWithRestoration", tsinfo.HasLayerWithRestoration));
                sb.AppendLine("</ItemProperties>");
            }

            sb.AppendLine("[/ToothSelectorRestorations]");

            System.Console.WriteLine(sb.ToString());
        }

        #region OnClick

        /// <summary>
        /// Created during type initialization, which runs the private constructor and its event
        /// subscriptions once.
        /// </summary>
        private static readonly SiCToothSelectorModel _instance = new SiCToothSelectorModel();

        /// <summary>
        /// Sends a data-select message for a clicked element. The message carries the element's ID
        /// only when a listed item has that ID.
        /// </summary>
        private void OnElementClicked(SiCToothSelectorController c, SiCToothSelectorClickEventArgs e)
        {
            foreach (SiCToothSelectorItemInfoViewModel item in Instance.Items)
            {
                if (e.RestorationElementId == item.RestorationElementID)
                {
                    // The start tooth is ToothNumber without its last two digits, and the stop
                    // tooth is the last two digits. Below 100 the start falls back to the number
                    // itself. Example: 1416 gives start 14 and stop 16, while 36 gives 36/100 = 0,
                    // so start and stop are both 36. A left click maps to LEFT and any other click
                    // to RIGHT.
                    SiCSelectionListManager.Instance.Send(new SiSMessageWFASelectionListData()
                    {
                        selectionListKey = new SiCSelectionListKey(SiESelectionTarget.SELECTION_TARGET_IDC_TOOTH_SELECTOR),
                        selectionClickType = SiESelectionClickType.EMSGMODE_DATASELECT,
                        m_ToothSelectorItemResponseInfo = new SiSToothSelectorItemResponseInfo()
                        {
                            m_nStartTooth = e.ToothNumber / 100 > 0 ? e.ToothNumber / 100 : e.ToothNumber % 100,
                            m_nStopTooth = e.ToothNumber % 100,
                            m_sRestorationElementID = item.RestorationElementID,
                            m_eResponseType = e.IsLeftButton ? SiEResponseType.LEFT : SiEResponseType.RIGHT
                        }
                    });
                    // Returning here keeps the fallback message below from also being sent. That
                    // fallback carries no element ID and covers clicks on a tooth with no matching
                    // item.
                    return;
                }
            }
            // In case of "Add Abutment" Mode
            SiCSelectionListManager.Instance.Send(new SiSMessageWFASelectionListData()
            {
                selectionListKey = new SiCSelectionListKey(SiESelectionTarget.SELECTION_TARGET_IDC_TOOTH_SELECTOR),
                selectionClickType = SiESelectionClickType.EMSGMODE_DATASELECT,
                m_ToothSelectorItemResponseInfo = new SiSToothSelectorItemResponseInfo()
                {
                    m_nStartTooth = e.ToothNumber / 100 > 0 ? e.ToothNumber / 100 : e.ToothNumber % 100,
                    m_nStopTooth = e.ToothNumber % 100,
                    m_eResponseType = e.IsLeftButton ? SiEResponseType.LEFT : SiEResponseType.RIGHT
                }
            });
        }

        /// <summary>
        /// Jaw clicks send the raw ToothNumber as both start and stop, without the two-digit split
        /// used for element clicks, and carry no element ID.
        /// </summary>
        public void OnJawClicked(SiCToothSelectorController c, SiCToothSelectorClickEventArgs e)
        {
            SiCSelectionListManager.Instance.Send(new SiSMessageWFASelectionListData()
            {
                selectionListKey = new SiCSelectionListKey(SiESelectionTarget.SELECTION_TARGET_IDC_TOOTH_SELECTOR),
                selectionClickType = SiESelectionClickType.EMSGMODE_DATASELECT,
                m_ToothSelectorItemResponseInfo = new SiSToothSelectorItemResponseInfo()
                {
                    m_nStartTooth = e.ToothNumber,
                    m_nStopTooth = e.ToothNumber,
                    m_eResponseType = e.IsLeftButton ? SiEResponseType.LEFT : SiEResponseType.RIGHT
                }
            });
        }
        #endregion // OnClick

        /// <summary>
        /// Nothing needs preparing when a list update begins.
        /// </summary>
        public void ListUpdateStarted()
        {
        }
        /// <summary>
        /// The tooth selector items are regenerated only once the list update has finished.
        /// </summary>
        public void ListUpdateCompleted()
        {
            GenerateToothSelectorItems();
        }

        /// <summary>
        /// Any update of the restoration elements model triggers a regeneration; the sender and
        /// event data are not read.
        /// </summary>
        private void RestorationElementsModel_ModelUpdated(object sender, EventArgs e)
        {
            GenerateToothSelectorItems();
        }

        /// <summary>
        /// Lab mode is read from the controller's static display mode. It decides whether a pontic
        /// switches the display type to ExternalBridge.
        /// </summary>
        private static bool IsInLabMode()
        {
            return SiCToothSelectorController.ToothSelectorDisplayMode == SiEToothSelectorDisplayMode.LAB_MODE;
        }

        /// <summary>
        /// This list always reports that it is not shown on the crystal layer.
        /// </summary>
        public override bool ShowOnCrystalLayer()
        {
            return false;
        }
    }
}
