/*
 * Builds tooth selector tooltip rows as header and item entries, each with a translated label in
 * the first column and a value in the second. One overload reads a single selector item view
 * model. A second searches the restoration selector controller's elements for a tooth number. A
 * third builds a virtual seating header plus one row per layer. Both tooth overloads use
 * GetDesignTextFromRTDM for design text, and both fall back to a single tooth number row. Every
 * tooth number shown is converted through the odontogram manager for the current odontogram.
 */
using System;
using System.Collections.Generic;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using FenraNo.CustomControls.ToothSelector.ToolTips.Informations;
using FenraNo.Manager;
using FenraNo.CustomControls.ToothSelector.Comparer;
using FenraNo.SelectionList;
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.Managers;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controller;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Model;
using SiCommonGUI.Helpers;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Comparer;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector
{
    public static class SiCToothSelectorToolTipHelper
    {
        /// <summary>
        /// Returns rows for one selector item. These are a header with the tooth, the restoration
        /// type, an optional design mode and optional material rows. An item that carries no
        /// restoration gets only a tooth number row.
        /// </summary>
        public static List<SiCToothSelectorToolTipInformationBase> GetToolTipInformations(SiCToothSelectorItemInfoViewModel item)
        {
            /* Information example for restoration element
             * "Restoration element"     13
             *  "Restoration type:"       CROWN
             *  "Design mode:"        Copy and mirror
             *  "Manufacturer:"
             *  "Material name:"          InVent Diamond
             *  "Material type:          Lithium DISILICATE"
            * 
            * */

            // information example for empty tooth
            /*  "Tooth number:"           13 */

            List<SiCToothSelectorToolTipInformationBase> informations = new List<SiCToothSelectorToolTipInformationBase>();

            // NONE, NRST_NL and NRST_EB get no restoration rows. Every other type adds at least
            // the header, so the list is empty afterwards only for these three, and that empty
            // list triggers the tooth number fallback.
            if ((item.RestorationType != EInterfaceRestorationType.NONE) &&
                (item.RestorationType != EInterfaceRestorationType.NRST_NL) &&
                (item.RestorationType != EInterfaceRestorationType.NRST_EB))
            {
                // StartTooth is cast to uint and mapped through the odontogram manager, so the
                // number shown follows the current odontogram rather than the raw value.
                informations.Add(new SiCToothSelectorToolTipHeaderInformation()
                    {
                        FirstColumn = SiCLanguageManager.TranslateString("IDS_TooltipRestorationElement"),
                        SecondColumn = SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint)item.StartTooth).ToString()
                    });

                // On the CERECAMS product the text is the first item of the helper's converted
                // pair. Other products build a key from the enum name, so a type named CROWN looks
                // up IDS_CROWN.
                informations.Add(new SiCToothSelectorToolTipItemInformation()
                    {
                        FirstColumn = SiCLanguageManager.TranslateString("IDS_RestorationType"),
                        SecondColumn = (SiCApplicationInformationManager.Instance.Product == EProduct.CERECAMS) ? SiCAdminDesignModeAndRestorationTypeHelper.ConvertRestorationTypeAndDesignMode(item.RestorationType, item.DesignMode).Item1 : SiCLanguageManager.TranslateString(string.Format ("IDS_{0}", item.RestorationType))
                    });

                var design = item.DesignMode;
                // The design text is computed before the checks below and used only when they
                // pass.
                var sDesign = GetDesignTextFromRTDM(item.RestorationTypeDesignModeCombination, item.RestorationType, item.DesignMode);
                // The design row is skipped for NDM and NDM_NATURAL, for ISD_ANA when the
                // combination is NONE, and whenever the text is null or empty.
                if (design != EInterfaceRestorationDesignMode.NDM &&
                    design != EInterfaceRestorationDesignMode.NDM_NATURAL)
                {
                    if (design != EInterfaceRestorationDesignMode.ISD_ANA ||
                        item.RestorationTypeDesignModeCombination != SiERestorationTypeDesignModeCombination.NONE)
                    {
                        if (!string.IsNullOrEmpty(sDesign))
                        {
                            informations.Add(new SiCToothSelectorToolTipItemInformation()
                            {
                                FirstColumn = SiCLanguageManager.TranslateString("IDS_DesignMode"),
                                SecondColumn = sDesign
                            });
                        }
                    }
                }

                // Manufacturer and material name appear only together, when both are non-empty.
                // Material type below is checked on its own, so it can appear without them.
                if (!string.IsNullOrEmpty(item.Manufacturer) && !string.IsNullOrEmpty(item.MaterialName))
                {
                    informations.Add(new SiCToothSelectorToolTipItemInformation()
                    {
                        FirstColumn = SiCLanguageManager.TranslateString("IDS_TooltipManufacturer"),
                        SecondColumn = item.Manufacturer
                    });

                    informations.Add(new SiCToothSelectorToolTipItemInformation()
                    {
                        FirstColumn = SiCLanguageManager.TranslateString("IDS_TooltipMaterialName"),
                        SecondColumn = item.MaterialName
                    });
                }

                if (!string.IsNullOrEmpty(item.MaterialType))
                    informations.Add(new SiCToothSelectorToolTipItemInformation()
                    {
                        FirstColumn = SiCLanguageManager.TranslateString("IDS_TooltipMaterialType"),
                        SecondColumn = item.MaterialType
                    });
            }

            // Reached with an empty list only for the three excluded types above. The tooth number
            // row uses the same odontogram conversion as the header.
            if (informations.Count == 0)
            {
                informations.Add(new SiCToothSelectorToolTipItemInformation()
                {
                    FirstColumn = SiCLanguageManager.TranslateString("IDS_ToothNumber"),
                    SecondColumn = SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint)item.StartTooth).ToString()
                });
            }

            return informations;
        }

        /// <summary>
        /// Returns rows for every restoration element on the given tooth in the restoration
        /// selector controller's model. A tooth with two matching elements gets two header blocks,
        /// in the model's order.
        /// </summary>
        public static List<SiCToothSelectorToolTipInformationBase> GetToolTipInformations(int toothNumber)
        {
            List<SiCToothSelectorToolTipInformationBase> informations = new List<SiCToothSelectorToolTipInformationBase>();
            var restorationElements = SiCRestorationSelectorController.Instance.RestorationElementsModel.Items;
            foreach (SiISelectionListItem restorationElementSelectItem in restorationElements)
            {
                // Items of another type fail the null check and are skipped. Container elements,
                // as judged by SiCRestorationElementHelper, never produce rows either.
                SiCRestorationElementSelectorInfoComparableViewModel restorationElement = restorationElementSelectItem as SiCRestorationElementSelectorInfoComparableViewModel;
                if (restorationElement != null && !SiCRestorationElementHelper.IsContainerElement(restorationElement.ToothNumber, restorationElement.Type))
                {
                    if (restorationElement.ToothNumber == toothNumber)
                    {
                        EInterfaceRestorationType restorationType = restorationElement.Type;
                        // NRST_NL, NRST_EB and NRST_CL add nothing. The continue inside this
                        // switch moves straight to the next element of the foreach loop.
                        switch (restorationType)
                        {
                            case EInterfaceRestorationType.NRST_NL:
                            case EInterfaceRestorationType.NRST_EB:
                            case EInterfaceRestorationType.NRST_CL:
                                continue;
                            default:
                                // information example for restoration element
                                /* Information example for restoration element
                                 * "Restoration element"     13
                                 *  "Restoration type:"       CROWN
                                 *  "Design mode:"        Copy and mirror
                                 *  "Manufacturer:"
                                 *  "Material name:"          InVent Diamond
                                 *  "Material type:          Lithium DISILICATE"
                                 * */
                                informations.Add(new SiCToothSelectorToolTipHeaderInformation()
                                {
                                    FirstColumn = SiCLanguageManager.TranslateString("IDS_TooltipRestorationElement"),
                                    SecondColumn = SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint)restorationElement.ToothNumber).ToString()
                                });
                                // Same rule as the item overload: CERECAMS uses the helper's first
                                // item, and other products translate IDS_ followed by the enum
                                // name.
                                informations.Add(new SiCToothSelectorToolTipItemInformation()
                                {
                                    FirstColumn = SiCLanguageManager.TranslateString("IDS_RestorationType"),
                                    SecondColumn = (SiCApplicationInformationManager.Instance.Product == EProduct.CERECAMS) ? SiCAdminDesignModeAndRestorationTypeHelper.ConvertRestorationTypeAndDesignMode(restorationElement.Type, restorationElement.DesignMode).Item1 : SiCLanguageManager.TranslateString(string.Format("IDS_{0}", restorationElement.Type))
                                });

                                var design = restorationElement.DesignMode;
                                // The design text and its display conditions match the item
                                // overload, using this element's combination, type and design
                                // mode.
                                var sDesign = GetDesignTextFromRTDM(restorationElement.RestorationTypeDesignModeCombination, restorationType, design);
                                if (design != EInterfaceRestorationDesignMode.NDM &&
                                    design != EInterfaceRestorationDesignMode.NDM_NATURAL)
                                {
                                    if (design != EInterfaceRestorationDesignMode.ISD_ANA ||
                                        restorationElement.RestorationTypeDesignModeCombination != SiERestorationTypeDesignModeCombination.NONE)
                                    {
                                        if (!string.IsNullOrEmpty(sDesign))
                                        {
                                            informations.Add(new SiCToothSelectorToolTipItemInformation()
                                            {
                                                FirstColumn = SiCLanguageManager.TranslateString("IDS_DesignMode"),
                                                SecondColumn = sDesign
                                            });
                                        }
                                    }
                                }
                                
                                // Unlike the item overload, all three material values must be
                                // non-empty here. When they are, all three rows are added
                                // together, and otherwise none of them is.
                                if (!string.IsNullOrEmpty(restorationElement.MaterialCompany) && !string.IsNullOrEmpty(restorationElement.MaterialName) && !string.IsNullOrEmpty(restorationElement.MaterialType))
                                {
                                    informations.Add(new SiCToothSelectorToolTipItemInformation()
                                    {
                                        FirstColumn = SiCLanguageManager.TranslateString("IDS_TooltipManufacturer"),
                                        SecondColumn = restorationElement.MaterialCompany
                                    });
                                    informations.Add(new SiCToothSelectorToolTipItemInformation()
                                    {
                                        FirstColumn = SiCLanguageManager.TranslateString("IDS_TooltipMaterialName"),
                                        SecondColumn = restorationElement.MaterialName
                                    });
                                    informations.Add(new SiCToothSelectorToolTipItemInformation()
                                    {
                                        FirstColumn = SiCLanguageManager.TranslateString("IDS_TooltipMaterialType"),
                                        SecondColumn = restorationElement.MaterialType
                                    });
                                }    
                                break;
                        }
                    }
                }
            }

            // The list is empty when no element matched the tooth or every match was skipped. In
            // that case only the tooth number row is returned.
            if (informations.Count == 0)
            {
                // information example for empty tooth
                /*  "Tooth number:"           13 */

                informations.Add(new SiCToothSelectorToolTipItemInformation()
                {
                    FirstColumn = SiCLanguageManager.TranslateString("IDS_ToothNumber"),
                    SecondColumn = SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint)toothNumber).ToString()
                });
            }

            return informations;
        }

        /// <summary>
        /// Always starts with one layer header row for the tooth, followed by one row per layer in
        /// enumeration order. An empty sequence leaves only the header.
        /// </summary>
        public static List<SiCToothSelectorToolTipInformationBase> GetToolTipLayerInformations(IEnumerable<SiSLayerInfo> layers, int toothNumber, string restorationElementId)
        {
            /* Information example for layers
             * "Virtual seating - Tooth number 13"
             * "Current layer:"       8
             * "Restoration type:"     CROWN
             * "Design mode:"          Custom white */
            var informations = new List<SiCToothSelectorToolTipInformationBase>
            {
                new SiCToothSelectorToolTipLayerHeaderInformation()
                {
                    FirstColumn = SiCLanguageManager.TranslateString("IDS_TooltipVirtualSeatingHeader"),                    
                    SecondColumn = SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint)toothNumber).ToString()
                }
            };

            foreach (SiSLayerInfo layer in layers)
            {
                // Each layer row carries its own titles and values. The current layer number is
                // printed as it is. Type and design mode are translated from IDS_ plus their
                // string form, so a value whose name is X looks up IDS_X.
                informations.Add(new SiCToothSelectorToolTipLayerItemInformation()
                {
                    CurrentLayerTitle = SiCLanguageManager.TranslateString("IDS_TooltipVirtualSeatingCurrentLayerHeader"),
                    CurrentLayer = layer.m_iCurrentLayer.ToString(),
                    RestorationTypeTitle = SiCLanguageManager.TranslateString("IDS_RestorationType"),
                    RestorationType = SiCLanguageManager.TranslateString(string.Format("IDS_{0}", layer.m_eType)),
                    DesignModeTitle = SiCLanguageManager.TranslateString("IDS_DesignMode"),
                    DesignMode = SiCLanguageManager.TranslateString(string.Format("IDS_{0}", layer.m_eDesignMode))                    
                });
            }

            return informations;
        }

        /// <summary>
        /// Maps a type and design mode combination to design text. Four families of combinations
        /// get a fixed translated label, a long list defers to the admin helper, and everything
        /// else falls back to the adapter's description of the design mode.
        /// </summary>
        private static string GetDesignTextFromRTDM(SiERestorationTypeDesignModeCombination mode, EInterfaceRestorationType type, EInterfaceRestorationDesignMode design)
        {
            string designText = string.Empty;
            switch (mode)
            {
                // The inlay, onlay, overlay, ISD and 2962 onlay variants of each family share one
                // label. For example, ONLAY_COPY_2962 and ISD_CP both yield the translation of
                // IDS_CD_Copy.
                case SiERestorationTypeDesignModeCombination.INLAY_ANA:
                case SiERestorationTypeDesignModeCombination.ONLAY_ANA:
                case SiERestorationTypeDesignModeCombination.OVERLAY_ANA:
                case SiERestorationTypeDesignModeCombination.ISD_SI_ANA:
                case SiERestorationTypeDesignModeCombination.ONLAY_ANA_2962:
                    designText = SiCLanguageManager.TranslateString("IDS_CD_Anatomic");
                    break;
                case SiERestorationTypeDesignModeCombination.INLAY_COPY:
                case SiERestorationTypeDesignModeCombination.ONLAY_COPY:
                case SiERestorationTypeDesignModeCombination.OVERLAY_COPY:
                case SiERestorationTypeDesignModeCombination.ISD_CP:
                case SiERestorationTypeDesignModeCombination.ONLAY_COPY_2962:
                    designText = SiCLanguageManager.TranslateString("IDS_CD_Copy");
                    break;
                case SiERestorationTypeDesignModeCombination.INLAY_CP_MIRROR:
                case SiERestorationTypeDesignModeCombination.ONLAY_CP_MIRROR:
                case SiERestorationTypeDesignModeCombination.OVERLAY_CP_MIRROR:
                case SiERestorationTypeDesignModeCombination.ISD_CP_M:
                case SiERestorationTypeDesignModeCombination.ONLAY_CP_MIRROR_2962:
                    designText = SiCLanguageManager.TranslateString("IDS_CD_Copy_and_Mirror");
                    break;
                case SiERestorationTypeDesignModeCombination.INLAY_OTOC:
                case SiERestorationTypeDesignModeCombination.ONLAY_OTOC:
                case SiERestorationTypeDesignModeCombination.OVERLAY_OTOC:
                case SiERestorationTypeDesignModeCombination.ISD_OTOC:
                case SiERestorationTypeDesignModeCombination.ONLAY_OTOC_2962:
                    designText = SiCLanguageManager.TranslateString("IDS_CD_OneToOneCopy");
                    break;
                // For these combinations the text is the second item of the helper's converted
                // pair. It is computed from the type and design parameters, not from the
                // combination value itself.
                case SiERestorationTypeDesignModeCombination.ISD_NDM:
                case SiERestorationTypeDesignModeCombination.IN_NDM:
                case SiERestorationTypeDesignModeCombination.CR_ANA:
                case SiERestorationTypeDesignModeCombination.CR_COPY:
                case SiERestorationTypeDesignModeCombination.CR_COPY_CUSTOM:
                case SiERestorationTypeDesignModeCombination.CR_CP_MIRROR:
                case SiERestorationTypeDesignModeCombination.CR_CP_GLASSCERAMIC:
                case SiERestorationTypeDesignModeCombination.CR_CP_ZIRCONIA:
                case SiERestorationTypeDesignModeCombination.CR_CP_METALCERAMIC:
                case SiERestorationTypeDesignModeCombination.CR_CP_METAL:
                case SiERestorationTypeDesignModeCombination.CR_CP_ZIRCONIUM_DIOXIDE:
                case SiERestorationTypeDesignModeCombination.CR_CP_RESIN:
                case SiERestorationTypeDesignModeCombination.CR_CP_PORCELAINFUSEDTOZIrCONIA:
                case SiERestorationTypeDesignModeCombination.CR_CP_NATURAL:
                case SiERestorationTypeDesignModeCombination.CR_CP_CUSTOM_WHITE:
                case SiERestorationTypeDesignModeCombination.LAY_SPC_ANA:
                case SiERestorationTypeDesignModeCombination.LAY_SPC_COPY:
                case SiERestorationTypeDesignModeCombination.LAY_SPC_CP_MIRROR:
                case SiERestorationTypeDesignModeCombination.LAY_SPC_OTOC:
                case SiERestorationTypeDesignModeCombination.LAY_SPC_CUSTOM_WHITE:
                case SiERestorationTypeDesignModeCombination.TEMPCR_ANA:
                case SiERestorationTypeDesignModeCombination.TEMPCR_BDCM:
                case SiERestorationTypeDesignModeCombination.TEMPCR_NB:
                case SiERestorationTypeDesignModeCombination.TEMPCR_NB_WND:
                case SiERestorationTypeDesignModeCombination.ONLAY_CM:
                case SiERestorationTypeDesignModeCombination.PT_ANA:
                case SiERestorationTypeDesignModeCombination.PT_COPY:
                case SiERestorationTypeDesignModeCombination.PT_CP_MIRROR:
                case SiERestorationTypeDesignModeCombination.PT_OTOC:
                case SiERestorationTypeDesignModeCombination.PT_CUSTOM_WHITE:
                case SiERestorationTypeDesignModeCombination.PT_NATURAL:
                case SiERestorationTypeDesignModeCombination.PT_COPY_CUSTOM:
                    designText = SiCAdminDesignModeAndRestorationTypeHelper.ConvertRestorationTypeAndDesignMode(type, design).Item2;
                    break;
                // NONE, the two listed combinations and any unlisted value go to the adapter's
                // description. That call takes design first and type second, the reverse of this
                // method's own parameter order.
                case SiERestorationTypeDesignModeCombination.NONE:
                case SiERestorationTypeDesignModeCombination.CR_CP_CUSTOM_WHITE_DISABLED:
                case SiERestorationTypeDesignModeCombination.PT_BL_CUSTOM_WHITE:
                default:
                    designText = SiCToolAidAdminItemInfoAdapterViewModel.GetDesignModeDescription(design, type);
                    break;
            }

            return designText;
        }

        private static SiCToothComparer toothComparer = new SiCToothComparer();
    }
}
