/*
 * Turns a restoration type and design mode pair into two translated display strings: a restoration
 * label and a design mode label. Labels are produced only when the singleton application
 * information manager reports the product value EProduct.CEREC_Biogeneric; for any other product
 * both strings are empty. Within that product, an outer switch on the restoration type picks the
 * restoration family. For several types an inner switch on the design mode then picks both
 * strings, while types without design variants get a fixed restoration label and usually an empty
 * design mode label. Every non-empty string comes from SiCLanguageManager.TranslateString with a
 * resource key, so the text follows the language that manager is set to.
 */
using System;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using FenraNo.Manager;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Holds no fields or instance state; its only member is static, so callers use it without
    /// creating an instance.
    /// </summary>
    internal class SiCAdminDesignModeAndRestorationTypeHelper
    {
        /// <summary>
        /// Returns a tuple whose Item1 is the restoration label and Item2 the design mode label, so
        /// callers must read them in that order. Combinations with no label for either part yield
        /// string.Empty in that slot rather than a missing value.
        /// </summary>
        public static Tuple<string, string> ConvertRestorationTypeAndDesignMode(
            EInterfaceRestorationType type, EInterfaceRestorationDesignMode designMode)
        {
            // Both locals are declared without an initial value, so C# definite assignment forces
            // every case below to set both; a new case that forgets either one will not compile.
            string restoration;
            string designModeResult;
            // The product is read from the singleton on each call rather than cached, so the
            // result follows whatever product the manager reports at call time.
            if (SiCApplicationInformationManager.Instance.Product == EProduct.CEREC_Biogeneric)
            {
                // Each type case either sets both strings directly or delegates to an inner switch
                // whose every branch, including default, sets both.
                switch (type)
                {
                    case EInterfaceRestorationType.Inlay:
                        // For inlays the anatomic variant is matched on Default, not Anatomic.
                        // Inlay with Anatomic therefore falls to the default branch, giving the
                        // InlayAnatomic restoration label and an empty design mode label.
                        switch (designMode)
                        {
                            case EInterfaceRestorationDesignMode.Default:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_CD_Anatomic");
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_InlayAnatomic");
                                break;
                            case EInterfaceRestorationDesignMode.Copy:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_CD_Copy");
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_InlayCopy");
                                break;
                            // Copy-and-mirror pairs the copy-and-mirror design label with a
                            // BioReference restoration key, not a CopyMirror one.
                            case EInterfaceRestorationDesignMode.CopyMirror:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_CD_Copy_and_Mirror");
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_InlayBioReference");
                                break;

                            // Unmatched design modes keep the inlay anatomic restoration label but
                            // show no design mode text.
                            default:
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_InlayAnatomic");
                                designModeResult = string.Empty;
                                break;
                        }
                        break;
                    case EInterfaceRestorationType.Crown:

                        // Unlike inlays, crowns match the anatomic variant on Anatomic. Crown with
                        // Default goes to the default branch, giving the CrownAnatomic restoration
                        // label and an empty design mode label.
                        switch (designMode)
                        {
                            case EInterfaceRestorationDesignMode.Anatomic:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_CD_Anatomic");
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_CrownAnatomic");
                                break;
                            case EInterfaceRestorationDesignMode.Copy:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_CD_Copy");
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_CrownCopy");
                                break;
                            case EInterfaceRestorationDesignMode.CopyMirror:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_CD_Copy_and_Mirror");
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_CrownCopyAndMirror");
                                break;
                            // Coping and Telescope are treated as their own restoration kinds:
                            // only the restoration label is filled and the design mode label stays
                            // empty.
                            case EInterfaceRestorationDesignMode.Coping:
                                designModeResult = string.Empty;
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_Coping");
                                break;
                            case EInterfaceRestorationDesignMode.Telescope:
                                designModeResult = string.Empty;
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_Telescope");
                                break;
                            // Both 1:1 copy enum values fall through to the same branch and
                            // produce identical strings.
                            case EInterfaceRestorationDesignMode.Copy1To1Legacy:
                            case EInterfaceRestorationDesignMode.Copy1To1:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_CD_1_to_1_Copy");
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_Crown1to1Copy");
                                break;
                            // The fallback restoration label equals the Anatomic case, but with an
                            // empty design mode label.
                            default:
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_CrownAnatomic");
                                designModeResult = string.Empty;
                                break;
                        }
                        break;
                    case EInterfaceRestorationType.Veneer:
                        // Veneers, like inlays, match the anatomic variant on Default; Veneer with
                        // Anatomic reaches the default branch and gets the plain Veneer label with
                        // an empty design mode label.
                        switch (designMode)
                        {
                            case EInterfaceRestorationDesignMode.Default:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_CD_Anatomic");
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_Veneer");
                                break;
                            case EInterfaceRestorationDesignMode.Copy:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_CD_Copy");
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_VeneerCopy");
                                break;
                            case EInterfaceRestorationDesignMode.CopyMirror:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_CD_Copy_and_Mirror");
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_VeneerBioReference");
                                break;

                            default:
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_Veneer");
                                designModeResult = string.Empty;
                                break;
                        }
                        break;
                    case EInterfaceRestorationType.ScrewRetainedCrown:
                        // Screw-retained crowns match the anatomic variant on Anatomic, and their
                        // anatomic restoration key has no Anatomic suffix.
                        switch (designMode)
                        {
                            case EInterfaceRestorationDesignMode.Anatomic:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_CD_Anatomic");
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_ScrewRetainedCrown");
                                break;
                            case EInterfaceRestorationDesignMode.Copy:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_CD_Copy");
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_ScrewRetainedCrownCopy");
                                break;
                            case EInterfaceRestorationDesignMode.CopyMirror:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_CD_Copy_and_Mirror");
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_ScrewRetainedCrownBioReference");
                                break;
                            case EInterfaceRestorationDesignMode.Abutment:
                                designModeResult = string.Empty;
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_Abutment");
                                break;
                            case EInterfaceRestorationDesignMode.Copy1To1Legacy:
                            case EInterfaceRestorationDesignMode.Copy1To1:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_CD_1_to_1_Copy");
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_ScrewRetainedCrown1to1Copy");
                                break;

                            // The fallback here uses the Abutment restoration key, not the
                            // screw-retained crown key. Screw-retained crown with Default yields
                            // the same result as with Abutment: the abutment label and an empty
                            // design mode label.
                            default:
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_Abutment");
                                designModeResult = string.Empty;
                                break;
                        }
                        break;
                    case EInterfaceRestorationType.Pontic:
                        // Pontics follow the crown pattern, matching Anatomic and the two 1:1 copy
                        // values, and add a Framework variant with no design mode label.
                        switch (designMode)
                        {
                            case EInterfaceRestorationDesignMode.Anatomic:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_CD_Anatomic");
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_PonticAnatomic");
                                break;
                            case EInterfaceRestorationDesignMode.Copy:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_CD_Copy");
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_PonticCopy");
                                break;
                            case EInterfaceRestorationDesignMode.CopyMirror:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_CD_Copy_and_Mirror");
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_PonticBioReference");
                                break;
                            case EInterfaceRestorationDesignMode.Framework:
                                designModeResult = string.Empty;
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_PonticFramework");
                                break;
                            case EInterfaceRestorationDesignMode.Copy1To1Legacy:
                            case EInterfaceRestorationDesignMode.Copy1To1:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_CD_1_to_1_Copy");
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_Pontic1to1Copy");
                                break;

                            // Unmatched pontic modes keep the anatomic pontic restoration label
                            // with an empty design mode label.
                            default:
                                restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_PonticAnatomic");
                                designModeResult = string.Empty;
                                break;
                        }
                        break;
                    case EInterfaceRestorationType.Bar:
                        // The bar restoration label is set before the inner switch and is the same
                        // for every design mode; the inner switch only chooses the design mode
                        // label.
                        restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_Bar");
                        switch (designMode)
                        {
                            case EInterfaceRestorationDesignMode.BarSquared:
                                // Bar shape labels come from the eRTDM key group rather than the
                                // IDS_CD group used for the copy and anatomic modes above.
                                designModeResult = SiCLanguageManager.TranslateString("IDS_eRTDM_BarSquared");
                                break;
                            case EInterfaceRestorationDesignMode.BarCylindric:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_eRTDM_BarCylindric");
                                break;
                            case EInterfaceRestorationDesignMode.BarDolder:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_eRTDM_BarDolder");
                                break;
                            case EInterfaceRestorationDesignMode.BarHader:
                                designModeResult = SiCLanguageManager.TranslateString("IDS_eRTDM_BarHader");
                                break;
                            // A bar with any other design mode still gets the bar restoration
                            // label, with an empty design mode label.
                            default:
                                designModeResult = string.Empty;
                                break;
                        }
                        break;
                    // From here, most types ignore the design mode entirely and map to one fixed
                    // restoration key with an empty design mode label.
                    case EInterfaceRestorationType.BarAbutment:
                        designModeResult = string.Empty;
                        restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_BarAbutment");
                        break;
                    case EInterfaceRestorationType.GenericAbutment:

                        // This type's restoration key comes from the eIRT key group rather than
                        // eRTDM.
                        restoration = SiCLanguageManager.TranslateString("IDS_eIRT_Missing");
                        designModeResult = string.Empty;
                        break;
                    // Both model enum values fall through to one branch and share the same label.
                    case EInterfaceRestorationType.Model:
                    case EInterfaceRestorationType.ModelGen:
                        restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_ModelGen");
                        designModeResult = string.Empty;
                        break;
                    case EInterfaceRestorationType.AtlantisAbutment:
                        restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_AtlantisAbutment");
                        designModeResult = string.Empty;
                        break;
                    case EInterfaceRestorationType.AtlantisPost:
                        restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_AtlantisBridgePost");
                        designModeResult = string.Empty;
                        break;
                    case EInterfaceRestorationType.TiBaseAbutment:
                        restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_TiBaseBridge");
                        designModeResult = string.Empty;
                        break;
                    case EInterfaceRestorationType.ImplantBridge:

                        restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_ImplantBridge");
                        designModeResult = string.Empty;
                        break;
                    case EInterfaceRestorationType.GingivaBridge:
                        restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_GingivaBridge");
                        designModeResult = string.Empty;
                        break;

                    case EInterfaceRestorationType.BarGroup:
                        designModeResult = string.Empty;
                        restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_BarGroup");
                        break;
                    case EInterfaceRestorationType.Tooth:
                        designModeResult = string.Empty;
                        // Only the DB design mode switches to the DB variant of the denture tooth
                        // key; any other mode, including Default, uses the plain key. The design
                        // mode itself is not shown separately.
                        restoration = SiCLanguageManager.TranslateString(designMode != EInterfaceRestorationDesignMode.DB ? "IDS_eRTDM_DentureTooth" : "IDS_eRTDM_DentureToothDB");
                        break;
                    case EInterfaceRestorationType.Base:
                        restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_DentureBase");
                        designModeResult = string.Empty;
                        break;
                    case EInterfaceRestorationType.FullDentureLowerJaw:
                    case EInterfaceRestorationType.FullDentureUpperJaw:
                        // The ternary tests for the upper jaw, so only FullDentureUpperJaw gets
                        // the upper jaw key and the lower jaw value gets the lower jaw key. The
                        // design mode slot reuses the denture tooth keys. For example,
                        // FullDentureUpperJaw with DB yields the upper jaw restoration label and
                        // the DentureToothDB design label, while FullDentureLowerJaw with Default
                        // yields the lower jaw label and the plain DentureTooth label.
                        restoration = SiCLanguageManager.TranslateString(type != EInterfaceRestorationType.FullDentureUpperJaw ? "IDS_eRTDM_FullDenture_LowerJaw" : "IDS_eRTDM_FullDenture_UpperJaw");
                        designModeResult = SiCLanguageManager.TranslateString(designMode != EInterfaceRestorationDesignMode.DB ? "IDS_eRTDM_DentureTooth" : "IDS_eRTDM_DentureToothDB");
                        break;
                    case EInterfaceRestorationType.PartialFramework:
                        restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_PartialFramework");
                        designModeResult = string.Empty;
                        break;
                    case EInterfaceRestorationType.MichiganSplint:
                        restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_MichiganSplint");
                        designModeResult = string.Empty;
                        break;
                    case EInterfaceRestorationType.Tray:
                        restoration = SiCLanguageManager.TranslateString("IDS_eRTDM_Tray");
                        designModeResult = string.Empty;
                        break;
                    case EInterfaceRestorationType.DentureTryIn:
                        // DentureTryIn uses an eIRT key, like the generic abutment case, rather
                        // than an eRTDM key.
                        restoration = SiCLanguageManager.TranslateString("IDS_eIRT_DentureTryIn");
                        designModeResult = string.Empty;
                        break;
                    case EInterfaceRestorationType.SurgicalGuide:
                    // Both values share one branch and both labels, and the design mode argument
                    // is not consulted.
                    case EInterfaceRestorationType.ImplantPlanning:
                        restoration = SiCLanguageManager.TranslateString("IDS_eIRT_ImplantPlanning");
                        designModeResult = SiCLanguageManager.TranslateString("IDS_eIRDM_ImplantPlanning");
                        break;
                    // Restoration types not listed above get two empty strings under the matching
                    // product, the same as the non-matching product branch.
                    default:
                        restoration = string.Empty;
                        designModeResult = string.Empty;
                        break;
                }
            }
            else
            {
                // Any product other than the one tested above skips translation entirely, so no
                // language lookup happens on this path.
                restoration = string.Empty;
                designModeResult = string.Empty;
            }
            // A new tuple is built on every call; nothing is cached between calls.
            return new Tuple<string, string>(restoration, designModeResult);
        }
    }
}
