/*
 * Translates data between the portal-interface types seen by the client and the matching host-side
 * types, one static method per kind of data. The Convert overloads map a message enum to the event
 * enum of the same meaning and throw ArgumentOutOfRangeException for a value with no case. The
 * step-menu and session-type mappers fall back to an INVALID member instead. The copy methods move
 * fields from a source object into a target supplied by the caller, do nothing when the source is
 * null, and append to target lists rather than clearing them. Convert_EnvironmentToClient alone
 * reads shared state: the odontogram manager singleton and the calling thread's UI culture.
 */
namespace SiCommonGUI.ConnectPortal
{
    #region Using directives
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading;
    using System.Windows;

    using SiCommonGUI.Controller;
    using SiCommonGUI.Managers;

    using VelleVan;
    using VelleVan.Consts;

    using SiCommonPortalInterface;
    using PortalOrder = SiCommonPortalInterface.PortalOrder;
    using PortalReceiveOrder = SiCommonPortalInterface.PortalReceiveOrder;
    #endregion

    /// <summary>
    /// Has no fields and keeps nothing between calls, so its methods can be called in any order and
    /// from any thread, apart from what the environment converter reads from the current thread.
    /// </summary>
    internal static class SiCPortalDataConverter
    {
        /// <summary>
        /// Maps a portal control message to the control event of the same meaning; the client's
        /// load results become the core's succeeded and failed. A value with no case throws ArgumentOutOfRangeException. This covers a newly added enum
        /// member and an integer cast to the enum, so a new message needs a case here.
        /// </summary>
        public static SiEPortalControlEvent Convert(SiEPortalControlMessage msg)
        {
            switch (msg)
            {
                case SiEPortalControlMessage.SI_E_CONTROL_MESSAGE_INVALID:
                    return SiEPortalControlEvent.SI_E_CONTROL_EVENT_INVALID;

                case SiEPortalControlMessage.SI_E_CONTROL_MESSAGE_STARTED:
                    return SiEPortalControlEvent.SI_E_CONTROL_EVENT_STARTED;

                case SiEPortalControlMessage.SI_E_CONTROL_MESSAGE_TERMINATED:
                    return SiEPortalControlEvent.SI_E_CONTROL_EVENT_TERMINATED;

                case SiEPortalControlMessage.SI_E_CONTROL_MESSAGE_SHUTDOWN:
                    return SiEPortalControlEvent.SI_E_CONTROL_EVENT_SHUTDOWN;

                case SiEPortalControlMessage.SI_E_CONTROL_MESSAGE_ENVIRONMENTDATACHANGED:
                    return SiEPortalControlEvent.SI_E_CONTROL_EVENT_ENVIRONMENTDATACHANGED;

                case SiEPortalControlMessage.SI_E_CONTROL_MESSAGE_ACCESSDENIED:
                    return SiEPortalControlEvent.SI_E_CONTROL_EVENT_ACCESSDENIED;

                // The target member is spelled SI_E_CONTROL_EVENT_SUCESSFUL, and code that matches
                // on the result has to use that spelling.
                case SiEPortalControlMessage.SI_E_CONTROL_MESSAGE_SUCCESSFUL:
                    return SiEPortalControlEvent.SI_E_CONTROL_EVENT_SUCESSFUL;

                case SiEPortalControlMessage.SI_E_CONTROL_MESSAGE_NOLICENSE:
                    return SiEPortalControlEvent.SI_E_CONTROL_EVENT_NOLICENSE;

                case SiEPortalControlMessage.SI_E_CONTROL_MESSAGE_CANCELED:
                    return SiEPortalControlEvent.SI_E_CONTROL_EVENT_CANCELED;

                case SiEPortalControlMessage.SI_E_CONTROL_MESSAGE_INITIALIZED:
                    return SiEPortalControlEvent.SI_E_CONTROL_EVENT_INITIALIZED;

                case SiEPortalControlMessage.LOAD_DLL_SUCCESS:
                    return SiEPortalControlEvent.SI_PORTAL_CONTROL_EVENT_SUCCEED;

                // LOAD_DLL_FAILED and LOAD_DLL_NOT_FOUND share one case, so a handler of
                // SI_PORTAL_CONTROL_EVENT_FAILED cannot tell these two messages apart from the
                // event alone.
                case SiEPortalControlMessage.LOAD_DLL_FAILED:
                case SiEPortalControlMessage.LOAD_DLL_NOT_FOUND:
                    return SiEPortalControlEvent.SI_PORTAL_CONTROL_EVENT_FAILED;

                // A close request yields the same SI_E_CONTROL_EVENT_SHUTDOWN as
                // SI_E_CONTROL_MESSAGE_SHUTDOWN, so from here on both are handled identically and
                // the fact that the client asked to close is not kept.
                case SiEPortalControlMessage.CLOSE_APPLICATION_REQUEST:
                    return SiEPortalControlEvent.SI_E_CONTROL_EVENT_SHUTDOWN;
            }

            throw new ArgumentOutOfRangeException("msg");
        }

        /// <summary>
        /// Maps an order message to an order event. Only SI_E_ORDER_MESSAGE_ACTIVATEORDER produces
        /// an event other than INVALID. The three GET requests are accepted but fold into
        /// SI_E_ORDER_EVENT_INVALID, and a value with no case throws ArgumentOutOfRangeException.
        /// </summary>
        public static SiEPortalOrderEvent Convert(SiEPortalOrderMessage msg)
        {
            switch (msg)
            {
                case SiEPortalOrderMessage.SI_E_ORDER_MESSAGE_INVALID:
                    return SiEPortalOrderEvent.SI_E_ORDER_EVENT_INVALID;

                case SiEPortalOrderMessage.SI_E_ORDER_MESSAGE_ACTIVATEORDER:
                    return SiEPortalOrderEvent.SI_E_ORDER_EVENT_ACTIVATEORDER;

                // These three requests return INVALID rather than throwing, so the result alone
                // does not distinguish them from SI_E_ORDER_MESSAGE_INVALID. Giving one of them
                // its own event means moving it out of this case group.
                case SiEPortalOrderMessage.SI_E_ORDER_MESSAGE_GETNCSLAYOUT:
                case SiEPortalOrderMessage.SI_E_ORDER_MESSAGE_GETIMAGEWAVEFRONT:
                case SiEPortalOrderMessage.SI_E_ORDER_MESSAGE_GETOPPOSINGMODEL:
                    return SiEPortalOrderEvent.SI_E_ORDER_EVENT_INVALID;
            }

            throw new ArgumentOutOfRangeException("msg");
        }

        /// <summary>
        /// A one-to-one mapping of the five receive-order messages onto the receive-order events of
        /// the same name. Any other value, such as an integer cast to the enum, reaches the throw
        /// below.
        /// </summary>
        public static SiEPortalReceiveOrderEvent Convert(SiEPortalReceiveOrderMessage msg)
        {
            switch (msg)
            {
                case SiEPortalReceiveOrderMessage.SI_E_RECEIVE_ORDER_MESSAGE_INVALID:
                    return SiEPortalReceiveOrderEvent.SI_E_RECEIVE_ORDER_EVENT_INVALID;

                case SiEPortalReceiveOrderMessage.SI_E_RECEIVE_ORDER_MESSAGE_STARTED:
                    return SiEPortalReceiveOrderEvent.SI_E_RECEIVE_ORDER_EVENT_STARTED;

                case SiEPortalReceiveOrderMessage.SI_E_RECEIVE_ORDER_MESSAGE_COMPLETED:
                    return SiEPortalReceiveOrderEvent.SI_E_RECEIVE_ORDER_EVENT_COMPLETED;

                case SiEPortalReceiveOrderMessage.SI_E_RECEIVE_ORDER_MESSAGE_FAILED:
                    return SiEPortalReceiveOrderEvent.SI_E_RECEIVE_ORDER_EVENT_FAILED;

                case SiEPortalReceiveOrderMessage.SI_E_RECEIVE_ORDER_MESSAGE_CANCELED:
                    return SiEPortalReceiveOrderEvent.SI_E_RECEIVE_ORDER_EVENT_CANCELED;
            }

            throw new ArgumentOutOfRangeException("msg");
        }

        /// <summary>
        /// Only INVALID and FILTERCHANGED have a case. Any other configuration message, including a
        /// member added to the enum later, throws ArgumentOutOfRangeException instead of being
        /// ignored.
        /// </summary>
        public static SiEPortalConfigurationEvent Convert(SiEPortalConfigurationMessage msg)
        {
            switch (msg)
            {
                case SiEPortalConfigurationMessage.SI_E_CONFIGURATION_MESSAGE_INVALID:
                    return SiEPortalConfigurationEvent.SI_E_CONFIGURATION_EVENT_INVALID;

                case SiEPortalConfigurationMessage.SI_E_CONFIGURATION_MESSAGE_FILTERCHANGED:
                    return SiEPortalConfigurationEvent.SI_E_CONFIGURATION_EVENT_FILTERCHANGED;
            }

            throw new ArgumentOutOfRangeException("msg");
        }

