/*
 * Translates portal data between the SiCommonPortalInterface types and the VelleVan.Consts types,
 * in both directions, through static methods that keep no state of their own. The Convert
 * overloads and the step-menu, session-type and work-indicator methods map one enum value onto
 * another with switch statements. The message-box, order, receive-order and control-data methods
 * copy fields from a source object into a destination object that the caller creates and passes
 * in. Each of these copy methods tests only its source for null and does nothing when it is null.
 * Destination lists are created when missing and then appended to, never cleared. The only outside
 * state read is the odontogram manager singleton and the current thread's UI culture, both in
 * Convert_EnvironmentToClient.
 */
using System;
using System.Collections.Generic;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using SiCommonPortalInterface;

namespace SiCommonGUI.ConnectPortal
{
    /// <summary>
    /// statische Klasse zur Konvertierung der Portaldaten vom management Code in den Unmanaged-Code
    /// und umgekehrt
    /// </summary>
    static class SiCPortalDataConverter
    {
        /// <summary>
        /// Maps each portal control message onto the control event of the same name; the eleven
        /// listed values are the only ones accepted. Because every case returns directly there is
        /// no shared result variable, and a value with no case goes to the default branch and
        /// throws instead of yielding a fallback event.
        /// </summary>
        public static VelleVan.Consts.SiEPortalControlEvent Convert(SiCommonPortalInterface.SiEPortalControlMessage msg)
        {
            switch (msg)
            {
                case SiEPortalControlMessage.INVALIDEVENT:
                    return VelleVan.Consts.SiEPortalControlEvent.INVALIDEVENT;
               
                case SiEPortalControlMessage.CONFIGURATION:
                    return VelleVan.Consts.SiEPortalControlEvent.CONFIGURATION;

                case SiEPortalControlMessage.LOGIN:
                    return VelleVan.Consts.SiEPortalControlEvent.LOGIN;

                case SiEPortalControlMessage.LOGOUT:
                    return VelleVan.Consts.SiEPortalControlEvent.LOGOUT;

                case SiEPortalControlMessage.SYNCHRONIZATION:
                    return VelleVan.Consts.SiEPortalControlEvent.SYNCHRONIZATION;

                case SiEPortalControlMessage.UPDATE_APPLY:
                    return VelleVan.Consts.SiEPortalControlEvent.UPDATE_APPLY;

                case SiEPortalControlMessage.UPDATE_CHECK:
                    return VelleVan.Consts.SiEPortalControlEvent.UPDATE_CHECK;

                case SiEPortalControlMessage.UPDATE_DOWNLOAD:
                    return VelleVan.Consts.SiEPortalControlEvent.UPDATE_DOWNLOAD;

                case SiEPortalControlMessage.UPDATE_RESTART:
                    return VelleVan.Consts.SiEPortalControlEvent.UPDATE_RESTART;

                case SiEPortalControlMessage.VERIFICATION:
                    return VelleVan.Consts.SiEPortalControlEvent.VERIFICATION;

                case SiEPortalControlMessage.SHUTDOWN:
                    return VelleVan.Consts.SiEPortalControlEvent.SHUTDOWN;

                // Any value not matched above ends here. Unlike ConvertStepmenuClientToCerec,
                // which falls back to INVALIDMENUITEM, this overload gives the caller an
                // ArgumentOutOfRangeException naming the msg parameter.
                default:
                    throw new ArgumentOutOfRangeException("msg"); // to satisfy the compiler
            }
        }

        /// <summary>
        /// Maps portal order messages onto order events. Only INVALIDEVENT and ORDER_START have a
        /// direct counterpart; three further messages are folded into INVALIDEVENT and any other
        /// value throws ArgumentOutOfRangeException.
        /// </summary>
        public static VelleVan.Consts.SiEPortalOrderEvent Convert(SiCommonPortalInterface.SiEPortalOrderMessage msg)
        {
            switch (msg)
            {
                case SiEPortalOrderMessage.INVALIDEVENT:
                    return VelleVan.Consts.SiEPortalOrderEvent.INVALIDEVENT;

                case SiEPortalOrderMessage.ORDER_START:
                    return VelleVan.Consts.SiEPortalOrderEvent.ORDER_START;

                // Three different portal messages share this one branch. After conversion they can
                // no longer be told apart from each other or from a real INVALIDEVENT, so a caller
                // that needs to react to one of them must check the portal message before
                // converting.
                case SiEPortalOrderMessage.SEND_MODEL:
                case SiEPortalOrderMessage.CANCEL_MODEL:
                case SiEPortalOrderMessage.BREAK_ORDER:
                    // no CEREC event exist for this portal event, ignore this event
                    return VelleVan.Consts.SiEPortalOrderEvent.INVALIDEVENT;

                default:
                    throw new ArgumentOutOfRangeException("msg"); // to satisfy the compiler
            }
        }

        /// <summary>
        /// One-to-one mapping of the five receive-order messages onto the receive-order events with
        /// the same names; any other value throws ArgumentOutOfRangeException from the default
        /// branch.
        /// </summary>
        public static VelleVan.Consts.SiEPortalReceiveOrderEvent Convert(SiCommonPortalInterface.SiEPortalReceiveOrderMessage msg)
        {
            switch (msg)
            {
                case SiEPortalReceiveOrderMessage.INVALIDEVENT:
                    return VelleVan.Consts.SiEPortalReceiveOrderEvent.INVALIDEVENT;

                case SiEPortalReceiveOrderMessage.RECEIVE_ORDER_START:
                    return VelleVan.Consts.SiEPortalReceiveOrderEvent.RECEIVE_ORDER_START;

                case SiEPortalReceiveOrderMessage.GET_MODEL:
                    return VelleVan.Consts.SiEPortalReceiveOrderEvent.GET_MODEL;

                case SiEPortalReceiveOrderMessage.RELEASE_MODEL:
                    return VelleVan.Consts.SiEPortalReceiveOrderEvent.RELEASE_MODEL;

                case SiEPortalReceiveOrderMessage.BREAK_RECEIVE_ORDER:
                    return VelleVan.Consts.SiEPortalReceiveOrderEvent.BREAK_RECEIVE_ORDER;

                default:
                    throw new ArgumentOutOfRangeException("msg"); // to satisfy the compiler
            }
        }

        /// <summary>
        /// Only two configuration messages are known, INVALIDEVENT and CONFIGURATION_CHANGED, each
        /// mapped to the event of the same name; every other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static VelleVan.Consts.SiEPortalConfigurationEvent Convert(SiCommonPortalInterface.SiEPortalConfigurationMessage msg)
        {
            switch (msg)
            {
                case SiEPortalConfigurationMessage.INVALIDEVENT:
                    return VelleVan.Consts.SiEPortalConfigurationEvent.INVALIDEVENT;

                case SiEPortalConfigurationMessage.CONFIGURATION_CHANGED:
                    return VelleVan.Consts.SiEPortalConfigurationEvent.CONFIGURATION_CHANGED;

                default:
                    throw new ArgumentOutOfRangeException("msg"); // to satisfy the compiler
            }
        }

        /// <summary>
        /// Maps the four case-info messages onto the case-info events of the same names; any value
        /// outside these four throws ArgumentOutOfRangeException.
        /// </summary>
        public static VelleVan.Consts.SiEPortalCaseInfoEvent Convert(SiCommonPortalInterface.SiEPortalCaseInfoMessage msg)
        {
            switch (msg)
            {
                case SiEPortalCaseInfoMessage.INVALIDEVENT:
                    return VelleVan.Consts.SiEPortalCaseInfoEvent.INVALIDEVENT;

                case SiEPortalCaseInfoMessage.STRING:
                    return VelleVan.Consts.SiEPortalCaseInfoEvent.STRING;

                case SiEPortalCaseInfoMessage.NOCASEDATA:
                    return VelleVan.Consts.SiEPortalCaseInfoEvent.NOCASEDATA;

                case SiEPortalCaseInfoMessage.REMOVE:
                    return VelleVan.Consts.SiEPortalCaseInfoEvent.REMOVE;

                default:
                    throw new ArgumentOutOfRangeException("msg"); // to satisfy the compiler
            }
        }

