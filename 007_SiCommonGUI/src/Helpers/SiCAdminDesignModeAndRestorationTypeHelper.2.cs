/*
 * Turns a restoration type and design mode pair into two translated display strings, returned as a
 * tuple of restoration-type text and design-mode text. The single static method reads the current
 * product from the application information manager singleton and runs a nested switch for only one
 * product value. The outer switch on the restoration type picks a family of resource keys, and the
 * inner switch on the design mode picks the exact key. Every text goes through
 * SiCLanguageManager.TranslateString, so the results follow the active language. For any other
 * product, or a type with no case, both strings come back empty.
 */
using System;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using FenraNo.Manager;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Has no fields or instance state; the conversion is one static call, so no call order or
    /// setup is needed beyond the singletons it reads.
    /// </summary>
    internal class SiCAdminDesignModeAndRestorationTypeHelper
    {
        /// <summary>
        /// Item1 is the restoration-type text and Item2 the design-mode text. Item2 is set only for
        /// design modes that have their own label, so many pairs return a filled Item1 with an
        /// empty Item2. Example: Crown with Copy gives the translations of IDS_eRTDM_CrownCopy and
        /// IDS_CD_Copy, while Crown with Coping gives the coping text and an empty design mode.
        /// </summary>
        public static Tuple<string, string> ConvertRestorationTypeAndDesignMode(EInterfaceRestorationType type, EInterfaceRestorationDesignMode designMode)
        {
            // Both start as string.Empty and keep that value unless a case below assigns them, so
            // unmapped inputs yield empty strings rather than null.
            string strRestorationType = string.Empty;
            string strDesignMode = string.Empty;
            // Product gate: with any other product no case runs, and the method returns two empty
            // strings whatever the arguments are.
            if (SiCApplicationInformationManager.Instance.Product == EProduct.CerecOmnicam)
            {
                // This outer switch has no default, so a restoration type that is not listed
                // leaves both strings empty.
                switch (type)
                {
                    case EInterfaceRestorationType.eIRT_Crown:
                        {
                            // The four shaping modes (1-to-1 copy, anatomic, copy, copy and
                            // mirror) set both strings. Coping and Telescope set only the
                            // restoration text.
                            switch (designMode)
                            {
                                case EInterfaceRestorationDesignMode.eIRDM_1_to_1_Copy:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_CD_1_to_1_Copy");
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_Crown1to1Copy");
                                    break;
                                case EInterfaceRestorationDesignMode.eIRDM_Anatomic:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_CD_Anatomic");
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_CrownAnatomic");
                                    break;
                                case EInterfaceRestorationDesignMode.eIRDM_Copy:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_CD_Copy");
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_CrownCopy");
                                    break;
                                case EInterfaceRestorationDesignMode.eIRDM_CopyAndMirror:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_CD_Copy_and_Mirror");
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_CrownCopyAndMirror");
                                    break;
                                case EInterfaceRestorationDesignMode.eIRDM_Coping:
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_Coping");
                                    break;
                                case EInterfaceRestorationDesignMode.eIRDM_Telescope:
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_Telescope");
                                    break;
                                // Any other design mode falls back to the anatomic crown label
                                // with an empty design-mode text. Anatomic itself uses the same
                                // key but also sets the design-mode text.
                                default:
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_CrownAnatomic");
                                    break;
                            }
                        } break;
                    // Frames use the pontic key family. For CopyAndMirror the restoration key is
                    // the BioReference one, while the design-mode text still uses the
                    // copy-and-mirror label.
                    case EInterfaceRestorationType.eIRT_Frame:
                        {
                            switch (designMode)
                            {
                                case EInterfaceRestorationDesignMode.eIRDM_1_to_1_Copy:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_CD_1_to_1_Copy");
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_Pontic1to1Copy");
                                    break;
                                case EInterfaceRestorationDesignMode.eIRDM_Anatomic:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_CD_Anatomic");
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_PonticAnatomic");
                                    break;
                                case EInterfaceRestorationDesignMode.eIRDM_Copy:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_CD_Copy");
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_PonticCopy");
                                    break;
                                case EInterfaceRestorationDesignMode.eIRDM_CopyAndMirror:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_CD_Copy_and_Mirror");
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_PonticBioReference");
                                    break;
                                // Framework sets only the restoration text and leaves the design
                                // mode empty.
                                case EInterfaceRestorationDesignMode.eIRDM_Framework:
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_PonticFramework");
                                    break;
                                // Unlisted modes show as an anatomic pontic with no design-mode
                                // text.
                                default:
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_PonticAnatomic");
                                    break;
                            }
                        } break;
                    // Bars reverse the usual pattern: the restoration text is the same for every
                    // mode, and only the design-mode text changes with the bar shape.
                    case EInterfaceRestorationType.eIRT_Bar:
                        {
                            strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_Bar");
                            // There is no default here, so a design mode other than the four bar
                            // shapes returns the bar label with an empty design-mode text.
                            switch (designMode)
                            {
                                case EInterfaceRestorationDesignMode.eIRDM_Squared:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_eRTDM_BarSquared");
                                    break;
                                case EInterfaceRestorationDesignMode.eIRDM_Cylindric:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_eRTDM_BarCylindric");
                                    break;
                                case EInterfaceRestorationDesignMode.eIRDM_Dolder:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_eRTDM_BarDolder");
                                    break;
                                case EInterfaceRestorationDesignMode.eIRDM_Hader:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_eRTDM_BarHader");
                                    break;
                            }
                        } break;
                    // Veneers have no 1-to-1 copy case, so that mode and any other unlisted one
                    // reach the default. The anatomic case and the default share one restoration
                    // key and differ only in whether the design-mode text is set.
                    case EInterfaceRestorationType.eIRT_Veneer:
                        {
                            switch (designMode)
                            {
                                case EInterfaceRestorationDesignMode.eIRDM_Anatomic:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_CD_Anatomic");
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_Veneer");
                                    break;
                                case EInterfaceRestorationDesignMode.eIRDM_Copy:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_CD_Copy");
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_VeneerCopy");
                                    break;
                                case EInterfaceRestorationDesignMode.eIRDM_CopyAndMirror:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_CD_Copy_and_Mirror");
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_VeneerBioReference");
                                    break;
                                default:
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_Veneer");
                                    break;
                            }
                        } break;
                    // Inlays follow the veneer shape. Anatomic, copy, and copy-and-mirror set both
                    // strings, and anything else, including 1-to-1 copy, returns the anatomic
                    // inlay label alone.
                    case EInterfaceRestorationType.eIRT_Inlay:
                        {
                            switch (designMode)
                            {
                                case EInterfaceRestorationDesignMode.eIRDM_Anatomic:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_CD_Anatomic");
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_InlayAnatomic");
                                    break;
                                case EInterfaceRestorationDesignMode.eIRDM_Copy:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_CD_Copy");
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_InlayCopy");
                                    break;
                                case EInterfaceRestorationDesignMode.eIRDM_CopyAndMirror:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_CD_Copy_and_Mirror");
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_InlayBioReference");
                                    break;
                                default:
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_InlayAnatomic");
                                    break;
                            }
                        } break;
                    // The four shaping modes follow the crown pattern with screw-retained keys.
                    // The Abutment case and the default both return the abutment label with no
                    // design text, so an unlisted mode shows as an abutment.
                    case EInterfaceRestorationType.eIRT_ScrewRetainedCrown:
                        {
                            switch (designMode)
                            {
                                case EInterfaceRestorationDesignMode.eIRDM_1_to_1_Copy:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_CD_1_to_1_Copy");
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_ScrewRetainedCrown1to1Copy");
                                    break;
                                case EInterfaceRestorationDesignMode.eIRDM_Anatomic:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_CD_Anatomic");
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_ScrewRetainedCrown");
                                    break;
                                case EInterfaceRestorationDesignMode.eIRDM_Copy:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_CD_Copy");
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_ScrewRetainedCrownCopy");
                                    break;
                                case EInterfaceRestorationDesignMode.eIRDM_CopyAndMirror:
                                    strDesignMode = SiCLanguageManager.TranslateString("IDS_CD_Copy_and_Mirror");
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_ScrewRetainedCrownBioReference");
                                    break;
                                case EInterfaceRestorationDesignMode.eIRDM_Abutment:
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_Abutment");
                                    break;
                                default:
                                    strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_Abutment");
                                    break;
                            }
                        } break;
                    // Both implant planning types share this branch and ignore designMode
                    // completely, setting both strings to fixed texts.
                    case EInterfaceRestorationType.eIRT_ImplantPlanning:
                    case EInterfaceRestorationType.eIRT_ImplantPlanningGroup:
                        {
                            strRestorationType = SiCLanguageManager.TranslateString("IDS_eIRT_ImplantPlanning");
                            strDesignMode = SiCLanguageManager.TranslateString("IDS_eIRDM_ImplantPlanning");
                        } break;
                    // This case and every remaining type ignore designMode and set only the
                    // restoration text, leaving the design-mode text empty.
                    case EInterfaceRestorationType.eIRT_Missing:
                        {
                            strRestorationType = SiCLanguageManager.TranslateString("IDS_eIRT_Missing");
                        } break;
                    case EInterfaceRestorationType.eIRT_AtlantisAbutment:
                        {
                            strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_AtlantisAbutment");
                        } break;
                    case EInterfaceRestorationType.eIRT_AtlantisBridgePost:
                        {
                            strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_AtlantisBridgePost");
                        } break;
                    case EInterfaceRestorationType.eIRT_BarAbutmentSelectionAdapter:
                        {
                            strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_BarAbutment");
                        } break;
                    case EInterfaceRestorationType.eIRT_TiBaseBridge:
                        {
                            strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_TiBaseBridge");
                        } break;
                    case EInterfaceRestorationType.eIRT_ImplantBridge:
                        {
                            strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_ImplantBridge");
                        } break;
                    case EInterfaceRestorationType.eIRT_GingivaBridge:
                        {
                            strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_GingivaBridge");
                        } break;
                    // Unlike the single bar case, which also reports the bar shape, the bar group
                    // gets its own key and no design-mode text.
                    case EInterfaceRestorationType.eIRT_BarGroup:
                        {
                            strRestorationType = SiCLanguageManager.TranslateString("IDS_eRTDM_BarGroup");
                        } break;
                }
            }

            // The tuple order is fixed: restoration text first and design-mode text second.
            return new Tuple<string, string>(strRestorationType, strDesignMode);
        }
    }
}