        /// <summary>
        /// Maps the case-info messages one to one. The INVALID target is named
        /// SI_E_CASE_INFO_INVALID, without the EVENT segment the other three target members carry.
        /// </summary>
        public static SiEPortalCaseInfoEvent Convert(SiEPortalCaseInfoMessage msg)
        {
            switch (msg)
            {
                case SiEPortalCaseInfoMessage.SI_E_CASE_INFO_MESSAGE_INVALID:
                    return SiEPortalCaseInfoEvent.SI_E_CASE_INFO_INVALID;

                case SiEPortalCaseInfoMessage.SI_E_CASE_INFO_MESSAGE_DELETED:
                    return SiEPortalCaseInfoEvent.SI_E_CASE_INFO_EVENT_DELETED;

                case SiEPortalCaseInfoMessage.SI_E_CASE_INFO_MESSAGE_NAVIGATE:
                    return SiEPortalCaseInfoEvent.SI_E_CASE_INFO_EVENT_NAVIGATE;

                case SiEPortalCaseInfoMessage.SI_E_CASE_INFO_MESSAGE_RECEIVED_ORDER:
                    return SiEPortalCaseInfoEvent.SI_E_CASE_INFO_EVENT_RECEIVED_ORDER;
            }

            throw new ArgumentOutOfRangeException("msg");
        }

        /// <summary>
        /// Copies progress, short description and ID from the portal work-indicator data into
        /// WorkIndicatorMsg and translates its event. A null source leaves every field of
        /// WorkIndicatorMsg as it was, the task included.
        /// </summary>
        public static void Convert_WorkIndicatorMsgToCerec(SiCPortalWorkIndicatorMsgData PortalWorkIndicatorMsgData, SWorkIndicatorMsgData WorkIndicatorMsg)
        {
            if (PortalWorkIndicatorMsgData != null)
            {
                // The three values are assigned as they come. No range check is made on iProgress,
                // so whatever progress the client reports is passed on unchanged.
                WorkIndicatorMsg.iProgress = PortalWorkIndicatorMsgData.iProgress;
                WorkIndicatorMsg.sDescShort = PortalWorkIndicatorMsgData.sDescShort;
                WorkIndicatorMsg.sID = PortalWorkIndicatorMsgData.sID;
                // An event other than BEGIN, END or UPDATE takes the default branch. That leaves
                // WorkIndicatorMsg.eEvent at its previous value, while progress, description, ID
                // and task are still overwritten.
                switch (PortalWorkIndicatorMsgData.eEvent)
                {
                    case SiEPortalWorkIndicatorEvent.SI_E_WORK_INDICATOR_EVENT_BEGIN: WorkIndicatorMsg.eEvent = EWorkIndicatorEvent.SI_E_WORK_INDICATOR_BEGIN; break;
                    case SiEPortalWorkIndicatorEvent.SI_E_WORK_INDICATOR_EVENT_END: WorkIndicatorMsg.eEvent = EWorkIndicatorEvent.SI_E_WORK_INDICATOR_END; break;
                    case SiEPortalWorkIndicatorEvent.SI_E_WORK_INDICATOR_EVENT_UPDATE: WorkIndicatorMsg.eEvent = EWorkIndicatorEvent.SI_E_WORK_INDICATOR_UPDATE; break;
                    default: break;
                }
                // Set for every non-null source, whatever the event, so this converter only ever
                // produces the NOTIFY task.
                WorkIndicatorMsg.eTask = EWorkIndicatorTask.SI_E_WORK_INDICATOR_TASK_NOTIFY;
            }
        }

        /// <summary>
        /// Fills the environment data sent to the client from process-wide state rather than from
        /// an argument: the ignore string from SiSStringTemplates, the odontogram type from the
        /// SiCOdontogramManager singleton and the culture of the calling thread. environmentData
        /// must be non-null, because the first assignment already dereferences it.
        /// </summary>
        public static void Convert_EnvironmentToClient(SiCPortalEnvironmentData environmentData)
        {
            environmentData.m_sIgnorestring = SiSStringTemplates.GetIgnore();

            // Only SI_ODONTOGRAM_FDI is checked for. Every other odontogram type, including any
            // added later, is reported to the client as UNIVERSAL, so adding a third client mode
            // needs a new branch here.
            if (SiCOdontogramManager.Instance.Odontogram == SiEOdontogramType.SI_ODONTOGRAM_FDI)
            {
                environmentData.Odontogram = SiCPortalEnvironmentData.SiEPortalOdontogramType.SI_PORTAL_ODONTOGRAM_MODE_FDI;
            }
            else
            {
                environmentData.Odontogram = SiCPortalEnvironmentData.SiEPortalOdontogramType.SI_PORTAL_ODONTOGRAM_MODE_UNIVERSAL;
            }

            // CurrentUICulture belongs to the thread making this call. A worker thread whose UI
            // culture differs from the UI thread's sends its own culture. Name gives the culture
            // tag, for example "de-DE" for German (Germany) or "en-US" for English (United
            // States).
            CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentUICulture;
            environmentData.m_sCulture = ci.Name.ToString();
        }