        /// <summary>
        /// Fills the caller's SWorkIndicatorMsgData from a portal work-indicator message: progress,
        /// short description and ID are copied, the event is translated and the task is fixed to
        /// PORTALMESSAGE. The destination is not checked for null.
        /// </summary>
        public static void Convert_WorkIndicatorMsgToCerec(SiCommonPortalInterface.SiCPortalWorkIndicatorMsgData PortalWorkIndicatorMsgData, VelleVan.Consts.SWorkIndicatorMsgData WorkIndicatorMsg)
        {
            // A null portal message leaves the destination completely untouched, including eTask.
            if (PortalWorkIndicatorMsgData != null)
            {
                WorkIndicatorMsg.iProgress = PortalWorkIndicatorMsgData.iProgress;
                WorkIndicatorMsg.sDescShort = PortalWorkIndicatorMsgData.sDescShort;
                WorkIndicatorMsg.sID = PortalWorkIndicatorMsgData.sID;
                // Only START, STOP and UPDATEPROGRESS are handled. For any other event value the
                // switch matches nothing and the destination keeps whatever eEvent it held before,
                // while the three copied fields and eTask are still written.
                switch (PortalWorkIndicatorMsgData.eEvent)
                {
                    case SiEPortalWorkIndicatorEvent.START:
                        WorkIndicatorMsg.eEvent = EWorkIndicatorEvent.START;
                        break;
                    case SiEPortalWorkIndicatorEvent.STOP:
                        WorkIndicatorMsg.eEvent = EWorkIndicatorEvent.STOP;
                        break;
                    case SiEPortalWorkIndicatorEvent.UPDATEPROGRESS:
                        WorkIndicatorMsg.eEvent = EWorkIndicatorEvent.UPDATEPROGRESS;
                        break;
                }
                // Set after the event switch and regardless of which event was matched, so every
                // converted message is tagged as coming from the portal.
                WorkIndicatorMsg.eTask = EWorkIndicatorTask.PORTALMESSAGE;
            }
        }

        /// <summary>
        /// Writes the client-side environment into environmentData: the ignore string from the
        /// string templates, the odontogram type from the odontogram manager singleton, and the
        /// name of the current UI culture.
        /// </summary>
        public static void Convert_EnvironmentToClient(SiCPortalEnvironmentData environmentData)
        {
            environmentData.m_sIgnorestring = SiSStringTemplates.GetIgnore();

            // Only Tsfx is recognised explicitly; every other odontogram type the manager may
            // report is sent as TFAR.
            if(SiCOdontogramManager.Instance.Odontogram == SiEOdontogramType.Tsfx)
                environmentData.Odontogram = SiCPortalEnvironmentData.SiEPortalOdontogramType.TSFX;
            else
                environmentData.Odontogram = SiCPortalEnvironmentData.SiEPortalOdontogramType.TFAR;

            // The UI culture of the calling thread is used, not the formatting culture, so the
            // result depends on which thread calls this method.
            System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentUICulture;
            // CultureInfo.Name is already a string in the form language-region, for example de-DE
            // for German in Germany; that text is what the portal receives.
            environmentData.m_sCulture = ci.Name.ToString();
        }
        
