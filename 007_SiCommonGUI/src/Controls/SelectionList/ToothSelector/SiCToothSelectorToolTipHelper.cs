/*
 * Builds the localized rows that a tooth selector tooltip shows, each row a label in FirstColumn
 * and a value in SecondColumn, or, for layers, a set of titled fields. One method works from a
 * single item view model. Another scans the restoration elements held by the restoration selector
 * controller for those on a given tooth number. The third lists virtual seating layers. The first
 * two share GetDesignTextFromRTDM for the design mode text, build the restoration type text the
 * same way, and add a single tooth or jaw row when nothing else was produced, so the tooltip is
 * never empty.
 */
#region Using Directives

using System;
using VelleVan.Consts;
using FenraNo.CustomControls.ToothSelector.ToolTips.Informations;
using FenraNo.Manager;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controller;
using SiCommonGUI.Helpers;
using SiCommonGUI.Model;
using System.Collections.Generic;
using System.Linq;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Model;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using FenraNo.CustomControls.ToothSelector.Comparer;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Comparer;

#endregion

namespace SiCommonGUI.Controls.SelectionList.ToothSelector
{
    /// <summary>
    /// This class is a helper class for creating the tool tips.
    /// </summary>
    public static class SiCToothSelectorToolTipHelper
    {
        #region Members

        /// <summary>
        /// The tooth comparer.
        /// </summary>
        private static SiCToothComparer toothComparer = new SiCToothComparer();

        #endregion

        #region Methods

        #region public

        #region static

        /// <summary>
        /// Gets the tool tip informations for the given item.
        /// </summary>
        /// <param name="item">The item for which the informations should be created.</param>
        /// <returns>The created informations.</returns>
        public static List<SiCToothSelectorToolTipInformationBase> GetToolTipInformations(
            SiCToothSelectorItemInfoViewModel item)
        {
            // Stays empty for the restoration types that add no rows, so the fallback after the
            // switch turns it into the single tooth number row.
            List<SiCToothSelectorToolTipInformationBase> result = new List<SiCToothSelectorToolTipInformationBase>();

            // The restoration type alone decides whether the full block of rows is built.
            EInterfaceRestorationType type = item.RestorationType;

            switch (type)
            {
                // None, abutment and abutment scan items add nothing here; for them the tooltip
                // becomes only the tooth number row added by the fallback below.
                case EInterfaceRestorationType.eRestorationTypeNone:
                case EInterfaceRestorationType.eRestorationTypeAbutment:
                case EInterfaceRestorationType.eRestorationTypeAbutmentScan:
                {
                    break;
                }
                default:
                {
                    // The header row is always the first entry of the block; its value is the
                    // tooth number that GetToothNoForActualOdontogram returns for StartTooth.
                    result.Add(new SiCToothSelectorToolTipHeaderInformation
                    {
                        FirstColumn = SiCLanguageManager.TranslateString(TID.IDS_TooltipRestorationElement),
                        SecondColumn = SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint)item.StartTooth).ToString()
                    });

                    // In the admin product the value is the first part of the tuple from the admin
                    // conversion helper; otherwise it is a translation key built from the enum
                    // member name, so eRestorationTypeAbutmentOutside would look up
                    // "IDS_eRestorationTypeAbutmentOutside".
                    result.Add(new SiCToothSelectorToolTipItemInformation
                    {
                        FirstColumn = SiCLanguageManager.TranslateString(TID.IDS_RestorationType),
                        SecondColumn = SiCApplicationInformationManager.Instance.Product == EProduct.eProductAdmin
                            ? SiCAdminDesignModeAndRestorationTypeHelper
                                .ConvertRestorationTypeAndDesignMode(type, item.DesignMode).Item1
                            : SiCLanguageManager.TranslateString($@"IDS_{type}")
                    });

                    // The design text is computed before the design mode switch, so it is built
                    // even when the switch then discards it.
                    EInterfaceRestorationDesignMode design = item.DesignMode;
                    string designText = GetDesignTextFromRTDM(item.RestorationTypeDesignModeCombination, item.RestorationType, item.DesignMode);

                    // The design mode row is shown only when the mode is a real mode and the
                    // combination resolves to a non-empty text.
                    switch (design)
                    {
                        // None and Unknown never produce a design mode row, whatever the
                        // combination is.
                        case EInterfaceRestorationDesignMode.eDesignNone:
                        case EInterfaceRestorationDesignMode.eDesignUnknown:
                        {
                            break;
                        }
                        default:
                        {
                            // Any design mode other than eDesignInvalid passes; eDesignInvalid
                            // passes only with a combination other than None. For example,
                            // eDesignInvalid with Al_Anatomic still shows the anatomic text, while
                            // eDesignInvalid with None adds no row.
                            if (design != EInterfaceRestorationDesignMode.eDesignInvalid ||
                                item.RestorationTypeDesignModeCombination != SiERestorationTypeDesignModeCombination.None)
                            {
                                // An empty text also drops the row, so nothing is shown with a
                                // blank value.
                                if (!string.IsNullOrEmpty(designText))
                                {
                                    result.Add(new SiCToothSelectorToolTipItemInformation
                                    {
                                        FirstColumn = SiCLanguageManager.TranslateString(TID.IDS_DesignMode),
                                        SecondColumn = designText
                                    });
                                }
                            }

                            break;
                        }
                    }

                    // Manufacturer and material name are shown only as a pair; if either one is
                    // empty, neither row is added.
                    if (!string.IsNullOrEmpty(item.Manufacturer) && !string.IsNullOrEmpty(item.MaterialName))
                    {
                        result.Add(new SiCToothSelectorToolTipItemInformation
                        {
                            FirstColumn = SiCLanguageManager.TranslateString(TID.IDS_TooltipManufacturer),
                            SecondColumn = item.Manufacturer
                        });

                        result.Add(new SiCToothSelectorToolTipItemInformation
                        {
                            FirstColumn = SiCLanguageManager.TranslateString(TID.IDS_TooltipMaterialName),
                            SecondColumn = item.MaterialName
                        });
                    }

                    // Material type is checked on its own and can appear without the manufacturer
                    // and name rows.
                    if (!string.IsNullOrEmpty(item.MaterialType))
                    {
                        result.Add(new SiCToothSelectorToolTipItemInformation
                        {
                            FirstColumn = SiCLanguageManager.TranslateString(TID.IDS_TooltipMaterialType),
                            SecondColumn = item.MaterialType
                        });
                    }

                    break;
                }
            }