        /// <summary>
        /// Translates a portal step-menu function into the host menu function with the same member
        /// name. Unlike the Convert overloads it does not throw for an unhandled value. Anything
        /// without a case, including a portal member added later, comes back as
        /// SI_FUNCTYPE_INVALID, so callers must test for that value themselves.
        /// </summary>
        public static SiEMenuItemFunction ConvertStepmenuClientToCerec(SiEPortalStepMenuItemFunction PortalFunction)
        {
            try
            {
                // This starting value is overwritten on every path through the switch, and the
                // default branch sets the same value explicitly, so it only matters if a case is
                // ever written without an assignment.
                SiEMenuItemFunction result = SiEMenuItemFunction.SI_FUNCTYPE_INVALID;

                // Cases are grouped by area (preparation, restoration, model order, camera, 2D
                // tools, arch design, stages, jaws), but their order has no effect. The language
                // allows each portal member to appear in at most one case label.
                switch (PortalFunction)
                {
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_AIRABRASION: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_AIRABRASION;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_OCCLUSAL_OPENING: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_OCCLUSAL_OPENING;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_CORE_BLOCKOUT: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_CORE_BLOCKOUT;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_TOOTH: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_TOOTH;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_BASE_MOCKUP: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_BASE_MOCKUP;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_FINISHLINE: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_FINISHLINE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_DIGITAL_OCCLUSION_SCHEME: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_DIGITAL_OCCLUSION_SCHEME;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_DIGITAL_SMILE_DESIGN: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_DIGITAL_SMILE_DESIGN;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_APPROVAL_OF_THE_FORM: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_APPROVAL_OF_THE_FORM;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_FORM: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_FORM;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_MATERIAL: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_MATERIAL;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_SHADE: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_SHADE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_STAIN: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_STAIN;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_ROTATIONAL_ALIGNMENT: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_ROTATIONAL_ALIGNMENT;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_CHARACTERISATION: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_CHARACTERISATION;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_ACCEPT_VALIDATION: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_ACCEPT_VALIDATION;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_MORPHOLOGICAL_GUIDES: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_MORPHOLOGICAL_GUIDES;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_OCCLUSION_ADAPT: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_OCCLUSION_ADAPT;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_MARK_ACCEPTED_AREA: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_MARK_ACCEPTED_AREA;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_PREMOTION: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_PREMOTION;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_WAX_UP: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_WAX_UP;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_PRINTED_WAXUP_RESIN: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_PRINTED_WAXUP_RESIN;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_SPRUE: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_SPRUE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_ADJUST: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_ADJUST;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_INNER_GAP: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_INNER_GAP;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_INSIGHT_ASSEMBLY: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_INSIGHT_ASSEMBLY;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_CORE_ASSEMBLY: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_CORE_ASSEMBLY;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_APPROVAL_OF_CROWN: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_APPROVAL_OF_CROWN;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_DESIGN: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_DESIGN;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_REPAIR: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_REPAIR;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_PLANE: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_PLANE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_MODIFY: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_MODIFY;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_CROWN_BASE: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_CROWN_BASE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_CROSSPOINT: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_CROSSPOINT;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_SYNC: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_SYNC;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_PUSH: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_PUSH;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_RESET_3D: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_RESET_3D;
                        break;
                    // The only many-to-one entry in this switch. NEXT_MODIFY_3D_ERROR and
                    // NEXT_MODIFY_3D_MESSAGE both become SKIP_MODIFY_3D_MESSAGE, so the host side
                    // receives the same value for either and cannot tell which one the client
                    // sent.
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_NEXT_MODIFY_3D_ERROR:
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_NEXT_MODIFY_3D_MESSAGE:
                        result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_SKIP_MODIFY_3D_MESSAGE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_AUTOPLACEMENT: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_AUTOPLACEMENT;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_TEETH_ADJUST: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_TEETH_ADJUST;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_LINE_BRUSH_STROKE: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_LINE_BRUSH_STROKE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_OPTIMIZATION_OPTIMIZE: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_OPTIMIZATION_OPTIMIZE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_SMOOTH_ROUGHNESS: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_SMOOTH_ROUGHNESS;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_REQUIRED_REDUCE: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_REQUIRED_REDUCE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_SETTINGS: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_SETTINGS;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_SHOW_IMAGE: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_SHOW_IMAGE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_FDI_MODE: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_FDI_MODE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_ISO_MODE: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_ISO_MODE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_CAMERA_RESET_3D: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_CAMERA_RESET_3D;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_CAMERA_POSITIVE_2D: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_CAMERA_POSITIVE_2D;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_CAMERA_NEGATIVE_3D: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_CAMERA_NEGATIVE_3D;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_CAMERA_RESET_DIRECTIONS: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_CAMERA_RESET_DIRECTIONS;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_CAMERA_SWITCH_PROJECTION: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_CAMERA_SWITCH_PROJECTION;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_CAMERA_NEXT_TEETH: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_CAMERA_NEXT_TEETH;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_MODTOOL: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_MODTOOL;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_OCCLUSIONCHECK: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_OCCLUSIONCHECK;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_SYMMETRYCHECK: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_SYMMETRYCHECK;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_GINGIVAL: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_GINGIVAL;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_GINGIVALMASK: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_GINGIVALMASK;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_GINGIVALMODEL: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_GINGIVALMODEL;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_FULLMODEL: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_FULLMODEL;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_POINTSRECTANGLE: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_POINTSRECTANGLE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_REQUIRED_REDUCE: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_REQUIRED_REDUCE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_LINE_BRUSH_STROKE_OUTLINE: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_LINE_BRUSH_STROKE_OUTLINE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_REQUIRED_REPAIR: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_REQUIRED_REPAIR;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_DRAW_COLOR: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_DRAW_COLOR;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_DRAW_MASK: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_DRAW_MASK;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_DRAW_GUIDE: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_DRAW_GUIDE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_INVERT_SELECTION: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_INVERT_SELECTION;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_DRAW_POINTS_RECT: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_DRAW_POINTS_RECT;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_RESET_FOCUS: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_RESET_FOCUS;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_DRAW_OUTLINE: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_DRAW_OUTLINE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_BACK_FROM_2D_TOOL: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_BACK_FROM_2D_TOOL;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_REPAIR: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_2D_REPAIR;
                        break;
                    // SI_FUNCTYPE_PORTAL_UNKOWN maps to its own host member of the same spelling,
                    // so it stays distinct from the SI_FUNCTYPE_INVALID fallback used for
                    // unhandled values.
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_UNKOWN: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_UNKOWN;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_PLACEMENT: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_RESTORATION_PLACEMENT;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_DESIGN_MODEL_ARCH: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_DESIGN_MODEL_ARCH;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_DESIGN_REGIONS_MODEL_ARCH: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_DESIGN_REGIONS_MODEL_ARCH;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_DESIGN_WAXUP_ARCH: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_DESIGN_WAXUP_ARCH;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_DESIGN_MARGIN_ARCH: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_DESIGN_MARGIN_ARCH;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_DESIGN_TOOTH_WITH_RETRACTION_CORD_ARCH: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_DESIGN_TOOTH_WITH_RETRACTION_CORD_ARCH;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_DESIGN_PREPARED_TOOTH_ISOLATED_TARGET_AREA_ARCH: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_DESIGN_PREPARED_TOOTH_ISOLATED_TARGET_AREA_ARCH;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_DESIGN_PREPARED_TOOTH_GINGINVA_AREA_ARCH: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_DESIGN_PREPARED_TOOTH_GINGINVA_AREA_ARCH;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_DESIGN_FULL_MODEL_ARCH: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_DESIGN_FULL_MODEL_ARCH;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_DESIGN_MASK_ARCH: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_DESIGN_MASK_ARCH;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_NEW_STAGE_START_STAGE: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_NEW_STAGE_START_STAGE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_NEW_STAGE_FINISH_STAGE: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_NEW_STAGE_FINISH_STAGE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_NEW_STAGE_SET_NAME: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_NEW_STAGE_SET_NAME;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_ASSIGN_ARCHSEGMENT_DRAW: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_ASSIGN_ARCHSEGMENT_DRAW;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_ASSIGN_ARCHSEGMENT_ERASE: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_ASSIGN_ARCHSEGMENT_ERASE;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_LOWERJAW: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_LOWERJAW;
                        break;
                    case SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_UPPERJAW: result = SiEMenuItemFunction.SI_FUNCTYPE_PORTAL_MODEL_ORDER_UPPERJAW;
                        break;
                    // Falling back here instead of throwing lets any portal value through. A
                    // portal member added without a case silently becomes INVALID rather than
                    // failing loudly.
                    default: result = SiEMenuItemFunction.SI_FUNCTYPE_INVALID;
                        break;
                }
                return result;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Copies a portal message box (msgUnmanaged) into msgManaged. The destination is the first
        /// parameter and the source the second, the opposite of the parameter order in
        /// ConvertMessageClientToCerec. Nothing happens when the source is null. A null destination
        /// with a non-null source throws NullReferenceException at the latest when the caption is
        /// copied.
        /// </summary>
        public static void ConvertMessageCerecToClient(SiSMessageBoxData msgManaged, SiSPortalMessageBoxData msgUnmanaged)
        {
            try
            {
                if (msgUnmanaged != null)
                {
                    // Each of the three enums is translated by matching members of the same name.
                    // A source value equal to none of the listed members falls to default and
                    // leaves the destination field as it was, so a reused msgManaged can keep a
                    // stale flag, result or type.
                    switch (msgUnmanaged.eFlags)
                    {
                        case SiSPortalMessageBoxData.EPortalMessageBoxFlags.SI_MESSAGE_FLAGS_CRITICAL: msgManaged.eFlags = EMessageBoxFlags.SI_MESSAGE_FLAGS_CRITICAL; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxFlags.SI_MESSAGE_FLAGS_HIDE_TIMEOUT: msgManaged.eFlags = EMessageBoxFlags.SI_MESSAGE_FLAGS_HIDE_TIMEOUT; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxFlags.SI_MESSAGE_FLAGS_QUESTIONMARK: msgManaged.eFlags = EMessageBoxFlags.SI_MESSAGE_FLAGS_QUESTIONMARK; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxFlags.SI_MESSAGE_FLAGS_SERIOUS: msgManaged.eFlags = EMessageBoxFlags.SI_MESSAGE_FLAGS_SERIOUS; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxFlags.SI_MESSAGE_FLAGS_TIMEOUT: msgManaged.eFlags = EMessageBoxFlags.SI_MESSAGE_FLAGS_TIMEOUT; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxFlags.SI_MESSAGE_FLAGS_WARNING: msgManaged.eFlags = EMessageBoxFlags.SI_MESSAGE_FLAGS_WARNING; break;
                        default: break;
                    }
                    // Twelve result members have a case here, and the same twelve appear in the
                    // reverse method, so a result round-trips unchanged for exactly these values.
                    switch (msgUnmanaged.eResult)
                    {
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_ABORT: msgManaged.eResult = EMessageBoxResult.SI_MESSAGE_RESULT_ABORT; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_CANCEL: msgManaged.eResult = EMessageBoxResult.SI_MESSAGE_RESULT_CANCEL; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_IGNORE: msgManaged.eResult = EMessageBoxResult.SI_MESSAGE_RESULT_IGNORE; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_NEXT_TIME: msgManaged.eResult = EMessageBoxResult.SI_MESSAGE_RESULT_NEXT_TIME; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_NO: msgManaged.eResult = EMessageBoxResult.SI_MESSAGE_RESULT_NO; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_NO_TO_ALL: msgManaged.eResult = EMessageBoxResult.SI_MESSAGE_RESULT_NO_TO_ALL; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_OK: msgManaged.eResult = EMessageBoxResult.SI_MESSAGE_RESULT_OK; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_RETRY: msgManaged.eResult = EMessageBoxResult.SI_MESSAGE_RESULT_RETRY; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_TIMEOUT: msgManaged.eResult = EMessageBoxResult.SI_MESSAGE_RESULT_TIMEOUT; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_USER_DEFINED: msgManaged.eResult = EMessageBoxResult.SI_MESSAGE_RESULT_USER_DEFINED; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_YES: msgManaged.eResult = EMessageBoxResult.SI_MESSAGE_RESULT_YES; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_YES_TO_ALL: msgManaged.eResult = EMessageBoxResult.SI_MESSAGE_RESULT_YES_TO_ALL; break;
                        default: break;
                    }
                    // Fourteen box types are handled. Those ending in OCL or TIMEOUT are separate
                    // members, not combinations, so each needs its own case in both directions.
                    switch (msgUnmanaged.eType)
                    {
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_ABORT_IGNORE: msgManaged.eType = EMessageBoxType.SI_MESSAGE_TYPE_ABORT_IGNORE; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_ERROR: msgManaged.eType = EMessageBoxType.SI_MESSAGE_TYPE_ERROR; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_INFO: msgManaged.eType = EMessageBoxType.SI_MESSAGE_TYPE_INFO; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_INFO_CANCEL_OCL: msgManaged.eType = EMessageBoxType.SI_MESSAGE_TYPE_INFO_CANCEL_OCL; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_INFO_OCL: msgManaged.eType = EMessageBoxType.SI_MESSAGE_TYPE_INFO_OCL; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_INFO_OK_CANCEL_OCL: msgManaged.eType = EMessageBoxType.SI_MESSAGE_TYPE_INFO_OK_CANCEL_OCL; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_OK_CANCEL: msgManaged.eType = EMessageBoxType.SI_MESSAGE_TYPE_OK_CANCEL; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_OK_CANCEL_OCL: msgManaged.eType = EMessageBoxType.SI_MESSAGE_TYPE_OK_CANCEL_OCL; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_OK_CANCEL_OCL_TIMEOUT: msgManaged.eType = EMessageBoxType.SI_MESSAGE_TYPE_OK_CANCEL_OCL_TIMEOUT; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_OK_OCL: msgManaged.eType = EMessageBoxType.SI_MESSAGE_TYPE_OK_OCL; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_QUESTION_YESNO: msgManaged.eType = EMessageBoxType.SI_MESSAGE_TYPE_QUESTION_YESNO; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_RETRY_CANCEL_OCL: msgManaged.eType = EMessageBoxType.SI_MESSAGE_TYPE_RETRY_CANCEL_OCL; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_SERIOUS_OCL: msgManaged.eType = EMessageBoxType.SI_MESSAGE_TYPE_SERIOUS_OCL; break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_YESNO_NEXTTIME: msgManaged.eType = EMessageBoxType.SI_MESSAGE_TYPE_YESNO_NEXTTIME; break;
                        default: break;
                    }

                    // The nine plain fields are assigned unconditionally, null strings included.
                    // After this call they always mirror the source, even when an enum field above
                    // was left unchanged.
                    msgManaged.sCaption = msgUnmanaged.sCaption;
                    msgManaged.sErrorCode = msgUnmanaged.sErrorCode;
                    msgManaged.sExcClassName = msgUnmanaged.sExcClassName;
                    msgManaged.sExcFileName = msgUnmanaged.sExcFileName;
                    msgManaged.sExcHistoryTrace = msgUnmanaged.sExcHistoryTrace;
                    msgManaged.sText = msgUnmanaged.sText;
                    msgManaged.uiAutoCloseTimeout = msgUnmanaged.uiAutoCloseTimeout;
                    msgManaged.uiExcCodeLine = msgUnmanaged.uiExcCodeLine;
                    msgManaged.uiThreadID = msgUnmanaged.uiThreadID;
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// The mirror of the method above. It copies msgManaged into msgUnmanaged, again with the
        /// destination first. It translates the same six flags, twelve results and fourteen types
        /// and assigns the same nine plain fields. A message box converted one way and back
        /// therefore keeps every value that has a case in both switches.
        /// </summary>
        public static void ConvertMessageClientToCerec(SiSPortalMessageBoxData msgUnmanaged, SiSMessageBoxData msgManaged)
        {
            try
            {
                if (msgManaged != null)
                {
                    // As in the other direction, a value matching no single listed member leaves
                    // msgUnmanaged.eFlags untouched instead of clearing it.
                    switch (msgManaged.eFlags)
                    {
                        case EMessageBoxFlags.SI_MESSAGE_FLAGS_CRITICAL: msgUnmanaged.eFlags = SiSPortalMessageBoxData.EPortalMessageBoxFlags.SI_MESSAGE_FLAGS_CRITICAL; break;
                        case EMessageBoxFlags.SI_MESSAGE_FLAGS_HIDE_TIMEOUT: msgUnmanaged.eFlags = SiSPortalMessageBoxData.EPortalMessageBoxFlags.SI_MESSAGE_FLAGS_HIDE_TIMEOUT; break;
                        case EMessageBoxFlags.SI_MESSAGE_FLAGS_QUESTIONMARK: msgUnmanaged.eFlags = SiSPortalMessageBoxData.EPortalMessageBoxFlags.SI_MESSAGE_FLAGS_QUESTIONMARK; break;
                        case EMessageBoxFlags.SI_MESSAGE_FLAGS_SERIOUS: msgUnmanaged.eFlags = SiSPortalMessageBoxData.EPortalMessageBoxFlags.SI_MESSAGE_FLAGS_SERIOUS; break;
                        case EMessageBoxFlags.SI_MESSAGE_FLAGS_TIMEOUT: msgUnmanaged.eFlags = SiSPortalMessageBoxData.EPortalMessageBoxFlags.SI_MESSAGE_FLAGS_TIMEOUT; break;
                        case EMessageBoxFlags.SI_MESSAGE_FLAGS_WARNING: msgUnmanaged.eFlags = SiSPortalMessageBoxData.EPortalMessageBoxFlags.SI_MESSAGE_FLAGS_WARNING; break;
                        default: break;
                    }
                    switch (msgManaged.eResult)
                    {
                        case EMessageBoxResult.SI_MESSAGE_RESULT_ABORT: msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_ABORT; break;
                        case EMessageBoxResult.SI_MESSAGE_RESULT_CANCEL: msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_CANCEL; break;
                        case EMessageBoxResult.SI_MESSAGE_RESULT_IGNORE: msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_IGNORE; break;
                        case EMessageBoxResult.SI_MESSAGE_RESULT_NEXT_TIME: msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_NEXT_TIME; break;
                        case EMessageBoxResult.SI_MESSAGE_RESULT_NO: msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_NO; break;
                        case EMessageBoxResult.SI_MESSAGE_RESULT_NO_TO_ALL: msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_NO_TO_ALL; break;
                        case EMessageBoxResult.SI_MESSAGE_RESULT_OK: msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_OK; break;
                        case EMessageBoxResult.SI_MESSAGE_RESULT_RETRY: msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_RETRY; break;
                        case EMessageBoxResult.SI_MESSAGE_RESULT_TIMEOUT: msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_TIMEOUT; break;
                        case EMessageBoxResult.SI_MESSAGE_RESULT_USER_DEFINED: msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_USER_DEFINED; break;
                        case EMessageBoxResult.SI_MESSAGE_RESULT_YES: msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_YES; break;
                        case EMessageBoxResult.SI_MESSAGE_RESULT_YES_TO_ALL: msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.SI_MESSAGE_RESULT_YES_TO_ALL; break;
                        default: break;
                    }
                    switch (msgManaged.eType)
                    {
                        case EMessageBoxType.SI_MESSAGE_TYPE_ABORT_IGNORE: msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_ABORT_IGNORE; break;
                        case EMessageBoxType.SI_MESSAGE_TYPE_ERROR: msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_ERROR; break;
                        case EMessageBoxType.SI_MESSAGE_TYPE_INFO: msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_INFO; break;
                        case EMessageBoxType.SI_MESSAGE_TYPE_INFO_CANCEL_OCL: msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_INFO_CANCEL_OCL; break;
                        case EMessageBoxType.SI_MESSAGE_TYPE_INFO_OCL: msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_INFO_OCL; break;
                        case EMessageBoxType.SI_MESSAGE_TYPE_INFO_OK_CANCEL_OCL: msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_INFO_OK_CANCEL_OCL; break;
                        case EMessageBoxType.SI_MESSAGE_TYPE_OK_CANCEL: msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_OK_CANCEL; break;
                        case EMessageBoxType.SI_MESSAGE_TYPE_OK_CANCEL_OCL: msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_OK_CANCEL_OCL; break;
                        case EMessageBoxType.SI_MESSAGE_TYPE_OK_CANCEL_OCL_TIMEOUT: msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_OK_CANCEL_OCL_TIMEOUT; break;
                        case EMessageBoxType.SI_MESSAGE_TYPE_OK_OCL: msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_OK_OCL; break;
                        case EMessageBoxType.SI_MESSAGE_TYPE_QUESTION_YESNO: msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_QUESTION_YESNO; break;
                        case EMessageBoxType.SI_MESSAGE_TYPE_RETRY_CANCEL_OCL: msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_RETRY_CANCEL_OCL; break;
                        case EMessageBoxType.SI_MESSAGE_TYPE_SERIOUS_OCL: msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_SERIOUS_OCL; break;
                        case EMessageBoxType.SI_MESSAGE_TYPE_YESNO_NEXTTIME: msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.SI_MESSAGE_TYPE_YESNO_NEXTTIME; break;
                        default: break;
                    }

                    // The timeout, code line and thread ID are copied as numbers, so no unit or
                    // range conversion happens between the two representations.
                    msgUnmanaged.sCaption = msgManaged.sCaption;
                    msgUnmanaged.sErrorCode = msgManaged.sErrorCode;
                    msgUnmanaged.sExcClassName = msgManaged.sExcClassName;
                    msgUnmanaged.sExcFileName = msgManaged.sExcFileName;
                    msgUnmanaged.sExcHistoryTrace = msgManaged.sExcHistoryTrace;
                    msgUnmanaged.sText = msgManaged.sText;
                    msgUnmanaged.uiAutoCloseTimeout = msgManaged.uiAutoCloseTimeout;
                    msgUnmanaged.uiExcCodeLine = msgManaged.uiExcCodeLine;
                    msgUnmanaged.uiThreadID = msgManaged.uiThreadID;
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Copies an order from SiSPortalComOrder (the first parameter, the source) into
        /// SiCPortalOrder. The target's m_infoFile, m_infoPatient and m_infoCase are written into,
        /// not created here. Restorations and image areas are appended to whatever the target lists
        /// already hold, so converting twice into the same order yields each entry twice.
        /// </summary>
        public static void ConvertOrderCerecToClient(SiSPortalComOrder orderUnmanaged, PortalOrder.SiCPortalOrder orderManaged)
        {
            try
            {
                if (orderUnmanaged != null)
                {
                    orderManaged.m_infoFile.m_sFileName = orderUnmanaged.m_infoFile.m_sFileName;
                    orderManaged.m_infoFile.m_sGUID = orderUnmanaged.m_infoFile.m_sGUID;

                    orderManaged.m_infoPatient.m_sDateOfBirth = orderUnmanaged.m_infoPatient.m_sDateOfBirth;
                    orderManaged.m_infoPatient.m_sDentist = orderUnmanaged.m_infoPatient.m_sDentist;
                    // DentistUUID is copied only in this direction. ConvertOrderClientToCerec does
                    // not write it back, so it is lost on a round trip.
                    orderManaged.m_infoPatient.m_DentistUUID = orderUnmanaged.m_infoPatient.m_DentistUUID;
                    orderManaged.m_infoPatient.m_sExtId = orderUnmanaged.m_infoPatient.m_sExtId;
                    orderManaged.m_infoPatient.m_sFirstName = orderUnmanaged.m_infoPatient.m_sFirstName;
                    orderManaged.m_infoPatient.m_sLastName = orderUnmanaged.m_infoPatient.m_sLastName;
                    orderManaged.m_infoPatient.m_sPictureGUID = orderUnmanaged.m_infoPatient.m_sPictureGUID;
                    orderManaged.m_infoPatient.m_sUniqueID = orderUnmanaged.m_infoPatient.m_sUniqueID;

                    orderManaged.m_infoCase.m_sCaseID = orderUnmanaged.m_infoCase.m_sCaseID;

                    // The favourite-lab UID and temp folder also go only from source to client.
                    // The reverse method leaves the corresponding fields of its target untouched.
                    orderManaged.m_sFavoriteLabExternalUid = orderUnmanaged.m_sFavoriteLabExternalUid;
                    orderManaged.m_sTempFolder = orderUnmanaged.m_sTempFolder;

                    // A null target list is created. An existing list is kept and extended, not
                    // cleared, which is where duplicates come from when a target order is reused.
                    if (orderManaged.m_lstRestorations == null)
                    {
                        orderManaged.m_lstRestorations = new List<PortalOrder.SiCPortalOrder.SiSPortalComRestorationInfo>();
                    }

                    // The source restoration list must be non-null, because its Count is read
                    // without a check. A NullReferenceException from here passes out through the
                    // catch block below.
                    for (int i = 0; i < orderUnmanaged.m_lstRestorations.Count; ++i)
                    {
                        PortalOrder.SiCPortalOrder.SiSPortalComRestorationInfo restorationInfo = new PortalOrder.SiCPortalOrder.SiSPortalComRestorationInfo();
                        // All copying for this restoration, including adding it to
                        // orderManaged.m_lstRestorations, lies inside this check. The method
                        // therefore relies on a freshly constructed restoration info having a null
                        // element list, and once the outer test has passed, the inner repetition
                        // of the same test is always true.
                        if (restorationInfo.m_lstElements == null)
                        {
                            if (restorationInfo.m_lstElements == null)
                            {
                                restorationInfo.m_lstElements = new List<PortalOrder.SiCPortalOrder.SiSPortalComRestorationElement>();
                            }
                            // Elements are copied in source order, each into a new object. Tooth
                            // number, design mode, restoration type and meta info are taken over
                            // directly, and the source element list must be non-null.
                            for (int j = 0; j < orderUnmanaged.m_lstRestorations[i].m_lstElements.Count; ++j)
                            {
                                PortalOrder.SiCPortalOrder.SiSPortalComRestorationElement restorationElement = new PortalOrder.SiCPortalOrder.SiSPortalComRestorationElement();
                                restorationElement.m_iToothNumber = orderUnmanaged.m_lstRestorations[i].m_lstElements[j].m_iToothNumber;
                                restorationElement.m_sDesignMode = orderUnmanaged.m_lstRestorations[i].m_lstElements[j].m_sDesignMode;
                                restorationElement.m_sRestorationType = orderUnmanaged.m_lstRestorations[i].m_lstElements[j].m_sRestorationType;
                                restorationElement.m_sMetaInfo = orderUnmanaged.m_lstRestorations[i].m_lstElements[j].m_sMetaInfo;
                                // A features object is created only when the source element has
                                // one. Otherwise the new element keeps whatever m_infoFeatures its
                                // constructor set, and only the two flags shown are carried
                                // across.
                                if (orderUnmanaged.m_lstRestorations[i].m_lstElements[j].m_infoFeatures != null)
                                {
                                    restorationElement.m_infoFeatures = new PortalOrder.SiCPortalOrder.SiSPortalComRestorationElementFeatures();
                                    restorationElement.m_infoFeatures.m_bPreparationMargin = orderUnmanaged.m_lstRestorations[i].m_lstElements[j].m_infoFeatures.m_bPreparationMargin;
                                    restorationElement.m_infoFeatures.m_bBaseLine = orderUnmanaged.m_lstRestorations[i].m_lstElements[j].m_infoFeatures.m_bBaseLine;
                                }
                                restorationInfo.m_lstElements.Add(restorationElement);
                            }
                            // Unlike the reverse method, material and both shades get new objects
                            // here before their fields are copied, so nothing from a
                            // default-constructed value survives.
                            restorationInfo.m_material = new PortalOrder.SiCPortalOrder.SiSPortalComMaterialInfo();
                            restorationInfo.m_material.m_sCompany = orderUnmanaged.m_lstRestorations[i].m_material.m_sCompany;
                            restorationInfo.m_material.m_sMaterial = orderUnmanaged.m_lstRestorations[i].m_material.m_sMaterial;
                            restorationInfo.m_material.m_sMaterialType = orderUnmanaged.m_lstRestorations[i].m_material.m_sMaterialType;

                            restorationInfo.m_shadeFinal = new PortalOrder.SiCPortalOrder.SiSPortalComShadeInfo();
                            restorationInfo.m_shadeFinal.m_sShadeColor = orderUnmanaged.m_lstRestorations[i].m_shadeFinal.m_sShadeColor;
                            restorationInfo.m_shadeFinal.m_sShadeGuide = orderUnmanaged.m_lstRestorations[i].m_shadeFinal.m_sShadeGuide;

                            restorationInfo.m_shadeStump = new PortalOrder.SiCPortalOrder.SiSPortalComShadeInfo();
                            restorationInfo.m_shadeStump.m_sShadeColor = orderUnmanaged.m_lstRestorations[i].m_shadeStump.m_sShadeColor;
                            restorationInfo.m_shadeStump.m_sShadeGuide = orderUnmanaged.m_lstRestorations[i].m_shadeStump.m_sShadeGuide;
                            // The restoration's own meta-info string is copied separately from
                            // each element's m_sMetaInfo; the two levels are independent.
                            restorationInfo.m_sMetaInfo = orderUnmanaged.m_lstRestorations[i].m_sMetaInfo;

                            orderManaged.m_lstRestorations.Add(restorationInfo);
                        }
                    }

                    // A null target image-area list is created. The source list is read without a
                    // null check, so the source order must carry a non-null m_lstImageAreas here.
                    if (orderManaged.m_lstImageAreas == null)
                    {
                        orderManaged.m_lstImageAreas = new List<string>();
                    }
                    for (int i = 0; i < orderUnmanaged.m_lstImageAreas.Count; ++i)
                    {
                        orderManaged.m_lstImageAreas.Add(orderUnmanaged.m_lstImageAreas[i]);
                    }
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Copies SiCPortalOrder (the first parameter, the source) into SiSPortalComOrder. It
        /// writes fewer fields than the opposite direction: DentistUUID, the favourite-lab UID and
        /// the temp folder are not written, so they keep whatever orderUnmanaged already held.
        /// </summary>
        public static void ConvertOrderClientToCerec(PortalOrder.SiCPortalOrder orderManaged, SiSPortalComOrder orderUnmanaged)
        {
            try
            {
                if (orderManaged != null)
                {
                    orderUnmanaged.m_infoFile.m_sFileName = orderManaged.m_infoFile.m_sFileName;
                    orderUnmanaged.m_infoFile.m_sGUID = orderManaged.m_infoFile.m_sGUID;

                    orderUnmanaged.m_infoPatient.m_sDateOfBirth = orderManaged.m_infoPatient.m_sDateOfBirth;
                    orderUnmanaged.m_infoPatient.m_sDentist = orderManaged.m_infoPatient.m_sDentist;
                    orderUnmanaged.m_infoPatient.m_sExtId = orderManaged.m_infoPatient.m_sExtId;
                    orderUnmanaged.m_infoPatient.m_sFirstName = orderManaged.m_infoPatient.m_sFirstName;
                    orderUnmanaged.m_infoPatient.m_sLastName = orderManaged.m_infoPatient.m_sLastName;
                    orderUnmanaged.m_infoPatient.m_sPictureGUID = orderManaged.m_infoPatient.m_sPictureGUID;
                    orderUnmanaged.m_infoPatient.m_sUniqueID = orderManaged.m_infoPatient.m_sUniqueID;

                    orderUnmanaged.m_infoCase.m_sCaseID = orderManaged.m_infoCase.m_sCaseID;

                    if (orderUnmanaged.m_lstRestorations == null)
                    {
                        orderUnmanaged.m_lstRestorations = new List<SiSPortalComRestorationInfo>();
                    }

                    // The source restoration list and each restoration's element list must be
                    // non-null, because both counts are read unchecked. New restorations are
                    // appended after any already in orderUnmanaged.m_lstRestorations.
                    for (int i = 0; i < orderManaged.m_lstRestorations.Count; ++i)
                    {
                        SiSPortalComRestorationInfo restorationInfo = new SiSPortalComRestorationInfo();
                        // As in the other direction, a restoration is copied and added to the
                        // target list only when a new SiSPortalComRestorationInfo starts with a
                        // null element list.
                        if (restorationInfo.m_lstElements == null)
                        {
                            if (restorationInfo.m_lstElements == null)
                            {
                                restorationInfo.m_lstElements = new List<SiSPortalComRestorationElement>();
                            }
                            for (int j = 0; j < orderManaged.m_lstRestorations[i].m_lstElements.Count; ++j)
                            {
                                SiSPortalComRestorationElement restorationElement = new SiSPortalComRestorationElement();
                                restorationElement.m_iToothNumber = orderManaged.m_lstRestorations[i].m_lstElements[j].m_iToothNumber;
                                restorationElement.m_sDesignMode = orderManaged.m_lstRestorations[i].m_lstElements[j].m_sDesignMode;
                                restorationElement.m_sRestorationType = orderManaged.m_lstRestorations[i].m_lstElements[j].m_sRestorationType;
                                restorationElement.m_sMetaInfo = orderManaged.m_lstRestorations[i].m_lstElements[j].m_sMetaInfo;
                                // Here the target element's m_infoFeatures is not created. The two
                                // flags are written into whatever the new
                                // SiSPortalComRestorationElement already holds, so this relies on
                                // its construction supplying that member.
                                if (orderManaged.m_lstRestorations[i].m_lstElements[j].m_infoFeatures != null)
                                {
                                    restorationElement.m_infoFeatures.m_bPreparationMargin = orderManaged.m_lstRestorations[i].m_lstElements[j].m_infoFeatures.m_bPreparationMargin;
                                    restorationElement.m_infoFeatures.m_bBaseLine = orderManaged.m_lstRestorations[i].m_lstElements[j].m_infoFeatures.m_bBaseLine;
                                }

                                restorationInfo.m_lstElements.Add(restorationElement);
                            }
                            // Material and shades are written into the members of the new
                            // restoration info rather than replaced, so they have to be usable
                            // straight after construction.
                            restorationInfo.m_material.m_sCompany = orderManaged.m_lstRestorations[i].m_material.m_sCompany;
                            restorationInfo.m_material.m_sMaterial = orderManaged.m_lstRestorations[i].m_material.m_sMaterial;
                            restorationInfo.m_material.m_sMaterialType = orderManaged.m_lstRestorations[i].m_material.m_sMaterialType;

                            restorationInfo.m_shadeFinal.m_sShadeColor = orderManaged.m_lstRestorations[i].m_shadeFinal.m_sShadeColor;
                            restorationInfo.m_shadeFinal.m_sShadeGuide = orderManaged.m_lstRestorations[i].m_shadeFinal.m_sShadeGuide;

                            restorationInfo.m_shadeStump.m_sShadeColor = orderManaged.m_lstRestorations[i].m_shadeStump.m_sShadeColor;
                            restorationInfo.m_shadeStump.m_sShadeGuide = orderManaged.m_lstRestorations[i].m_shadeStump.m_sShadeGuide;
                            restorationInfo.m_sMetaInfo = orderManaged.m_lstRestorations[i].m_sMetaInfo;

                            orderUnmanaged.m_lstRestorations.Add(restorationInfo);
                        }
                    }

                    if (orderUnmanaged.m_lstImageAreas == null)
                    {
                        orderUnmanaged.m_lstImageAreas = new List<string>();
                    }
                    // This direction accepts a null source image-area list and then adds nothing.
                    // The target list is still created beforehand if it was null, so the target
                    // never ends with a null list.
                    if (orderManaged.m_lstImageAreas != null)
                    {
                        for (int i = 0; i < orderManaged.m_lstImageAreas.Count; ++i)
                        {
                            orderUnmanaged.m_lstImageAreas.Add(orderManaged.m_lstImageAreas[i]);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Copies control data from SiSMessageGUIPortalControlData (the source) into
        /// SiCPortalControlData. The GUI configuration is replaced by a new object on each call.
        /// m_infoConfig with its camera and system parts, m_infoProduct and m_guiLogininfo are
        /// written into in place.
        /// </summary>
        public static void ConvertControlDataCerecToClient(SiSMessageGUIPortalControlData controlUnmanaged, SiCPortalControlData controlManaged)
        {
            try
            {
                if (controlUnmanaged != null)
                {
                    // The portal client ID goes only in this direction.
                    // ConvertControlDataClientToCerec never writes it back.
                    controlManaged.m_sPortalClientId = controlUnmanaged.sPortalClientId;
                    // The raw session type is stored on controlManaged and is also translated, a
                    // few lines below, into m_infoConfigGui.m_ePortalClientModus. Both views of
                    // the session come from the same source field and agree after this call.
                    controlManaged.m_ePortalManagerSessionType = controlUnmanaged.m_infoConfigGui.m_ePortalManagerSessionType;

                    // Replacing m_infoConfigGui discards everything set on the previous instance.
                    // m_bUpdateForbidden is then forced to false on every conversion, whatever the
                    // source holds.
                    controlManaged.m_infoConfigGui = new SiCPortalControlData.SiSPortalGuiConfigurationInfo();
                    controlManaged.m_infoConfigGui.m_sDownloadFolderAssembly = controlUnmanaged.m_infoConfigGui.m_sDownloadFolderAssembly;
                    controlManaged.m_infoConfigGui.m_sWebServiceURL = controlUnmanaged.m_infoConfigGui.m_sWebServiceURL;
                    controlManaged.m_infoConfigGui.m_sSecurityIdentity = controlUnmanaged.m_infoConfigGui.m_sSecurityIdentity;
                    controlManaged.m_infoConfigGui.m_sUpdateServiceURL = controlUnmanaged.m_infoConfigGui.m_sUpdateServiceURL;
                    // Uses the session-type-to-modus overload, so an unhandled session type gives
                    // SI_MODUS_INVALID here rather than an exception.
                    controlManaged.m_infoConfigGui.m_ePortalClientModus = ConvertPortalManagerSessionType(controlUnmanaged.m_infoConfigGui.m_ePortalManagerSessionType);
                    controlManaged.m_infoConfigGui.m_bUpdateForbidden = false; //hard coded false
                 
                    controlManaged.m_infoConfig.m_infoCamera.m_sCamera = controlUnmanaged.m_infoConfig.m_infoCamera.m_sCamera;
                    controlManaged.m_infoConfig.m_infoCamera.m_sSerialNumber = controlUnmanaged.m_infoConfig.m_infoCamera.m_sSerialNumber;
                    controlManaged.m_infoConfig.m_infoCamera.m_bGuidedScanning = controlUnmanaged.m_infoConfig.m_infoCamera.m_bGuidedScanning;

                    // This system block includes the four HWInfo fields, which
                    // ConvertReceiveOrderCerecToClient does not copy into its own system info.
                    controlManaged.m_infoConfig.m_infoSystem.m_iCPUCount = controlUnmanaged.m_infoConfig.m_infoSystem.m_iCPUCount;
                    controlManaged.m_infoConfig.m_infoSystem.m_iCPUSpeed = controlUnmanaged.m_infoConfig.m_infoSystem.m_iCPUSpeed;
                    controlManaged.m_infoConfig.m_infoSystem.m_sFeature = controlUnmanaged.m_infoConfig.m_infoSystem.m_sFeature;
                    controlManaged.m_infoConfig.m_infoSystem.m_sMachineName = controlUnmanaged.m_infoConfig.m_infoSystem.m_sMachineName;
                    controlManaged.m_infoConfig.m_infoSystem.m_sModelName = controlUnmanaged.m_infoConfig.m_infoSystem.m_sModelName;
                    controlManaged.m_infoConfig.m_infoSystem.m_sOperatingSystem = controlUnmanaged.m_infoConfig.m_infoSystem.m_sOperatingSystem;
                    controlManaged.m_infoConfig.m_infoSystem.m_sVendorName = controlUnmanaged.m_infoConfig.m_infoSystem.m_sVendorName;
                    controlManaged.m_infoConfig.m_infoSystem.m_sHWInfoVendor = controlUnmanaged.m_infoConfig.m_infoSystem.m_sHWInfoVendor;
                    controlManaged.m_infoConfig.m_infoSystem.m_sHWInfoName = controlUnmanaged.m_infoConfig.m_infoSystem.m_sHWInfoName;
                    controlManaged.m_infoConfig.m_infoSystem.m_sHWInfoVersion = controlUnmanaged.m_infoConfig.m_infoSystem.m_sHWInfoVersion;
                    controlManaged.m_infoConfig.m_infoSystem.m_sHWInfoIdentifyingNumber = controlUnmanaged.m_infoConfig.m_infoSystem.m_sHWInfoIdentifyingNumber;

                    controlManaged.m_infoConfig.m_sACType = controlUnmanaged.m_infoConfig.m_sACType;
                    // Dongles are appended as one new object per source entry, carrying only the
                    // GUID. An existing target list is kept, so repeated calls accumulate entries.
                    // The source dongle list must be non-null.
                    if (controlManaged.m_infoConfig.m_lstInfoDongle == null)
                    {
                        controlManaged.m_infoConfig.m_lstInfoDongle = new List<SiCPortalControlData.SiSPortalComDongleInfo>();
                    }
                    for (int i = 0; i < controlUnmanaged.m_infoConfig.m_lstInfoDongle.Count; ++i)
                    {
                        SiCPortalControlData.SiSPortalComDongleInfo dongle = new SiCPortalControlData.SiSPortalComDongleInfo();
                        dongle.m_sGUID = controlUnmanaged.m_infoConfig.m_lstInfoDongle[i].m_sGUID;
                        controlManaged.m_infoConfig.m_lstInfoDongle.Add(dongle);
                    }

                    controlManaged.m_infoProduct.m_sProduct = controlUnmanaged.m_infoProduct.m_sProduct;
                    controlManaged.m_infoProduct.m_sVersion = controlUnmanaged.m_infoProduct.m_sVersion;

                    // Credentials are taken only when the source login info exists. Otherwise
                    // m_guiLogininfo keeps its current blob instead of being cleared.
                    if (controlUnmanaged.m_infoLoginGui != null)
                    {
                        controlManaged.m_guiLogininfo.m_sCredentialsBlob = controlUnmanaged.m_infoLoginGui.m_sCredentialsBlob;
                    }
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Copies SiCPortalControlData back into the portal-interface structure, writing into
        /// existing members throughout. The portal client ID, the session type or client modus,
        /// m_bUpdateForbidden and the login credentials are not written, so they stay as they were
        /// in controlUnmanaged.
        /// </summary>
        public static void ConvertControlDataClientToCerec(SiCPortalControlData controlManaged, SiSMessageGUIPortalControlData controlUnmanaged)
        {
            try
            {
                if (controlManaged != null)
                {
                    controlUnmanaged.m_infoConfigGui.m_sDownloadFolderAssembly = controlManaged.m_infoConfigGui.m_sDownloadFolderAssembly;
                    controlUnmanaged.m_infoConfigGui.m_sWebServiceURL = controlManaged.m_infoConfigGui.m_sWebServiceURL;
                    controlUnmanaged.m_infoConfigGui.m_sSecurityIdentity = controlManaged.m_infoConfigGui.m_sSecurityIdentity;
                    controlUnmanaged.m_infoConfigGui.m_sUpdateServiceURL = controlManaged.m_infoConfigGui.m_sUpdateServiceURL;

                    controlUnmanaged.m_infoConfig.m_infoCamera.m_sCamera = controlManaged.m_infoConfig.m_infoCamera.m_sCamera;
                    controlUnmanaged.m_infoConfig.m_infoCamera.m_sSerialNumber = controlManaged.m_infoConfig.m_infoCamera.m_sSerialNumber;
                    controlUnmanaged.m_infoConfig.m_infoCamera.m_bGuidedScanning = controlManaged.m_infoConfig.m_infoCamera.m_bGuidedScanning;

                    controlUnmanaged.m_infoConfig.m_infoSystem.m_iCPUCount = controlManaged.m_infoConfig.m_infoSystem.m_iCPUCount;
                    controlUnmanaged.m_infoConfig.m_infoSystem.m_iCPUSpeed = controlManaged.m_infoConfig.m_infoSystem.m_iCPUSpeed;
                    controlUnmanaged.m_infoConfig.m_infoSystem.m_sFeature = controlManaged.m_infoConfig.m_infoSystem.m_sFeature;
                    controlUnmanaged.m_infoConfig.m_infoSystem.m_sMachineName = controlManaged.m_infoConfig.m_infoSystem.m_sMachineName;
                    controlUnmanaged.m_infoConfig.m_infoSystem.m_sModelName = controlManaged.m_infoConfig.m_infoSystem.m_sModelName;
                    controlUnmanaged.m_infoConfig.m_infoSystem.m_sOperatingSystem = controlManaged.m_infoConfig.m_infoSystem.m_sOperatingSystem;
                    controlUnmanaged.m_infoConfig.m_infoSystem.m_sVendorName = controlManaged.m_infoConfig.m_infoSystem.m_sVendorName;
                    controlUnmanaged.m_infoConfig.m_infoSystem.m_sHWInfoVendor = controlManaged.m_infoConfig.m_infoSystem.m_sHWInfoVendor;
                    controlUnmanaged.m_infoConfig.m_infoSystem.m_sHWInfoName = controlManaged.m_infoConfig.m_infoSystem.m_sHWInfoName;
                    controlUnmanaged.m_infoConfig.m_infoSystem.m_sHWInfoVersion = controlManaged.m_infoConfig.m_infoSystem.m_sHWInfoVersion;
                    controlUnmanaged.m_infoConfig.m_infoSystem.m_sHWInfoIdentifyingNumber = controlManaged.m_infoConfig.m_infoSystem.m_sHWInfoIdentifyingNumber;

                    controlUnmanaged.m_infoConfig.m_sACType = controlManaged.m_infoConfig.m_sACType;
                    // Same append rule as the other direction: a null target list is created, an
                    // existing one is extended, and only each dongle's GUID is carried over into a
                    // new dongle object.
                    if (controlUnmanaged.m_infoConfig.m_lstInfoDongle == null)
                    {
                        controlUnmanaged.m_infoConfig.m_lstInfoDongle = new List<VelleVan.Consts.SiSPortalComDongleInfo>();
                    }
                    for (int i = 0; i < controlManaged.m_infoConfig.m_lstInfoDongle.Count; ++i)
                    {
                        VelleVan.Consts.SiSPortalComDongleInfo dongle = new VelleVan.Consts.SiSPortalComDongleInfo();
                        dongle.m_sGUID = controlManaged.m_infoConfig.m_lstInfoDongle[i].m_sGUID;
                        controlUnmanaged.m_infoConfig.m_lstInfoDongle.Add(dongle);
                    }

                    // Product name and version are written into the target's existing
                    // m_infoProduct, which ends the copy. Nothing after this point touches the GUI
                    // session fields.
                    controlUnmanaged.m_infoProduct.m_sProduct = controlManaged.m_infoProduct.m_sProduct;
                    controlUnmanaged.m_infoProduct.m_sVersion = controlManaged.m_infoProduct.m_sVersion;
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Maps a portal-manager session type to the client modus. Eight session types have their
        /// own modus, and every other value, including SI_PORTALMANAGER_SESSION_INVALID, becomes
        /// SI_MODUS_INVALID without an exception.
        /// </summary>
        public static SiCPortalControlData.SiEPortalClientModus ConvertPortalManagerSessionType(SiEPortalManagerSessionType sessionType)
        {
            SiCPortalControlData.SiEPortalClientModus modus;
            switch (sessionType)
            {
                case SiEPortalManagerSessionType.SI_PORTALMANAGER_SESSION_CONNECT:
                    modus = SiCPortalControlData.SiEPortalClientModus.SI_MODUS_CONNECT;
                    break;
                case SiEPortalManagerSessionType.SI_PORTALMANAGER_SESSION_WORK:
                    modus = SiCPortalControlData.SiEPortalClientModus.SI_MODUS_WORK;
                    break;
                case SiEPortalManagerSessionType.SI_PORTALMANAGER_SESSION_SINGLE_SESSION:
                    modus = SiCPortalControlData.SiEPortalClientModus.SI_MODUS_SINGLE_SESSION;
                    break;
                // The names differ between the two enums here: NOCOMMAND becomes
                // SI_MODUS_SWITCH_NOCOMMAND and OPPOSINGMODEL becomes
                // SI_MODUS_ORDER_EXTERNAL_OPPOSING. Use these pairs, not name matching, when
                // extending the mapping.
                case SiEPortalManagerSessionType.SI_PORTALMANAGER_SESSION_NOCOMMAND:
                    modus = SiCPortalControlData.SiEPortalClientModus.SI_MODUS_SWITCH_NOCOMMAND;
                    break;
                case SiEPortalManagerSessionType.SI_PORTALMANAGER_SESSION_OPPOSINGMODEL:
                    modus = SiCPortalControlData.SiEPortalClientModus.SI_MODUS_ORDER_EXTERNAL_OPPOSING;
                    break;
                // COMMANDLINE and MODIFY3D get a modus here but have no way back, because the
                // reverse overload sends both of these modi to SI_PORTALMANAGER_SESSION_INVALID.
                case SiEPortalManagerSessionType.SI_PORTALMANAGER_SESSION_COMMANDLINE:
                    modus = SiCPortalControlData.SiEPortalClientModus.SI_MODUS_COMMAND_LINE;
                    break;
                case SiEPortalManagerSessionType.SI_PORTALMANAGER_SESSION_MODIFY3D:
                    modus = SiCPortalControlData.SiEPortalClientModus.SI_MODUS_MODIFY3D;
                    break;

                case SiEPortalManagerSessionType.SI_PORTALMANAGER_SESSION_ORDER_EXTERNAL_ARCH:
                    modus = SiCPortalControlData.SiEPortalClientModus.SI_MODUS_ORDER_EXTERNAL_ARCH;
                    break;

                default: modus = SiCPortalControlData.SiEPortalClientModus.SI_MODUS_INVALID;
                    break;
            }
            return modus;
        }

        /// <summary>
        /// The inverse of the overload above for six of its eight modi. As a worked round trip,
        /// SI_PORTALMANAGER_SESSION_MODIFY3D becomes SI_MODUS_MODIFY3D there, and that modus falls
        /// to the default here, giving SI_PORTALMANAGER_SESSION_INVALID. SI_MODUS_COMMAND_LINE ends
        /// the same way.
        /// </summary>
        public static SiEPortalManagerSessionType ConvertPortalManagerSessionType(SiCPortalControlData.SiEPortalClientModus clientModus)
        {
            SiEPortalManagerSessionType sessionType;
            switch (clientModus)
            {
                case SiCPortalControlData.SiEPortalClientModus.SI_MODUS_CONNECT:
                    sessionType = SiEPortalManagerSessionType.SI_PORTALMANAGER_SESSION_CONNECT;
                    break;
                case SiCPortalControlData.SiEPortalClientModus.SI_MODUS_SWITCH_NOCOMMAND:
                    sessionType = SiEPortalManagerSessionType.SI_PORTALMANAGER_SESSION_NOCOMMAND;
                    break;
                case SiCPortalControlData.SiEPortalClientModus.SI_MODUS_ORDER_EXTERNAL_OPPOSING:
                    sessionType = SiEPortalManagerSessionType.SI_PORTALMANAGER_SESSION_OPPOSINGMODEL;
                    break;
                case SiCPortalControlData.SiEPortalClientModus.SI_MODUS_WORK:
                    sessionType = SiEPortalManagerSessionType.SI_PORTALMANAGER_SESSION_WORK;
                    break;
                case SiCPortalControlData.SiEPortalClientModus.SI_MODUS_ORDER_EXTERNAL_ARCH:
                    sessionType = SiEPortalManagerSessionType.SI_PORTALMANAGER_SESSION_ORDER_EXTERNAL_ARCH;
                    break;
                case SiCPortalControlData.SiEPortalClientModus.SI_MODUS_SINGLE_SESSION:
                    sessionType = SiEPortalManagerSessionType.SI_PORTALMANAGER_SESSION_SINGLE_SESSION;
                    break;
                // Any modus without a case, SI_MODUS_INVALID included, yields the INVALID session
                // type. This overload never throws.
                default: sessionType = SiEPortalManagerSessionType.SI_PORTALMANAGER_SESSION_INVALID;
                    break;
            }
            return sessionType;
        }

        /// <summary>
        /// Copies a received order from SiSPortalComReceiveOrder (the source) into
        /// SiCPortalReceiveOrder. The request kind is translated first, and an unrecognised value
        /// throws ArgumentOutOfRangeException before any other field is written, so the target is
        /// left unchanged in that case.
        /// </summary>
        public static void ConvertReceiveOrderCerecToClient(SiSPortalComReceiveOrder orderUnmanaged, PortalReceiveOrder.SiCPortalReceiveOrder orderManaged)
        {
            try
            {
                if (orderUnmanaged != null)
                {
                    SiEPortalReceiveOrderRequest orderRequest = orderUnmanaged.m_eOrderRequest;
                    // The request enum is mapped onto a 3D-model status, and the target names do
                    // not follow the source names. For example,
                    // SI_E_RECEIVE_REQUEST_ORDER_REQUEST_UNKNOWN becomes
                    // SI_E_3D_MODEL_STATUS_ASYNC and SI_E_3D_MODEL_STATUS_INVALID becomes
                    // SI_E_3D_MODEL_STATUS_NONE, not an invalid value.
                    switch (orderRequest)
                    {
                        case SiEPortalReceiveOrderRequest.SI_E_3D_MODEL_STATUS_INVALID:
                            orderManaged.m_eOrderRequest = SiEPortal3DModelStatus.SI_E_3D_MODEL_STATUS_NONE;
                            break;
                        case SiEPortalReceiveOrderRequest.SI_E_RECEIVE_REQUEST_ORDER_REQUEST_UNKNOWN:
                            orderManaged.m_eOrderRequest = SiEPortal3DModelStatus.SI_E_3D_MODEL_STATUS_ASYNC;
                            break;
                        case SiEPortalReceiveOrderRequest.SI_E_3D_MODEL_STATUS_VALID:
                            orderManaged.m_eOrderRequest = SiEPortal3DModelStatus.SI_E_3D_MODEL_STATUS_OK;
                            break;
                        case SiEPortalReceiveOrderRequest.SI_E_ORDER_REQUEST_3D_LABSIDE:
                            orderManaged.m_eOrderRequest = SiEPortal3DModelStatus.SI_E_LABSIDE_ORDER;
                            break;
                        case SiEPortalReceiveOrderRequest.SI_E_ORDER_REQUEST_3D_PREPARATION:
                            orderManaged.m_eOrderRequest = SiEPortal3DModelStatus.SI_E_PREP_MODEL_OK;
                            break;
                        default:
                            // Unlike the session and step-menu mappers, an unlisted request counts
                            // as an error here. The exception carries no parameter name.
                            throw new ArgumentOutOfRangeException();
                    }

                    // Camera and system info are replaced with new objects on each call, while
                    // m_infoConfig itself is written into in place. The system block copies seven
                    // fields and not the HWInfo fields that the control-data conversion carries.
                    orderManaged.m_infoConfig.m_infoCamera = new PortalReceiveOrder.SiCPortalReceiveOrder.SiSPortalComCameraInfo();
                    orderManaged.m_infoConfig.m_infoCamera.m_sCamera = orderUnmanaged.m_infoConfig.m_infoCamera.m_sCamera;
                    orderManaged.m_infoConfig.m_infoCamera.m_sSerialNumber = orderUnmanaged.m_infoConfig.m_infoCamera.m_sSerialNumber;
                    orderManaged.m_infoConfig.m_infoCamera.m_bGuidedScanning = orderUnmanaged.m_infoConfig.m_infoCamera.m_bGuidedScanning;

                    orderManaged.m_infoConfig.m_infoSystem = new PortalReceiveOrder.SiCPortalReceiveOrder.SiSPortalComSystemInfo();
                    orderManaged.m_infoConfig.m_infoSystem.m_iCPUCount = orderUnmanaged.m_infoConfig.m_infoSystem.m_iCPUCount;
                    orderManaged.m_infoConfig.m_infoSystem.m_iCPUSpeed = orderUnmanaged.m_infoConfig.m_infoSystem.m_iCPUSpeed;
                    orderManaged.m_infoConfig.m_infoSystem.m_sFeature = orderUnmanaged.m_infoConfig.m_infoSystem.m_sFeature;
                    orderManaged.m_infoConfig.m_infoSystem.m_sMachineName = orderUnmanaged.m_infoConfig.m_infoSystem.m_sMachineName;
                    orderManaged.m_infoConfig.m_infoSystem.m_sModelName = orderUnmanaged.m_infoConfig.m_infoSystem.m_sModelName;
                    orderManaged.m_infoConfig.m_infoSystem.m_sOperatingSystem = orderUnmanaged.m_infoConfig.m_infoSystem.m_sOperatingSystem;
                    orderManaged.m_infoConfig.m_infoSystem.m_sVendorName = orderUnmanaged.m_infoConfig.m_infoSystem.m_sVendorName;

                    // File and product info are written into the target's existing members rather
                    // than replaced. These are the last fields copied, after the request, camera
                    // and system blocks.
                    orderManaged.m_infoFile.m_sFileName = orderUnmanaged.m_infoFile.m_sFileName;
                    orderManaged.m_infoFile.m_sGUID = orderUnmanaged.m_infoFile.m_sGUID;

                    orderManaged.m_infoProduct.m_sProduct = orderUnmanaged.m_infoProduct.m_sProduct;
                    orderManaged.m_infoProduct.m_sVersion = orderUnmanaged.m_infoProduct.m_sVersion;
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
    }
}