        /// <summary>
        /// Maps a portal step-menu item onto the menu item function used on the VelleVan side. Most
        /// entries map to the member of the same name; unlisted values give INVALIDMENUITEM rather
        /// than an exception.
        /// </summary>
        public static SiEMenuItemFunction ConvertStepmenuClientToCerec(SiEPortalStepMenuItemFunction PortalFunction) 
        {
            try
            {
                // Starts as INVALIDMENUITEM; the default branch sets the same value again, so a
                // portal item without a case is reported as invalid.
                SiEMenuItemFunction CerecEvent = SiEMenuItemFunction.INVALIDMENUITEM;
                switch (PortalFunction)
                {
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_INSERT_D:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_INSERT_3D;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_RENE_MODEL_3D_D:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_RENE_MODEL3D_VIEW;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_RENE_MODEL_ORTHO_D:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_RENE_MODEL3D_ORTHO;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_INSERT_P:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_INSERT_PIC;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_RENE_MODEL_3D_P:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_RENE_PIC2D_VIEW;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_INSERT_C:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_INSERT_CEREC;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_VIEW:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_VIEW;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_BL_VIEW:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_BL_VIEW;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_SEL_BLVIEW:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_SEL_BLVIEW;
                        break;
                    // Not every pair shares a name: MENUITEM_REN_SEARCHPOINT becomes
                    // MENUITEM_PREP_SEARCHPOINT here, and further down MENUITEM_REN_SCAN becomes
                    // MENUITEM_PREP_CELEREC3 and MENUITEM_REN_ENDSTEP becomes MENUITEM_ENDSTATE. A
                    // search by name across the two enums misses such pairs, so the switch itself
                    // is the only reference.
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_SEARCHPOINT:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_SEARCHPOINT;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_SEL_OCCLU:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_SEL_OCCLU;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_SAVE:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_SAVE;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_SCAN:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_CELEREC3;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_SCAN_BATCH:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_REN_SCAN_BATCH;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_RECONSTRUCT:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_REN_RECONSTRUCT;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_RENDER:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_REN_RENDER;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_UNDO_RENDER:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_REN_RESETDESIGN;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_ENDSTEP:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_ENDSTATE;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_FA_GUIDED:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_FA_GUIDED_MEASUREMENT;
                        break;
                    // MENUITEM_FA_ON_2D and MENUITEM_FA_ON_3D are known to the converter but map
                    // to MENUITEM_NOFUNCTION, which is distinct from the INVALIDMENUITEM produced
                    // for unknown items.
                    case SiEPortalStepMenuItemFunction.MENUITEM_FA_ON_2D:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_NOFUNCTION;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_FA_ON_3D:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_NOFUNCTION;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_FA_MOVE_CHEEK:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_FA_MOVE_CHEEK;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_FA_MOVE_CHEEK_ACTION:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_FA_MOVE_CHEEK_ACTION;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_FA_MOVE_CHEEK_ACTION_NEXT:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_FA_MOVE_CHEEK_ACTION_NEXT;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_FA_MOVE_CHEEK_STOP:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_FA_MOVE_CHEEK_STOP;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_CHOICEPREP:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_REN_CHOICEPREP;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_POINTADJUST:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_REN_POINTADJUST;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_FAC_SPLIT_SCREEN:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_REN_FAC_SPLIT_SCREEN;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_FAC_COMPLETESCREEN:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_REN_FAC_COMPLETESCREEN;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_FAC_VERTICAL_POINT:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_REN_FAC_VERTICAL_POINT;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_FAC_IMPLANT_ACTION:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_REN_FAC_IMPLANT_ACTION;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_STOP_REC:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_STOP_REC;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_BA2MERGE:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_REN_BA2MERGE;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_ANALYSIS_START_FG:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_ANALYSIS_START_SEE;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_MOVE_ANALYSE_START:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_MOVE_ANALYSE_START;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_INSERT_LR:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_INSERT_LR;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_INSERT_RL:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_INSERT_RL;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_INSERT_DF:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_INSERT_DF;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_REMODEL_SEL:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_REN_REMODEL_SEL;
                        break;
                    // The remodel items ACT, CHANGE, BACK and SHOW all map to MENUITEM_NOFUNCTION;
                    // only REMODEL_SEL and REMODEL_FIN reach a real function.
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_REMODEL_ACT:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_NOFUNCTION;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_REMODEL_CHANGE:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_NOFUNCTION;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_REMODEL_BACK:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_NOFUNCTION;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_REMODEL_SHOW:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_NOFUNCTION;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_REMODEL_FIN:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_REN_REMODEL_FIN;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_MODELL_POS:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_REN_MODELL_POS;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_INSERT_AP:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_INSERT_AP;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_SV_OCCLU:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_SV_OCCLU;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_INSERT_OC:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_INSERT_OC;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_INSERT_TA:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_INSERT_TA;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_INSERT_CA:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_INSERT_CA;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_REN_EXTRA_ABDRUCK_OK:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_REN_EXTRA_ABDRUCK_OK;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_PREP_COPY_CONFIG:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_COPY_CONFIG;
                        break;
                    // MENUITEM_PAPERLESS is one of the renamed pairs; it becomes
                    // MENUITEM_PREP_PAPERLESSPOS.
                    case SiEPortalStepMenuItemFunction.MENUITEM_PAPERLESS:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_PREP_PAPERLESSPOS;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_TIMER_NEW_SCAN:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_TIMER_NEW_SCAN;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_TIMER_ADD_SCAN:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_TIMER_ADD_SCAN;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_MIRROR_RESTORATION_3092:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_MIRROR_RESTORATION;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_ASK_AUTOMIRROR_3092:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_ASK_AUTOMIRROR;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_ASK_MIRROR_RESTORATION_3093:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_ASK_MIRROR_RESTORATION_3093;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_ASK_COPY_CONFIG_3093:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_ASK_COPY_CONFIG_3093;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_ASK_MIRROR_ON_3095:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_ASK_MIRROR_ON_3095;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_ASK_SELECT_END_POINT_3095:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_ASK_SELECT_END_POINT_3095;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_ASK_SELECT_END_POINT_INDEX_3095:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_ASK_SELECT_END_POINT_INDEX_3095;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_ASK_CROWN_ON_IMPLANT_3095:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_ASK_CROWN_ON_IMPLANT_3095;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_ASK_STUMP_MIRROR_3097:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_ASK_STUMP_MIRROR_3097;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_ASK_SMART_ARCH_3103:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_ASK_SMART_ARCH_3103;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_ASK_ARTICULATIONS_3104:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_ASK_ARTICULATIONS_3104;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_ASK_STUMP_SHADE:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_ASK_STUMP_SHADE;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_ASK_ADJACENCY:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_ASK_ADJACENCY;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_ASK_OCCLUSION_3108:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_ASK_OCCLUSION;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_ASK_NO_OCCLUSION_CONTACT_ERROR:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_ASK_NO_OCCLUSION_CONTACT_ERROR;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_ASK_SMART_ARCH_IMPI_3104:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_ASK_SMART_ARCH_IMPI_3104;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_ASK_INLAY_3111:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_ASK_INLAY_3111;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_ASK_ONLAY_3112:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_ASK_ONLAY_3112;
                        break;
                    case SiEPortalStepMenuItemFunction.MENUITEM_ASK_CROWN_CLOSE_3113:
                        CerecEvent = SiEMenuItemFunction.MENUITEM_ASK_CROWN_CLOSE_3113;
                        break;
                    // Any portal step-menu value without a case above falls here and yields
                    // INVALIDMENUITEM. Adding a new portal item therefore needs a new case, or it
                    // silently becomes invalid.
                    default:
                        CerecEvent = SiEMenuItemFunction.INVALIDMENUITEM;
                        break;
                }
                return CerecEvent;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Despite the method name, values flow from the SiSPortalMessageBoxData argument into the
        /// SiSMessageBoxData argument: three enums are translated one by one and nine plain fields
        /// are copied. Only the source is checked for null.
        /// </summary>
        public static void ConvertMessageCerecToClient(VelleVan.Consts.SiSMessageBoxData msgManaged, SiCommonPortalInterface.SiSPortalMessageBoxData msgUnmanaged)
        {
            try
            {
                // When the portal-side message is null, the method returns without writing
                // anything into msgManaged.
                if (msgUnmanaged != null)
                {
                    // eFlags
                    switch (msgUnmanaged.eFlags)
                    {
                        // The six flag values are matched individually. A value that matches none
                        // of them leaves msgManaged.eFlags at whatever it held before the call.
                        case SiSPortalMessageBoxData.EPortalMessageBoxFlags.MB_DEFBUTTON1:
                            msgManaged.eFlags = EMessageBoxFlags.MB_DEFBUTTON1;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxFlags.MB_DEFBUTTON2:
                            msgManaged.eFlags = EMessageBoxFlags.MB_DEFBUTTON2;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxFlags.MB_DEFBUTTON3:
                            msgManaged.eFlags = EMessageBoxFlags.MB_DEFBUTTON3;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxFlags.MB_NOLOGENTRY:
                            msgManaged.eFlags = EMessageBoxFlags.MB_NOLOGENTRY;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxFlags.MB_SERVICE_NOTIFICATION:
                            msgManaged.eFlags = EMessageBoxFlags.MB_SERVICE_NOTIFICATION;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxFlags.MB_USESERVICEICON:
                            msgManaged.eFlags = EMessageBoxFlags.MB_USESERVICEICON;
                            break;
                    }

                    // eResult
                    switch (msgUnmanaged.eResult)
                    {
                        // Twelve result codes are mapped one to one; any other value leaves
                        // msgManaged.eResult unchanged instead of resetting it.
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.IDABORT:
                            msgManaged.eResult = VelleVan.Consts.EMessageBoxResult.IDABORT;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.IDCANCEL:
                            msgManaged.eResult = VelleVan.Consts.EMessageBoxResult.IDCANCEL;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.IDCONTINUE:
                            msgManaged.eResult = VelleVan.Consts.EMessageBoxResult.IDCONTINUE;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.IDIGNORE:
                            msgManaged.eResult = VelleVan.Consts.EMessageBoxResult.IDIGNORE;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.IDNO:
                            msgManaged.eResult = VelleVan.Consts.EMessageBoxResult.IDNO;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.IDOK:
                            msgManaged.eResult = VelleVan.Consts.EMessageBoxResult.IDOK;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.IDRETRY:
                            msgManaged.eResult = VelleVan.Consts.EMessageBoxResult.IDRETRY;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.IDTRYAGAIN:
                            msgManaged.eResult = VelleVan.Consts.EMessageBoxResult.IDTRYAGAIN;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.IDYES:
                            msgManaged.eResult = VelleVan.Consts.EMessageBoxResult.IDYES;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.NOTHINGSELECTED:
                            msgManaged.eResult = VelleVan.Consts.EMessageBoxResult.NOTHINGSELECTED;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.UNCHECKAGAIN:
                            msgManaged.eResult = VelleVan.Consts.EMessageBoxResult.UNCHECKAGAIN;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxResult.USERCANCEL:
                            msgManaged.eResult = VelleVan.Consts.EMessageBoxResult.USERCANCEL;
                            break;
                    }

                    // eType
                    switch (msgUnmanaged.eType)
                    {
                        // Fifteen box types are mapped one to one; any other value leaves
                        // msgManaged.eType as it was.
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.MB_ABORTRETRYIGNORE:
                            msgManaged.eType = EMessageBoxType.MB_ABORTRETRYIGNORE;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.MB_CANCELRETRYCONTINUE:
                            msgManaged.eType = EMessageBoxType.MB_CANCELRETRYCONTINUE;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.MB_OK:
                            msgManaged.eType = EMessageBoxType.MB_OK;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.MB_OKCANCEL:
                            msgManaged.eType = EMessageBoxType.MB_OKCANCEL;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.MB_RETRYCANCEL:
                            msgManaged.eType = EMessageBoxType.MB_RETRYCANCEL;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.MB_TYPE_ALL:
                            msgManaged.eType = EMessageBoxType.MB_TYPE_ALL;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.MB_TYPE_EN_KFOTO:
                            msgManaged.eType = EMessageBoxType.MB_TYPE_EN_KFOTO;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.MB_TYPE_EXTLINK_ERROR:
                            msgManaged.eType = EMessageBoxType.MB_TYPE_EXTLINK_ERROR;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.MB_TYPE_SERVICE_ONLY:
                            msgManaged.eType = EMessageBoxType.MB_TYPE_SERVICE_ONLY;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.MB_TYPE_USER_INFO:
                            msgManaged.eType = EMessageBoxType.MB_TYPE_USER_INFO;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.MB_TYPE_USER_MESSAGE:
                            msgManaged.eType = EMessageBoxType.MB_TYPE_USER_MESSAGE;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.MB_TYPE_USER_WARNING:
                            msgManaged.eType = EMessageBoxType.MB_TYPE_USER_WARNING;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.MB_YESNO:
                            msgManaged.eType = EMessageBoxType.MB_YESNO;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.MB_YESNOCANCEL:
                            msgManaged.eType = EMessageBoxType.MB_YESNOCANCEL;
                            break;
                        case SiSPortalMessageBoxData.EPortalMessageBoxType.MB_YESTONO:
                            msgManaged.eType = EMessageBoxType.MB_YESTONO;
                            break;
                    }
                    // Caption, error code, the exception class, file and trace strings, the text,
                    // the auto-close timeout, the code line and the thread ID are assigned
                    // directly, with no conversion or range checks.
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Mirror of ConvertMessageCerecToClient: values flow from the SiSMessageBoxData argument
        /// into the SiSPortalMessageBoxData argument, with the same three enum translations and the
        /// same nine direct field copies. Only the source is checked for null.
        /// </summary>
        public static void ConvertMessageClientToCerec(SiCommonPortalInterface.SiSPortalMessageBoxData msgUnmanaged, VelleVan.Consts.SiSMessageBoxData msgManaged)
        {
            try
            {
                // A null source message means the portal-side object is left untouched.
                if (msgManaged != null)
                {
                    // Flags;
                    switch (msgManaged.eFlags)
                    {
                        // As in the opposite direction, an unmatched flag value does not overwrite
                        // msgUnmanaged.eFlags, so the destination keeps its earlier value.
                        case EMessageBoxFlags.MB_DEFBUTTON1:
                            msgUnmanaged.eFlags = SiSPortalMessageBoxData.EPortalMessageBoxFlags.MB_DEFBUTTON1;
                            break;
                        case EMessageBoxFlags.MB_DEFBUTTON2:
                            msgUnmanaged.eFlags = SiSPortalMessageBoxData.EPortalMessageBoxFlags.MB_DEFBUTTON2;
                            break;
                        case EMessageBoxFlags.MB_DEFBUTTON3:
                            msgUnmanaged.eFlags = SiSPortalMessageBoxData.EPortalMessageBoxFlags.MB_DEFBUTTON3;
                            break;
                        case EMessageBoxFlags.MB_NOLOGENTRY:
                            msgUnmanaged.eFlags = SiSPortalMessageBoxData.EPortalMessageBoxFlags.MB_NOLOGENTRY;
                            break;
                        case EMessageBoxFlags.MB_SERVICE_NOTIFICATION:
                            msgUnmanaged.eFlags = SiSPortalMessageBoxData.EPortalMessageBoxFlags.MB_SERVICE_NOTIFICATION;
                            break;
                        case EMessageBoxFlags.MB_USESERVICEICON:
                            msgUnmanaged.eFlags = SiSPortalMessageBoxData.EPortalMessageBoxFlags.MB_USESERVICEICON;
                            break;
                    }

                    // eResult
                    switch (msgManaged.eResult)
                    {
                        // Same twelve result codes as in the other direction, so a result read
                        // from one side and written back through both methods comes out unchanged.
                        case VelleVan.Consts.EMessageBoxResult.IDABORT:
                            msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.IDABORT;
                            break;
                        case VelleVan.Consts.EMessageBoxResult.IDCANCEL:
                            msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.IDCANCEL;
                            break;
                        case VelleVan.Consts.EMessageBoxResult.IDCONTINUE:
                            msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.IDCONTINUE;
                            break;
                        case VelleVan.Consts.EMessageBoxResult.IDIGNORE:
                            msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.IDIGNORE;
                            break;
                        case VelleVan.Consts.EMessageBoxResult.IDNO:
                            msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.IDNO;
                            break;
                        case VelleVan.Consts.EMessageBoxResult.IDOK:
                            msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.IDOK;
                            break;
                        case VelleVan.Consts.EMessageBoxResult.IDRETRY:
                            msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.IDRETRY;
                            break;
                        case VelleVan.Consts.EMessageBoxResult.IDTRYAGAIN:
                            msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.IDTRYAGAIN;
                            break;
                        case VelleVan.Consts.EMessageBoxResult.IDYES:
                            msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.IDYES;
                            break;
                        case VelleVan.Consts.EMessageBoxResult.NOTHINGSELECTED:
                            msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.NOTHINGSELECTED;
                            break;
                        case VelleVan.Consts.EMessageBoxResult.UNCHECKAGAIN:
                            msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.UNCHECKAGAIN;
                            break;
                        case VelleVan.Consts.EMessageBoxResult.USERCANCEL:
                            msgUnmanaged.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.USERCANCEL;
                            break;
                    }

                    // eType
                    switch (msgManaged.eType)
                    {
                        // Each of the fifteen box types maps to the portal member of the same
                        // name; any other value leaves msgUnmanaged.eType unchanged.
                        case EMessageBoxType.MB_ABORTRETRYIGNORE:
                            msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.MB_ABORTRETRYIGNORE;
                            break;
                        case EMessageBoxType.MB_CANCELRETRYCONTINUE:
                            msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.MB_CANCELRETRYCONTINUE;
                            break;
                        case EMessageBoxType.MB_OK:
                            msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.MB_OK;
                            break;
                        case EMessageBoxType.MB_OKCANCEL:
                            msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.MB_OKCANCEL;
                            break;
                        case EMessageBoxType.MB_RETRYCANCEL:
                            msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.MB_RETRYCANCEL;
                            break;
                        case EMessageBoxType.MB_TYPE_ALL:
                            msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.MB_TYPE_ALL;
                            break;
                        case EMessageBoxType.MB_TYPE_EN_KFOTO:
                            msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.MB_TYPE_EN_KFOTO;
                            break;
                        case EMessageBoxType.MB_TYPE_EXTLINK_ERROR:
                            msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.MB_TYPE_EXTLINK_ERROR;
                            break;
                        case EMessageBoxType.MB_TYPE_SERVICE_ONLY:
                            msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.MB_TYPE_SERVICE_ONLY;
                            break;
                        case EMessageBoxType.MB_TYPE_USER_INFO:
                            msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.MB_TYPE_USER_INFO;
                            break;
                        case EMessageBoxType.MB_TYPE_USER_MESSAGE:
                            msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.MB_TYPE_USER_MESSAGE;
                            break;
                        case EMessageBoxType.MB_TYPE_USER_WARNING:
                            msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.MB_TYPE_USER_WARNING;
                            break;
                        case EMessageBoxType.MB_YESNO:
                            msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.MB_YESNO;
                            break;
                        case EMessageBoxType.MB_YESNOCANCEL:
                            msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.MB_YESNOCANCEL;
                            break;
                        case EMessageBoxType.MB_YESTONO:
                            msgUnmanaged.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.MB_YESTONO;
                            break;
                    }

                    // The same nine fields copied in ConvertMessageCerecToClient are copied here
                    // in the opposite direction, so the two methods together cover the same set of
                    // fields.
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// convert order data from cerec to portal
        /// </summary>
        /// <param name="orderUnmanaged">SiCPortalOrderData from cerec</param>
        /// <param name="orderManaged">PortalOrder from portal api</param>
        public static void ConvertOrderCerecToClient(VelleVan.Consts.SiSPortalComOrder orderUnmanaged,
            SiCommonPortalInterface.PortalOrder.SiCPortalOrder orderManaged)
        {
            // Copies from the VelleVan.Consts order into the portal order in the order file,
            // patient, case, favourite lab, temp folder, restorations, then image areas. The
            // nested file, patient and case objects of the destination are written into directly,
            // so they must already exist. Any exception is caught and thrown again to the caller.
            try
            {
                // Only the source order is tested. With a null source nothing is written; the
                // destination is not tested here.
                if (orderUnmanaged != null)
                {
                    //
                    // FILE
                    //
                    orderManaged.m_infoFile.m_sFileName = orderUnmanaged.m_infoFile.m_sFileName;
                    orderManaged.m_infoFile.m_sGUID = orderUnmanaged.m_infoFile.m_sGUID;
                    //
                    // PATIENT
                    //
                    orderManaged.m_infoPatient.m_sDateOfBirth = orderUnmanaged.m_infoPatient.m_sDateOfBirth;
                    orderManaged.m_infoPatient.m_sDentist = orderUnmanaged.m_infoPatient.m_sDentist;
                    // The dentist UUID is copied only in this direction; ConvertOrderClientToCerec
                    // does not copy it back.
                    orderManaged.m_infoPatient.m_DentistUUID = orderUnmanaged.m_infoPatient.m_DentistUUID;
                    orderManaged.m_infoPatient.m_sExtId = orderUnmanaged.m_infoPatient.m_sExtId;
                    orderManaged.m_infoPatient.m_sFirstName = orderUnmanaged.m_infoPatient.m_sFirstName;
                    orderManaged.m_infoPatient.m_sLastName = orderUnmanaged.m_infoPatient.m_sLastName;
                    orderManaged.m_infoPatient.m_sPictureGUID = orderUnmanaged.m_infoPatient.m_sPictureGUID;
                    orderManaged.m_infoPatient.m_sUniqueID = orderUnmanaged.m_infoPatient.m_sUniqueID;
                    //
                    // CASE
                    //
                    orderManaged.m_infoCase.m_sCaseID = orderUnmanaged.m_infoCase.m_sCaseID;
                    //
                    // FavoriteLab
                    //
                    orderManaged.m_sFavoriteLabExternalUid = orderUnmanaged.m_sFavoriteLabExternalUid;
                    // The favourite-lab external ID and the temp folder are also sent only from
                    // this side to the portal; the reverse conversion does not read them.
                    orderManaged.m_sTempFolder = orderUnmanaged.m_sTempFolder;
                    //
                    // RESTORATIONS - LIST
                    //
                    if (orderManaged.m_lstRestorations == null)
                        orderManaged.m_lstRestorations = new List<SiCommonPortalInterface.PortalOrder.SiCPortalOrder.SiSPortalComRestorationInfo>();
                    // Converted restorations are appended to the destination list, never replacing
                    // it. For example, a destination that already holds 2 restorations and a
                    // source with 3 ends up with 5, so callers that convert twice into the same
                    // order get duplicates.
                    for (int i = 0; i < orderUnmanaged.m_lstRestorations.Count; i++)
                    {
                        SiCommonPortalInterface.PortalOrder.SiCPortalOrder.SiSPortalComRestorationInfo item = new SiCommonPortalInterface.PortalOrder.SiCPortalOrder.SiSPortalComRestorationInfo();
                        // All of the restoration copying sits inside this test on the newly
                        // constructed item. A restoration is added only when the constructor
                        // leaves m_lstElements null, and the inner null test then creates the
                        // list.
                        if (item.m_lstElements == null)
                        {
                            // RESTORATIONS - RESTORATION
                            if (item.m_lstElements == null)
                                item.m_lstElements = new List<SiCommonPortalInterface.PortalOrder.SiCPortalOrder.SiSPortalComRestorationElement>();
                            // Each source element becomes a new portal element carrying tooth
                            // number, design mode, restoration type and meta info, added in the
                            // same order as the source list.
                            for (int l = 0; l < orderUnmanaged.m_lstRestorations[i].m_lstElements.Count; l++)
                            {
                                SiCommonPortalInterface.PortalOrder.SiCPortalOrder.SiSPortalComRestorationElement itemValue = new SiCommonPortalInterface.PortalOrder.SiCPortalOrder.SiSPortalComRestorationElement();
                                itemValue.m_iToothNumber = orderUnmanaged.m_lstRestorations[i].m_lstElements[l].m_iToothNumber;
                                itemValue.m_sDesignMode = orderUnmanaged.m_lstRestorations[i].m_lstElements[l].m_sDesignMode;
                                itemValue.m_sRestorationType = orderUnmanaged.m_lstRestorations[i].m_lstElements[l].m_sRestorationType;
                                itemValue.m_sMetaInfo = orderUnmanaged.m_lstRestorations[i].m_lstElements[l].m_sMetaInfo;
                                // feature infos
                                if (orderUnmanaged.m_lstRestorations[i].m_lstElements[l].m_infoFeatures != null)
                                {
                                    // The features object is created only when the source element
                                    // has one. Otherwise itemValue.m_infoFeatures stays at
                                    // whatever the element's constructor gave it.
                                    itemValue.m_infoFeatures = new SiCommonPortalInterface.PortalOrder.SiCPortalOrder.SiSPortalComRestorationElementFeatures();
                                    itemValue.m_infoFeatures.m_bPreparationMargin = orderUnmanaged.m_lstRestorations[i].m_lstElements[l].m_infoFeatures.m_bPreparationMargin;
                                    itemValue.m_infoFeatures.m_bBaseLine = orderUnmanaged.m_lstRestorations[i].m_lstElements[l].m_infoFeatures.m_bBaseLine;
                                }
                                item.m_lstElements.Add(itemValue);
                            }
                            // RESTORATIONS - MATERIAL
                            item.m_material = new SiCommonPortalInterface.PortalOrder.SiCPortalOrder.SiSPortalComMaterialInfo();
                            // Material and both shade objects are created fresh just before they
                            // are filled, so these portal-side fields never share objects with the
                            // source. Material, shadeFinal and shadeStump of every source
                            // restoration must be non-null, since they are read without a check.
                            item.m_material.m_sCompany = orderUnmanaged.m_lstRestorations[i].m_material.m_sCompany;
                            item.m_material.m_sMaterial = orderUnmanaged.m_lstRestorations[i].m_material.m_sMaterial;
                            item.m_material.m_sMaterialType = orderUnmanaged.m_lstRestorations[i].m_material.m_sMaterialType;
                            // RESTORATIONS - SHADEFINAL
                            item.m_shadeFinal = new SiCommonPortalInterface.PortalOrder.SiCPortalOrder.SiSPortalComShadeInfo();
                            item.m_shadeFinal.m_sShadeColor = orderUnmanaged.m_lstRestorations[i].m_shadeFinal.m_sShadeColor;
                            item.m_shadeFinal.m_sShadeGuide = orderUnmanaged.m_lstRestorations[i].m_shadeFinal.m_sShadeGuide;
                            // RESTORATIONS - SHADESTUMP
                            item.m_shadeStump = new SiCommonPortalInterface.PortalOrder.SiCPortalOrder.SiSPortalComShadeInfo();
                            item.m_shadeStump.m_sShadeColor = orderUnmanaged.m_lstRestorations[i].m_shadeStump.m_sShadeColor;
                            item.m_shadeStump.m_sShadeGuide =orderUnmanaged. m_lstRestorations[i].m_shadeStump.m_sShadeGuide;
                            item.m_sMetaInfo = orderUnmanaged.m_lstRestorations[i].m_sMetaInfo;
                            // The item is added only after all its parts are filled, so a failure
                            // in the middle of a restoration leaves earlier restorations in the
                            // list but not this one.
                            orderManaged.m_lstRestorations.Add(item);
                        }
                    }
                    //
                    // ImageAreas - LIST
                    //
                    if (orderManaged.m_lstImageAreas == null)
                        orderManaged.m_lstImageAreas = new List<string>();
                    // Image-area strings are appended after any already in the destination list.
                    // Here the source list is enumerated as it stands, so it must be non-null.
                    for (int v = 0; v < orderUnmanaged.m_lstImageAreas.Count; v++)
                    {
                        orderManaged.m_lstImageAreas.Add(orderUnmanaged.m_lstImageAreas[v]);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// convert order data from portal to cerec
        /// </summary>
        /// <param name="orderManaged">PortalOrder</param>
        /// <param name="orderUnmanaged">SiCPortalOrderData</param>
        public static void ConvertOrderClientToCerec(SiCommonPortalInterface.PortalOrder.SiCPortalOrder orderManaged,
            VelleVan.Consts.SiSPortalComOrder orderUnmanaged)
        {
            // Copies from the portal order into the VelleVan.Consts order: file, patient, case,
            // restorations and image areas. The dentist UUID, favourite lab and temp folder are
            // not part of this direction. Any exception is caught and thrown again to the caller.
            try
            {
                // With a null portal order nothing is written; the destination order itself is not
                // tested.
                if (orderManaged != null)
                {
                    //
                    // FILE
                    //
                    orderUnmanaged.m_infoFile.m_sFileName = orderManaged.m_infoFile.m_sFileName;
                    orderUnmanaged.m_infoFile.m_sGUID = orderManaged.m_infoFile.m_sGUID;
                    //
                    // PATIENT
                    //
                    orderUnmanaged.m_infoPatient.m_sDateOfBirth = orderManaged.m_infoPatient.m_sDateOfBirth;
                    orderUnmanaged.m_infoPatient.m_sDentist = orderManaged.m_infoPatient.m_sDentist;
                    // Patient fields are copied into the destination's existing m_infoPatient
                    // object, which must therefore already exist.
                    orderUnmanaged.m_infoPatient.m_sExtId = orderManaged.m_infoPatient.m_sExtId;
                    orderUnmanaged.m_infoPatient.m_sFirstName = orderManaged.m_infoPatient.m_sFirstName;
                    orderUnmanaged.m_infoPatient.m_sLastName = orderManaged.m_infoPatient.m_sLastName;
                    orderUnmanaged.m_infoPatient.m_sPictureGUID = orderManaged.m_infoPatient.m_sPictureGUID;
                    orderUnmanaged.m_infoPatient.m_sUniqueID = orderManaged.m_infoPatient.m_sUniqueID;
                    //
                    // CASE
                    //
                    orderUnmanaged.m_infoCase.m_sCaseID = orderManaged.m_infoCase.m_sCaseID;
                    //
                    // RESTORATIONS - LIST
                    //
                    if (orderUnmanaged.m_lstRestorations == null)
                        orderUnmanaged.m_lstRestorations = new List<VelleVan.Consts.SiSPortalComRestorationInfo>();
                    // Restorations are appended to whatever orderUnmanaged already holds, the same
                    // way as in the other direction; one source restoration adds one item.
                    for (int i = 0; i < orderManaged.m_lstRestorations.Count; i++)
                    {
                        // The new item's m_material, m_shadeFinal and m_shadeStump, and each new
                        // element's m_infoFeatures, are written into rather than created here, so
                        // the VelleVan.Consts constructors must provide them.
                        VelleVan.Consts.SiSPortalComRestorationInfo item = new VelleVan.Consts.SiSPortalComRestorationInfo();
                        // As in ConvertOrderCerecToClient, a restoration is copied and added only
                        // when the freshly constructed item reports a null element list.
                        if (item.m_lstElements == null)
                        {
                            // RESTORATIONS - RESTORATION
                            if (item.m_lstElements == null)
                                item.m_lstElements = new List<VelleVan.Consts.SiSPortalComRestorationElement>();
                            for (int l = 0; l < orderManaged.m_lstRestorations[i].m_lstElements.Count; l++)
                            {
                                VelleVan.Consts.SiSPortalComRestorationElement itemValue = new VelleVan.Consts.SiSPortalComRestorationElement();
                                itemValue.m_iToothNumber = orderManaged.m_lstRestorations[i].m_lstElements[l].m_iToothNumber;
                                itemValue.m_sDesignMode = orderManaged.m_lstRestorations[i].m_lstElements[l].m_sDesignMode;
                                itemValue.m_sRestorationType = orderManaged.m_lstRestorations[i].m_lstElements[l].m_sRestorationType;
                                itemValue.m_sMetaInfo = orderManaged.m_lstRestorations[i].m_lstElements[l].m_sMetaInfo;
                                // feature infos
                                if (orderManaged.m_lstRestorations[i].m_lstElements[l].m_infoFeatures != null)
                                {
                                    // Feature flags are written into itemValue.m_infoFeatures only
                                    // when the portal element carries features; otherwise the
                                    // element keeps its constructed defaults.
                                    itemValue.m_infoFeatures.m_bPreparationMargin =
                                        orderManaged.m_lstRestorations[i].m_lstElements[l].m_infoFeatures.m_bPreparationMargin;
                                    itemValue.m_infoFeatures.m_bBaseLine =
                                        orderManaged.m_lstRestorations[i].m_lstElements[l].m_infoFeatures.m_bBaseLine;
                                }
                                item.m_lstElements.Add(itemValue);
                            }
                            // RESTORATIONS - MATERIAL
                            item.m_material.m_sCompany = orderManaged.m_lstRestorations[i].m_material.m_sCompany;
                            item.m_material.m_sMaterial = orderManaged.m_lstRestorations[i].m_material.m_sMaterial;
                            item.m_material.m_sMaterialType = orderManaged.m_lstRestorations[i].m_material.m_sMaterialType;
                            // RESTORATIONS - SHADEFINAL
                            item.m_shadeFinal.m_sShadeColor =  orderManaged.m_lstRestorations[i].m_shadeFinal.m_sShadeColor;
                            // Both shade blocks, final and stump, carry the same two strings,
                            // colour and guide, copied without change.
                            item.m_shadeFinal.m_sShadeGuide = orderManaged.m_lstRestorations[i].m_shadeFinal.m_sShadeGuide;
                            // RESTORATIONS - SHADESTUMP
                            item.m_shadeStump.m_sShadeColor = orderManaged.m_lstRestorations[i].m_shadeStump.m_sShadeColor;
                            item.m_shadeStump.m_sShadeGuide = orderManaged.m_lstRestorations[i].m_shadeStump.m_sShadeGuide;
                            item.m_sMetaInfo = orderManaged.m_lstRestorations[i].m_sMetaInfo;
                            // Added after material, shades and meta info are set, so a partly
                            // filled item never ends up in the list.
                            orderUnmanaged.m_lstRestorations.Add(item);
                        }
                    }
                    //
                    // ImageAreas - LIST
                    //
                    if (orderUnmanaged.m_lstImageAreas == null)
                        orderUnmanaged.m_lstImageAreas = new List<string>();
                    // In this direction a null source image-area list is accepted: the destination
                    // list is still created if needed but stays as it was.
                    if (orderManaged.m_lstImageAreas != null)
                    {
                        for (int v = 0; v < orderManaged.m_lstImageAreas.Count; v++)
                        {
                            orderUnmanaged.m_lstImageAreas.Add(orderManaged.m_lstImageAreas[v]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// convert controldata from cerec to portal
        /// </summary>
        /// <param name="controlUnmanaged">SiCPortalControlData from cerec</param>
        /// <param name="controlManaged">PortalControl from portal api</param>
        public static void ConvertControlDataCerecToClient(VelleVan.Consts.SiSMessageGUIPortalControlData controlUnmanaged,
             SiCommonPortalInterface.SiCPortalControlData controlManaged)
        {
            // Copies the VelleVan.Consts control data into the portal control data, including the
            // portal client ID, GUI configuration, machine data, dongles, product and, when
            // present, login credentials. Any exception is caught and thrown again to the caller.
            try
            {
                // Only the source is tested; a null source leaves controlManaged unchanged.
                if (controlUnmanaged != null)
                {
                    // SiSPortalItemInfoBase
                    controlManaged.m_sPortalClientId = ((VelleVan.Consts.SiSPortalItemInfoBase)controlUnmanaged).sPortalClientId;

                    // SiSPortalGuiConfigurationInfo m_infoConfigGui
                    controlManaged.m_infoConfigGui = new SiCommonPortalInterface.SiCPortalControlData.SiSPortalGuiConfigurationInfo();
                    // m_infoConfigGui was just replaced with a new object, so any configuration
                    // already on the destination is dropped and only these six fields carry
                    // values.
                    controlManaged.m_infoConfigGui.m_sDownloadFolderAssembly = controlUnmanaged.m_infoConfigGui.m_sDownloadFolderAssembly;
                    controlManaged.m_infoConfigGui.m_sWebServiceURL = controlUnmanaged.m_infoConfigGui.m_sWebServiceURL;
                    controlManaged.m_infoConfigGui.m_sSecurityIdentity = controlUnmanaged.m_infoConfigGui.m_sSecurityIdentity;
                    controlManaged.m_infoConfigGui.m_sUpdateServiceURL = controlUnmanaged.m_infoConfigGui.m_sUpdateServiceURL;
                    // The session type goes through ConvertPortalManagerSessionType, so eInLab and
                    // eTelescan sessions reach the portal with their own modes, and any unknown
                    // type arrives as eInvalid.
                    controlManaged.m_infoConfigGui.m_ePortalClientModus = ConvertPortalManagerSessionType(controlUnmanaged.m_infoConfigGui.m_ePortalManagerSessionType);
                    controlManaged.m_infoConfigGui.m_bUpdateForbidden = false; //Temporary because not supported

                    // SiSPortalControlConfigurationMachineInfo m_infoConfig;
                    //
                    // SiSPortalCameraInfo m_infoCamera;
                    controlManaged.m_infoConfig.m_infoCamera.m_sCamera = controlUnmanaged.m_infoConfig.m_infoCamera.m_sCamera;
                    // Camera and system values are written into the destination's existing
                    // m_infoConfig sub-objects, which are not recreated here, unlike
                    // m_infoConfigGui above.
                    controlManaged.m_infoConfig.m_infoCamera.m_sSerialNumber = controlUnmanaged.m_infoConfig.m_infoCamera.m_sSerialNumber;
                    controlManaged.m_infoConfig.m_infoCamera.m_bGuidedScanning = controlUnmanaged.m_infoConfig.m_infoCamera.m_bGuidedScanning;
                    //
                    // SiSPortalSystemInfo m_infoSystem;
                    controlManaged.m_infoConfig.m_infoSystem.m_iCPUCount = controlUnmanaged.m_infoConfig.m_infoSystem.m_iCPUCount;
                    controlManaged.m_infoConfig.m_infoSystem.m_iCPUSpeed = controlUnmanaged.m_infoConfig.m_infoSystem.m_iCPUSpeed;
                    controlManaged.m_infoConfig.m_infoSystem.m_sFeature = controlUnmanaged.m_infoConfig.m_infoSystem.m_sFeature;
                    controlManaged.m_infoConfig.m_infoSystem.m_sMachineName = controlUnmanaged.m_infoConfig.m_infoSystem.m_sMachineName;
                    controlManaged.m_infoConfig.m_infoSystem.m_sModelName = controlUnmanaged.m_infoConfig.m_infoSystem.m_sModelName;
                    controlManaged.m_infoConfig.m_infoSystem.m_sOperatingSystem = controlUnmanaged.m_infoConfig.m_infoSystem.m_sOperatingSystem;
                    controlManaged.m_infoConfig.m_infoSystem.m_sVendorName = controlUnmanaged.m_infoConfig.m_infoSystem.m_sVendorName;
                    //
                    // List<SiSPortalDonglesInfo> m_lstInfoDongle;
                    controlManaged.m_infoConfig.m_sACType = controlUnmanaged.m_infoConfig.m_sACType;
                    // Dongle entries are appended to the destination list; each new entry carries
                    // only the GUID of its source entry.
                    if (controlManaged.m_infoConfig.m_lstInfoDongle == null)
                        controlManaged.m_infoConfig.m_lstInfoDongle = new List<SiCommonPortalInterface.SiCPortalControlData.SiSPortalComDongleInfo>();
                    for (int i = 0; i < controlUnmanaged.m_infoConfig.m_lstInfoDongle.Count; i++)
                    {
                        SiCommonPortalInterface.SiCPortalControlData.SiSPortalComDongleInfo item = new SiCommonPortalInterface.SiCPortalControlData.SiSPortalComDongleInfo();
                        item.m_sGUID = controlUnmanaged.m_infoConfig.m_lstInfoDongle[i].m_sGUID;
                        controlManaged.m_infoConfig.m_lstInfoDongle.Add(item);
                    }
               
                    //
                    // SiSPortalProductInfo m_infoProduct;
                    controlManaged.m_infoProduct.m_sProduct = controlUnmanaged.m_infoProduct.m_sProduct;
                    // Product name and version go into the existing m_infoProduct object of the
                    // destination.
                    controlManaged.m_infoProduct.m_sVersion = controlUnmanaged.m_infoProduct.m_sVersion;

                    // SiSPortalLoginGuiBase ?
                    if (controlUnmanaged.m_infoLoginGui != null)
                    {
                        // Credentials are sent only when the source has login GUI data, and they
                        // go into the destination's existing m_guiLogininfo. The reverse method
                        // does not copy them back.
                        controlManaged.m_guiLogininfo.m_sCredentialsBlob = controlUnmanaged.m_infoLoginGui.m_sCredentialsBlob;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// convert controldata from portal to cerec
        /// </summary>
        /// <param name="controlManaged">PortalControl</param>
        /// <param name="controlUnmanaged">SiCPortalControlData</param>
        public static void ConvertControlDataClientToCerec(SiCommonPortalInterface.SiCPortalControlData controlManaged,
             VelleVan.Consts.SiSMessageGUIPortalControlData controlUnmanaged)
        {
            // Copies portal control data into the VelleVan.Consts control data. The client ID,
            // session type, update-forbidden flag and login credentials are not copied in this
            // direction; only the configuration strings, machine data, dongles and product are.
            // Any exception is caught and thrown again to the caller.
            try
            {
                // A null portal control object means nothing is written into controlUnmanaged.
                if (controlManaged != null)
                {
                    // portalApi_in.configuration
                    controlUnmanaged.m_infoConfigGui.m_sDownloadFolderAssembly = controlManaged.m_infoConfigGui.m_sDownloadFolderAssembly;
                    // Four configuration strings are copied into the existing m_infoConfigGui;
                    // unlike the opposite direction, the object is not replaced first.
                    controlUnmanaged.m_infoConfigGui.m_sWebServiceURL = controlManaged.m_infoConfigGui.m_sWebServiceURL;
                    controlUnmanaged.m_infoConfigGui.m_sSecurityIdentity = controlManaged.m_infoConfigGui.m_sSecurityIdentity;
                    controlUnmanaged.m_infoConfigGui.m_sUpdateServiceURL = controlManaged.m_infoConfigGui.m_sUpdateServiceURL;
                    // machine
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
                    controlUnmanaged.m_infoConfig.m_sACType = controlManaged.m_infoConfig.m_sACType;
                    // Dongles are appended after any already in the destination list, one new
                    // entry with the copied GUID for each portal dongle.
                    if (controlUnmanaged.m_infoConfig.m_lstInfoDongle == null)
                        controlUnmanaged.m_infoConfig.m_lstInfoDongle = new List<VelleVan.Consts.SiSPortalComDongleInfo>();
                    for (int i = 0; i < controlManaged.m_infoConfig.m_lstInfoDongle.Count; i++)
                    {
                        VelleVan.Consts.SiSPortalComDongleInfo item = new VelleVan.Consts.SiSPortalComDongleInfo();
                        item.m_sGUID = controlManaged.m_infoConfig.m_lstInfoDongle[i].m_sGUID;
                        controlUnmanaged.m_infoConfig.m_lstInfoDongle.Add(item);
                    }
                    // CerecInfo
                    controlUnmanaged.m_infoProduct.m_sProduct = controlManaged.m_infoProduct.m_sProduct;
                    controlUnmanaged.m_infoProduct.m_sVersion = controlManaged.m_infoProduct.m_sVersion;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Maps a session type onto the portal client mode. The eight listed types map to the mode
        /// of the same meaning, and anything else yields eInvalid.
        /// </summary>
        public static SiCPortalControlData.SiEPortalClientModus ConvertPortalManagerSessionType(SiEPortalManagerSessionType sessionType)
        {
            // The eCsd start value is overwritten on every path, because the default branch also
            // assigns a value.
            SiCPortalControlData.SiEPortalClientModus portalClienttype = SiCPortalControlData.SiEPortalClientModus.eCsd;

            switch (sessionType)
            {
                case SiEPortalManagerSessionType.eAugmentedReality:
                    portalClienttype = SiCPortalControlData.SiEPortalClientModus.eAugmentedReality;
                    break;
                case SiEPortalManagerSessionType.eCsd:
                    portalClienttype = SiCPortalControlData.SiEPortalClientModus.eCsd;
                    break;
                case SiEPortalManagerSessionType.eDispenser:
                    portalClienttype = SiCPortalControlData.SiEPortalClientModus.eDispenser;
                    break;
                case SiEPortalManagerSessionType.eFVResults:
                    portalClienttype = SiCPortalControlData.SiEPortalClientModus.eFVResults;
                    break;
                // The session member is spelled gFV while the client mode is eFV; the two are
                // paired here and in the reverse overload.
                case SiEPortalManagerSessionType.gFV:
                    portalClienttype = SiCPortalControlData.SiEPortalClientModus.eFV;
                    break;
                case SiEPortalManagerSessionType.eGrafig:
                    portalClienttype = SiCPortalControlData.SiEPortalClientModus.eGrafig;
                    break;
                case SiEPortalManagerSessionType.eInLab:
                    portalClienttype = SiCPortalControlData.SiEPortalClientModus.eInLab;
                    break;
                case SiEPortalManagerSessionType.eTelescan:
                    portalClienttype = SiCPortalControlData.SiEPortalClientModus.eTelescan;
                    break;
                // Unknown session types, including eInvalid itself if passed in, become eInvalid
                // on the portal side.
                default:
                    portalClienttype = SiCPortalControlData.SiEPortalClientModus.eInvalid;
                    break;
            }

            return portalClienttype;
        }

        /// <summary>
        /// Reverse mapping from client mode to session type. It has six cases, so eInLab and
        /// eTelescan, which the forward overload produces, fall to the default here and come back
        /// as eInvalid.
        /// </summary>
        public static SiEPortalManagerSessionType ConvertPortalManagerSessionType(SiCPortalControlData.SiEPortalClientModus clientModus)
        {
            SiEPortalManagerSessionType sessionType = SiEPortalManagerSessionType.eCsd;

            switch (clientModus)
            {
                case SiCPortalControlData.SiEPortalClientModus.eAugmentedReality:
                    sessionType = SiEPortalManagerSessionType.eAugmentedReality;
                    break;
                case SiCPortalControlData.SiEPortalClientModus.eCsd:
                    sessionType = SiEPortalManagerSessionType.eCsd;
                    break;
                case SiCPortalControlData.SiEPortalClientModus.eDispenser:
                    sessionType = SiEPortalManagerSessionType.eDispenser;
                    break;
                case SiCPortalControlData.SiEPortalClientModus.eFVResults:
                    sessionType = SiEPortalManagerSessionType.eFVResults;
                    break;
                case SiCPortalControlData.SiEPortalClientModus.eFV:
                    sessionType = SiEPortalManagerSessionType.gFV;
                    break;
                case SiCPortalControlData.SiEPortalClientModus.eGrafig:
                    sessionType = SiEPortalManagerSessionType.eGrafig;
                    break;
                // Every mode without a case above is reported as eInvalid; the eCsd start value is
                // never returned from this path.
                default:
                    sessionType = SiEPortalManagerSessionType.eInvalid;
                    break;
            }

            return sessionType;
        }

        /// <summary>
        /// convert receive order data from cerec to portal
        /// </summary>
        /// <param name="orderUnmanaged">SiCPortalReceiveOrderData from cerec</param>
        /// <param name="orderManaged">PortalReceiveOrder from portal api</param>
        public static void ConvertReceiveOrderCerecToClient(VelleVan.Consts.SiSPortalComReceiveOrder orderUnmanaged,
            SiCommonPortalInterface.PortalReceiveOrder.SiCPortalReceiveOrder orderManaged)
        {
            // Copies the VelleVan.Consts receive order into the portal receive order: the request
            // status first, then camera, system, file and product data. Any exception is caught
            // and thrown again to the caller.
            try
            {
                // A null source means nothing is written; the destination is not tested.
                if (orderUnmanaged != null)
                {
                    // The request is translated before anything else. A request with no case
                    // throws, so the destination is then left with none of the later fields
                    // written.
                    switch (orderUnmanaged.m_eOrderRequest)
                    {
                        case VelleVan.Consts.SiEPortalReceiveOrderRequest.RECEIVE_CANCEL_MODEL:
                            orderManaged.m_eOrderRequest = SiEPortal3DModelStatus.RECEIVE_CANCEL_MODEL;
                            break;
                        case VelleVan.Consts.SiEPortalReceiveOrderRequest.RECEIVE_CONTINUE_MODEL:
                            orderManaged.m_eOrderRequest = SiEPortal3DModelStatus.RECEIVE_CONTINUE_MODEL;
                            break;
                        case VelleVan.Consts.SiEPortalReceiveOrderRequest.RECEIVE_HOLD_MODEL:
                            orderManaged.m_eOrderRequest = SiEPortal3DModelStatus.RECEIVE_HOLD_MODEL;
                            break;
                        case VelleVan.Consts.SiEPortalReceiveOrderRequest.RECEIVE_MODEL_INVALIDATED:
                            orderManaged.m_eOrderRequest = SiEPortal3DModelStatus.RECEIVE_MODEL_INVALIDATED;
                            break;
                        case VelleVan.Consts.SiEPortalReceiveOrderRequest.RECEIVE_SENDING_FINISH:
                            orderManaged.m_eOrderRequest = SiEPortal3DModelStatus.RECEIVE_SENDING_FINISH;
                            break;
                        // Only the five listed requests are accepted; for example, a request of a
                        // different kind stops the whole conversion here with
                        // ArgumentOutOfRangeException.
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    // The camera object is replaced with a new one before being filled, so no
                    // earlier camera data survives on the destination.
                    orderManaged.m_infoConfig.m_infoCamera = new SiCommonPortalInterface.PortalReceiveOrder.SiCPortalReceiveOrder.SiSPortalComCameraInfo();
                    orderManaged.m_infoConfig.m_infoCamera.m_sCamera = orderUnmanaged.m_infoConfig.m_infoCamera.m_sCamera;
                    orderManaged.m_infoConfig.m_infoCamera.m_sSerialNumber = orderUnmanaged.m_infoConfig.m_infoCamera.m_sSerialNumber;
                    orderManaged.m_infoConfig.m_infoCamera.m_bGuidedScanning = orderUnmanaged.m_infoConfig.m_infoCamera.m_bGuidedScanning;
                    // The system-info object is likewise created fresh and then filled with CPU
                    // count and speed, feature, machine, model, operating system and vendor name.
                    orderManaged.m_infoConfig.m_infoSystem = new SiCommonPortalInterface.PortalReceiveOrder.SiCPortalReceiveOrder.SiSPortalComSystemInfo();
                    orderManaged.m_infoConfig.m_infoSystem.m_iCPUCount = orderUnmanaged.m_infoConfig.m_infoSystem.m_iCPUCount;
                    orderManaged.m_infoConfig.m_infoSystem.m_iCPUSpeed = orderUnmanaged.m_infoConfig.m_infoSystem.m_iCPUSpeed;
                    orderManaged.m_infoConfig.m_infoSystem.m_sFeature = orderUnmanaged.m_infoConfig.m_infoSystem.m_sFeature;
                    orderManaged.m_infoConfig.m_infoSystem.m_sMachineName = orderUnmanaged.m_infoConfig.m_infoSystem.m_sMachineName;
                    orderManaged.m_infoConfig.m_infoSystem.m_sModelName = orderUnmanaged.m_infoConfig.m_infoSystem.m_sModelName;
                    orderManaged.m_infoConfig.m_infoSystem.m_sOperatingSystem = orderUnmanaged.m_infoConfig.m_infoSystem.m_sOperatingSystem;
                    orderManaged.m_infoConfig.m_infoSystem.m_sVendorName = orderUnmanaged.m_infoConfig.m_infoSystem.m_sVendorName;
                    // File and product data go into the destination's existing m_infoFile and
                    // m_infoProduct objects, which are not recreated here.
                    orderManaged.m_infoFile.m_sFileName = orderUnmanaged.m_infoFile.m_sFileName;
                    orderManaged.m_infoFile.m_sGUID = orderUnmanaged.m_infoFile.m_sGUID;
                    orderManaged.m_infoProduct.m_sProduct = orderUnmanaged.m_infoProduct.m_sProduct;
                    orderManaged.m_infoProduct.m_sVersion = orderUnmanaged.m_infoProduct.m_sVersion;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