            // Reached when the type switch added nothing, which only the three excluded
            // restoration types cause.
            if (result.Count == 0)
            {
                // The fallback row labels StartTooth as a tooth number instead of a restoration
                // element.
                result.Add(new SiCToothSelectorToolTipItemInformation
                {
                    FirstColumn = SiCLanguageManager.TranslateString(TID.IDS_ToothNumber), SecondColumn = SiCOdontogramManager.Instance
                        .GetToothNoForActualOdontogram((uint)item.StartTooth).ToString()
                });
            }

            return result;
        }

        /// <summary>
        /// Gets the tool tip informations for the given tooth number.
        /// </summary>
        /// <param name="toothNumber">The tooth number for which the informations should be created.</param>
        /// <returns>The created informations.</returns>
        public static List<SiCToothSelectorToolTipInformationBase> GetToolTipInformations(int toothNumber)
        {
            // Collects the rows of every matching element in turn, so one tooth with several
            // elements yields several header blocks one after another.
            List<SiCToothSelectorToolTipInformationBase> result = new List<SiCToothSelectorToolTipInformationBase>();

            // Items of other types in this collection are skipped by the pattern match below.
            var items = SiCRestorationSelectorController.Instance.RestorationElementsModel.Items;

            foreach (var item in items)
            {
                if (item is SiCRestorationElementSelectorInfoComparableViewModel viewModel)
                {
                    EInterfaceRestorationType type = viewModel.Type;

                    // Container elements are left out, and only elements whose own tooth number
                    // equals the requested one are used.
                    if (SiCRestorationElementHelper.IsContainerElement(viewModel.ToothNumber, viewModel.Type) == false &&
                        viewModel.ToothNumber == toothNumber)
                    {
                        // Unlike the item overload, abutment outside is also excluded here, while
                        // None is not excluded and gets the full block.
                        switch (type)
                        {
                            case EInterfaceRestorationType.eRestorationTypeAbutment:
                            case EInterfaceRestorationType.eRestorationTypeAbutmentScan:
                            case EInterfaceRestorationType.eRestorationTypeAbutmentOutside:
                            {
                                break;
                            }
                            default:
                            {
                                // A real tooth shows its converted tooth number; any other number
                                // shows a jaw label. Math.Max(0, n) == 0 holds for zero and
                                // negatives, which give the Upper jaw key, while positive numbers
                                // give the Lower jaw key.
                                result.Add(new SiCToothSelectorToolTipHeaderInformation
                                {
                                    FirstColumn = SiCLanguageManager.TranslateString(TID.IDS_TooltipRestorationElement),
                                    SecondColumn = SiCOdontogramManager.IsTooth(viewModel.ToothNumber)
                                        ? SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint)viewModel.ToothNumber).ToString()
                                        : SiCLanguageManager.TranslateString($@"IDS_SidePanel_eSPIT_Display{(Math.Max(0, viewModel.ToothNumber) == 0 ? @"Upper" : @"Lower")}Jaw")
                                });

                                // Built the same way as in the item overload: the first part of
                                // the admin tuple in the admin product, otherwise a translation
                                // key taken from the enum member name.
                                result.Add(new SiCToothSelectorToolTipItemInformation
                                {
                                    FirstColumn = SiCLanguageManager.TranslateString(TID.IDS_RestorationType),
                                    SecondColumn = SiCApplicationInformationManager.Instance.Product == EProduct.eProductAdmin
                                        ? SiCAdminDesignModeAndRestorationTypeHelper
                                            .ConvertRestorationTypeAndDesignMode(viewModel.Type, viewModel.DesignMode).Item1
                                        : SiCLanguageManager.TranslateString($@"IDS_{viewModel.Type}")
                                });

                                EInterfaceRestorationDesignMode design = viewModel.DesignMode;
                                // Uses the element's own combination, type and design mode, so
                                // elements on the same tooth can show different design texts.
                                string designText = GetDesignTextFromRTDM(viewModel.RestorationTypeDesignModeCombination, type, design);

                                // Same rule as the item overload: None and Unknown are hidden, and
                                // eDesignInvalid is shown only with a combination other than None
                                // and a non-empty text.
                                switch (design)
                                {
                                    case EInterfaceRestorationDesignMode.eDesignNone:
                                    case EInterfaceRestorationDesignMode.eDesignUnknown:
                                    {
                                        break;
                                    }
                                    default:
                                    {
                                        if (design != EInterfaceRestorationDesignMode.eDesignInvalid ||
                                            viewModel.RestorationTypeDesignModeCombination != SiERestorationTypeDesignModeCombination.None)
                                        {
                                            if (!string.IsNullOrEmpty(designText))
                                            {
                                                result.Add(new SiCToothSelectorToolTipItemInformation
                                                {
                                                    FirstColumn = SiCLanguageManager.TranslateString(TID.IDS_DesignMode),
                                                    SecondColumn = designText
                                                });
                                            }
                                        }

                                        break;
                                    }
                                }

                                // All three material fields must be non-empty here, so
                                // manufacturer, name and type appear together or not at all, which
                                // is stricter than the item overload.
                                if (string.IsNullOrEmpty(viewModel.MaterialCompany) == false &&
                                    string.IsNullOrEmpty(viewModel.MaterialName) == false &&
                                    string.IsNullOrEmpty(viewModel.MaterialType) == false)
                                {
                                    result.Add(new SiCToothSelectorToolTipItemInformation
                                    {
                                        FirstColumn = SiCLanguageManager.TranslateString(TID.IDS_TooltipManufacturer),
                                        SecondColumn = viewModel.MaterialCompany
                                    });

                                    result.Add(new SiCToothSelectorToolTipItemInformation
                                    {
                                        FirstColumn = SiCLanguageManager.TranslateString(TID.IDS_TooltipMaterialName),
                                        SecondColumn = viewModel.MaterialName
                                    });

                                    result.Add(new SiCToothSelectorToolTipItemInformation
                                    {
                                        FirstColumn = SiCLanguageManager.TranslateString(TID.IDS_TooltipMaterialType),
                                        SecondColumn = viewModel.MaterialType
                                    });
                                }

                                break;
                            }
                        }
                    }
                }
            }

            // Empty when no element matched the tooth number or every matching element was an
            // abutment type.
            if (result.Count == 0)
            {
                // For a number that IsTooth rejects, FirstColumn gets the default null value and
                // only the jaw label fills the row, using the same Upper/Lower rule as the header
                // above.
                result.Add(new SiCToothSelectorToolTipItemInformation
                {
                    FirstColumn = SiCOdontogramManager.IsTooth(toothNumber)
                        ? SiCLanguageManager.TranslateString(TID.IDS_ToothNumber)
                        : default, SecondColumn = SiCOdontogramManager.IsTooth(toothNumber)
                        ? SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint)toothNumber).ToString()
                        : SiCLanguageManager.TranslateString($@"IDS_SidePanel_eSPIT_Display{(Math.Max(0, toothNumber) == 0 ? @"Upper" : @"Lower")}Jaw")
                });
            }

            return result;
        }

        /// <summary>
        /// Get's the tool tip informations for the given restoration layer infos.
        /// </summary>
        /// <param name="layers">The layers for which the informations should be created.</param>
        /// <param name="toothNumber">The tooth number for the restoration element.</param>
        /// <param name="restorationElementId">The id of the restoration element.</param>
        /// <returns>The created informations.</returns>
        public static List<SiCToothSelectorToolTipInformationBase>
            GetToolTipLayerInformations(IEnumerable<SiSLayerInfo> layers, int toothNumber, string restorationElementId)
        {
            // The header is added before the layers are read, so the list holds at least one entry
            // even for an empty layer sequence.
            List<SiCToothSelectorToolTipInformationBase> result = new List<SiCToothSelectorToolTipInformationBase>();

            // The layer header pairs the virtual seating title with the converted tooth number;
            // the element id parameter is not read here.
            result.Add(new SiCToothSelectorToolTipLayerHeaderInformation
            {
                FirstColumn = SiCLanguageManager.TranslateString(TID.IDS_TooltipVirtualSeatingHeader), 
                SecondColumn = SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint)toothNumber)
                    .ToString()
            });

            // One item per layer, in the order the sequence yields them; the sequence is
            // enumerated only once.
            foreach (SiSLayerInfo layer in layers)
            {
                // Design mode and restoration type are looked up through keys built from the enum
                // member names, as in the other overloads, and the current layer number is shown
                // as plain text next to its translated title.
                result.Add(new SiCToothSelectorToolTipLayerItemInformation
                {
                    DesignMode =
                        SiCLanguageManager.TranslateString($@"IDS_{layer.m_eDesignMode}"),
                    DesignModeTitle = SiCLanguageManager.TranslateString(TID.IDS_DesignMode),
                    RestorationType = SiCLanguageManager.TranslateString($@"IDS_{layer.m_eType}"),
                    RestorationTypeTitle = SiCLanguageManager.TranslateString(TID.IDS_RestorationType),
                    CurrentLayer = layer.m_iCurrentLayer.ToString(),
                    CurrentLayerTitle = SiCLanguageManager.TranslateString(TID.IDS_TooltipVirtualSeatingCurrentLayerHeader)
                });
            }

            return result;
        }

        #endregion

        #endregion

        #region private

        #region static

        /// <summary>
        /// Returns the translated design text for the relevant information of the given parameters.
        /// </summary>
        /// <param name="mode">The restoration type design mode combination.</param>
        /// <param name="type">The restoration type.</param>
        /// <param name="design">The design mode.</param>
        /// <returns>The translated string.</returns>
        private static string GetDesignTextFromRTDM(SiERestorationTypeDesignModeCombination mode, EInterfaceRestorationType type, EInterfaceRestorationDesignMode design)
        {
            // Every path of the switch assigns this, because the default group takes all
            // combinations not named elsewhere.
            string designText;

            // The combination decides where the text comes from. The anatomic, copy, mirrored copy
            // and one-to-one groups use one fixed translated label each, ignoring type and design.
            // None and the Turbotrim modes ask the side panel adapter. Everything else uses the
            // admin conversion helper.
            switch (mode)
            {
                // Each of these five anatomic combinations gives the same anatomic label.
                case SiERestorationTypeDesignModeCombination.Al_Anatomic:
                case SiERestorationTypeDesignModeCombination.Co_Anatomic:
                case SiERestorationTypeDesignModeCombination.Cu_Anatomic:
                case SiERestorationTypeDesignModeCombination.Si_Anatomic:
                case SiERestorationTypeDesignModeCombination.Im_Anatomic:

                {
                    designText = SiCLanguageManager.TranslateString(TID.IDS_CD_Anatomic);
                    break;
                }
                // The plain copy combinations share the copy label; the mirrored variants are
                // handled in the next group.
                case SiERestorationTypeDesignModeCombination.Bg_Copy:
                case SiERestorationTypeDesignModeCombination.Co_Copy:
                case SiERestorationTypeDesignModeCombination.Cu_Copy:
                case SiERestorationTypeDesignModeCombination.Si_Copy:
                case SiERestorationTypeDesignModeCombination.Im_Copy:
                {
                    designText = SiCLanguageManager.TranslateString(TID.IDS_CD_Copy);
                    break;
                }
                // Mirrored copies get their own copy-and-mirror label, not the plain copy label.
                case SiERestorationTypeDesignModeCombination.Bg_Copy_Mirrored:
                case SiERestorationTypeDesignModeCombination.Co_Copy_Mirrored:
                case SiERestorationTypeDesignModeCombination.Cu_Copy_Mirrored:
                case SiERestorationTypeDesignModeCombination.Si_Copy_Mirrored:
                case SiERestorationTypeDesignModeCombination.Im_Copy_Mirrored:
                {
                    designText = SiCLanguageManager.TranslateString(TID.IDS_CD_Copy_and_Mirror);   
                    break;
                }
                // Only these five one-to-one combinations get the fixed label; the unspecific
                // one-to-one variants fall into the default group below.
                case SiERestorationTypeDesignModeCombination.Bg_OneToOne:
                case SiERestorationTypeDesignModeCombination.Co_OneToOne:
                case SiERestorationTypeDesignModeCombination.Cu_OneToOne:
                case SiERestorationTypeDesignModeCombination.Im_OneToOne:
                case SiERestorationTypeDesignModeCombination.Si_OneToOne:
                {
                    designText = SiCLanguageManager.TranslateString(TID.IDS_CD_OneToOneCopy);
                    break;
                }
                // The named cases here behave exactly like default: the text is the second part of
                // the tuple the admin helper returns for the restoration type and design mode, not
                // a label chosen from the combination.
                case SiERestorationTypeDesignModeCombination.Bg_OneToOne_Unspecific:
                case SiERestorationTypeDesignModeCombination.Co_OneToOne_Unspecific:
                case SiERestorationTypeDesignModeCombination.Cu_OneToOne_Unspecific:
                case SiERestorationTypeDesignModeCombination.Fpf_Anatomic:
                case SiERestorationTypeDesignModeCombination.Fpf_Copy:
                case SiERestorationTypeDesignModeCombination.Fpf_Copy_Mirrored:
                case SiERestorationTypeDesignModeCombination.Fpf_OneToOne:
                case SiERestorationTypeDesignModeCombination.Fpf_OneToOne_Unspecific:
                case SiERestorationTypeDesignModeCombination.Inlay_OneToOne_Unspecific:
                case SiERestorationTypeDesignModeCombination.MCDII_Copy:
                case SiERestorationTypeDesignModeCombination.MCDII_Copy_Mirrored:
                case SiERestorationTypeDesignModeCombination.MCDII_OneToOne:
                case SiERestorationTypeDesignModeCombination.Onlay_OneToOne_Unspecific:
                case SiERestorationTypeDesignModeCombination.Su_OneToOne_Unspecific:
                case SiERestorationTypeDesignModeCombination.T_Anatomic:
                case SiERestorationTypeDesignModeCombination.T_Copy:
                case SiERestorationTypeDesignModeCombination.T_Copy_Mirrored:
                case SiERestorationTypeDesignModeCombination.T_OneToOne:
                case SiERestorationTypeDesignModeCombination.T_OneToOne_Unspecific:
                case SiERestorationTypeDesignModeCombination.VC_Copy:
                case SiERestorationTypeDesignModeCombination.VC_Copy_Mirrored:
                case SiERestorationTypeDesignModeCombination.VC_OneToOne:
                case SiERestorationTypeDesignModeCombination.VC_OneToOne_Unspecific:
                default:
                {
                    designText = SiCAdminDesignModeAndRestorationTypeHelper.ConvertRestorationTypeAndDesignMode(type, design).Item2;
                    break;
                }
                // For None the text depends only on design mode and type. Callers still drop the
                // row for eDesignInvalid, and for None and Unknown design modes, even though the
                // text is computed.
                case SiERestorationTypeDesignModeCombination.None:
                case SiERestorationTypeDesignModeCombination.Turbotrim:
                case SiERestorationTypeDesignModeCombination.Turbotrim_Autobase:
                {
                    designText = SiCToolAidAdminItemInfoAdapterViewModel.GetDesignModeDescription(design, type);
                    break;
                }
            }

            // Callers test this with IsNullOrEmpty and add no design mode row when it is empty.
            return designText;
        }

        #endregion

        #endregion

        #endregion
    }
}
