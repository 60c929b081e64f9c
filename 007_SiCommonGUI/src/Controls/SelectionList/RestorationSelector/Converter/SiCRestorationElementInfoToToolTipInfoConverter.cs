/*
 * Builds the list of tooltip information rows for one restoration element. Convert first filters
 * out container and separator elements. It then appends rows in a fixed order: layer rows from
 * GetLayerRestorationInformation, then either a blank row or type-specific rows plus an optional
 * design mode row, and finally material and denture teeth rows when their fields are filled. A
 * static tooth comparer, chosen from a display mode read once at type load, decides which end of a
 * connector, attachment or bar is the start tooth.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Model;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonGUI.Controls.SelectionList.ToothSelector;
using FenraNo.CustomControls.ToothSelector;
using FenraNo.CustomControls.ToothSelector.Comparer;
using FenraNo.CustomControls.ToothSelector.Model;
using FenraNo.Manager;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Comparer;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    public class SiCRestorationElementInfoToToolTipInfoConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// All instances share this comparer, and every Convert call replaces it before the switch
        /// reads it; only the CadBar, CadEclipse and CadMx cases use it.
        /// </summary>
        private static IComparer<int> _toothComparer;

        /// <summary>
        /// Evaluated once when the type is initialised, so later changes to the tooth selector
        /// display mode do not switch comparers.
        /// </summary>
        private static bool IsCerecMode = SiCToothSelectorController.ToothSelectorDisplayMode == SiEToothSelectorDisplayMode.Cerec;

        /// <summary>
        /// Returns a header row followed by one row per layer, all tagged with the same element id
        /// and tooth number; for example, two layers give three rows. Null or empty layers give an
        /// empty list, never null.
        /// </summary>
        public static List<SiCRestorationInformationBase> GetLayerRestorationInformation(IEnumerable<SiSLayerInfo> layers, int toothNumber, string restorationElementId = "")
        {
            var allInformation = new List<SiCRestorationInformationBase>();
            if (layers != null && layers.Count() > 0)
            {
                // The header row is added only when at least one layer exists, so an element
                // without layers gets no header.
                var layerHeader = new SiCLayerHeaderRestorationInformation { RestorationElementId = restorationElementId, ToothNumber = toothNumber };
                allInformation.Add(layerHeader);
                foreach (var layer in layers)
                {
                    var information = new SiCLayerRestorationInformation
                    {
                        CurrentLayer = layer.m_iCurrentLayer,
                        MaterialCompany = layer.m_sMaterialCompany,
                        MaterialName = layer.m_sMaterialName,
                        MaterialType = layer.m_sMaterialType,
                        RestorationElementId = restorationElementId,
                        RestorationType = layer.m_eType,
                        DesignMode = layer.m_eDesignMode,
                        ToothNumber = toothNumber
                    };
                    allInformation.Add(information);
                }
            }
            return allInformation;
        }

        /// <summary>
        /// Each call builds a new list, so rows from one element never end up in another element's
        /// tooltip.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var returnValue = new List<SiCRestorationInformationBase>();
            // Any other value, including null, returns an empty list rather than UnsetValue, so
            // the tooltip gets no rows.
            if (value is SiCRestorationElementSelectorInfoComparableViewModel)
            {
                var item = (value as SiCRestorationElementSelectorInfoComparableViewModel);
                if (item == null)
                {
                    return DependencyProperty.UnsetValue;
                }
                // Container and separator elements get no tooltip at all: the result is
                // UnsetValue, not an empty list.
                if (SiCRestorationElementHelper.IsContainerElement(item.ToothNumber, item.Type))
                {
                    return DependencyProperty.UnsetValue;
                }
                else if (SiCRestorationElementHelper.IsSeparatorElement(item.RestorationElementID))
                {
                    return DependencyProperty.UnsetValue;
                }
                // Layer rows come first in the list, ahead of every other row.
                if (item.Layers != null && item.Layers.Count > 0)
                {
                    returnValue.AddRange(GetLayerRestorationInformation(item.Layers, item.ToothNumber, item.RestorationElementID));
                }
                if (IsCerecMode)
                {
                    // IsMultiQuadrant is true when the bridge id contains a two-digit run starting
                    // with 1 and another starting with 2, each with a second digit from 1 to 8, or
                    // likewise runs starting with 3 and 4. For example, "14-15-21" matches "14"
                    // and "21" and gives true, while "35-36" or a null id gives false.
                    _toothComparer = new SiCToothSorter { IsMultiQuadrant = item.BridgeID != null ? ((Regex.IsMatch(item.BridgeID, @"[1][1-8]") && Regex.IsMatch(item.BridgeID, @"[2][1-8]")) || (Regex.IsMatch(item.BridgeID, @"[3][1-8]") && Regex.IsMatch(item.BridgeID, @"[4][1-8]"))) : false };
                }
                else
                {
                    // Outside Cerec mode the plain tooth comparer is used, with no setting that
                    // depends on the bridge.
                    _toothComparer = new SiCToothComparer();
                }
                EInterfaceRestorationType interfaceRestarationType = item.Type;
                // A real blank gets only a blank row with milling details, and no type or design
                // mode rows; a mock blank goes through the switch and lands in the default case.
                if (interfaceRestarationType == EInterfaceRestorationType.eIRT_Blank && item.BlankType != EBlankType.eIBT_Mock)
                {
                    returnValue.Add(new SiCBlankInformation { RestorationElementId = item.RestorationElementID, BlankID = item.BlankID, ItemPos = item.ItemPos, MillingDeviceSerialNumber = item.MillingDeviceSerialNumber, MillingDeviceName = item.MillingDeviceName, TooltipDetails = item.TooltipDetails });
                }
                else
                {
                    // The design mode is read before the switch and checked after it, so the
                    // design mode row always follows the type-specific rows.
                    EInterfaceRestorationDesignMode restorationDesignMode = item.DesignMode;
                    switch (interfaceRestarationType)
                    {
                        case EInterfaceRestorationType.eIRT_CadBar:
                            {
                                // The comparer orders the two bridge ends so that StartTooth is
                                // the one it sorts first. For example, with tooth 24 and last
                                // bridge tooth 22, if 24 compares after 22, the start is 22 and
                                // the stop is 24.
                                if (_toothComparer.Compare(item.ToothNumber, item.LastBridgeToothNumber) > 0)
                                {
                                    returnValue.Add(new SiCConnectorRestorationInformation { RestorationTypeDesignModeCombination = item.RestorationTypeDesignModeCombination, RestorationElementId = item.RestorationElementID, StopTooth = item.ToothNumber, StartTooth = item.LastBridgeToothNumber });
                                }
                                else
                                {
                                    returnValue.Add(new SiCConnectorRestorationInformation { RestorationTypeDesignModeCombination = item.RestorationTypeDesignModeCombination, RestorationElementId = item.RestorationElementID, StartTooth = item.ToothNumber, StopTooth = item.LastBridgeToothNumber });
                                }

                                break;
                            }
                        case EInterfaceRestorationType.eIRT_CadEclipse:
                            {
                                if (_toothComparer.Compare(item.ToothNumber, item.LastBridgeToothNumber) > 0)
                                {
                                    returnValue.Add(new SiCAttachmentRestorationInformation { RestorationTypeDesignModeCombination = item.RestorationTypeDesignModeCombination, RestorationElementId = item.RestorationElementID, StopTooth = item.ToothNumber, StartTooth = item.LastBridgeToothNumber });
                                }
                                else
                                {
                                    returnValue.Add(new SiCAttachmentRestorationInformation { RestorationTypeDesignModeCombination = item.RestorationTypeDesignModeCombination, RestorationElementId = item.RestorationElementID, StartTooth = item.ToothNumber, StopTooth = item.LastBridgeToothNumber });
                                }

                                break;
                            }
                        // Bars follow the same start and stop ordering as connectors and
                        // attachments; the three cases differ only in the row type they add.
                        case EInterfaceRestorationType.eIRT_CadMx:
                            {
                                if (_toothComparer.Compare(item.ToothNumber, item.LastBridgeToothNumber) > 0)
                                {
                                    returnValue.Add(new SiCBarRestorationInformation { RestorationTypeDesignModeCombination = item.RestorationTypeDesignModeCombination, RestorationElementId = item.RestorationElementID, StopTooth = item.ToothNumber, StartTooth = item.LastBridgeToothNumber });
                                }
                                else
                                {
                                    returnValue.Add(new SiCBarRestorationInformation { RestorationTypeDesignModeCombination = item.RestorationTypeDesignModeCombination, RestorationElementId = item.RestorationElementID, StartTooth = item.ToothNumber, StopTooth = item.LastBridgeToothNumber });
                                }

                                break;
                            }
                        case EInterfaceRestorationType.eIRT_CadDrill:
                            {
                                // The drill parameter row is left out when the name is empty or
                                // flagged by SiSStringTemplates.IsIgnore, and null bushing values
                                // become empty strings. The element and type rows are added either
                                // way.
                                if (!string.IsNullOrEmpty(item.DrillParameterName) && !SiSStringTemplates.IsIgnore(item.DrillParameterName))
                                {
                                    returnValue.Add(new SiCDrillParameterRestorationInformation { RestorationElementId = item.RestorationElementID, DrillParameterName = item.DrillParameterName, DrillParameterBushingDiameter = item.DrillParameterBushingDiameter ?? String.Empty, DrillParameterBushingHeight = item.DrillParameterBushingHeight ?? String.Empty, DrillParameterBushingHoleThickness = item.DrillParameterBushingHoleThickness ?? String.Empty });
                                }
                                returnValue.Add(new SiCElementRestorationInformation { RestorationElementId = item.RestorationElementID, ToothNumber = item.ToothNumber });
                                returnValue.Add(new SiCRestorationTypeRestorationInformation { RestorationElementId = item.RestorationElementID, RestorationType = item.Type });

                                break;
                            }
                        // Full denture and denture model types add a single combined row that
                        // holds both tooth number and type, with no separate element row.
                        case EInterfaceRestorationType.eIRT_DentureTooth:
                        case EInterfaceRestorationType.eIRT_DentureTryIn:
                        case EInterfaceRestorationType.eIRT_DentureModelWax:
                        case EInterfaceRestorationType.eIRT_DentureModelSilicone:
                        case EInterfaceRestorationType.eIRT_DentureModelGyn:
                        case EInterfaceRestorationType.eIRT_DentureModelMetal:
                        case EInterfaceRestorationType.eIRT_DentureModelWaxMetallic:
                        case EInterfaceRestorationType.eIRT_FullDentureModelBlank:
                        case EInterfaceRestorationType.eIRT_PartialDenturModelBlank:
                            returnValue.Add(new SiCFullDentureRestorationInformation { RestorationElementId = item.RestorationElementID, ToothNumber = item.ToothNumber, RestorationType = item.Type });
                            break;

                        // These types add the element row and a separate type row that carries
                        // the type.
                        case EInterfaceRestorationType.eIRT_DentureShade:
                        case EInterfaceRestorationType.eIRT_DentureTeethLine:
                        case EInterfaceRestorationType.eIRT_PartialDenture:
                        case EInterfaceRestorationType.eIRT_PartialFrame:
                            returnValue.Add(new SiCElementRestorationInformation { RestorationElementId = item.RestorationElementID, ToothNumber = item.ToothNumber });
                            returnValue.Add(new SiCRestorationTypeRestorationInformation { RestorationElementId = item.RestorationElementID, RestorationType = item.Type });
                            break;

                        // Every type not listed above, including mock blanks, gets an element row
                        // followed by a type row.
                        default:
                            returnValue.Add(new SiCElementRestorationInformation { RestorationElementId = item.RestorationElementID, ToothNumber = item.ToothNumber });
                            returnValue.Add(new SiCRestorationTypeRestorationInformation { RestorationElementId = item.RestorationElementID, RestorationType = item.Type });
                            break;
                    }
                    // Every non-blank element gets a design mode row unless the mode is None,
                    // SubStructure or Target, which add nothing here.
                    if (restorationDesignMode != EInterfaceRestorationDesignMode.eIRDM_None && restorationDesignMode != EInterfaceRestorationDesignMode.eIRDM_SubStructure && restorationDesignMode != EInterfaceRestorationDesignMode.eIRDM_Target)
                    {
                        returnValue.Add(new SiCDesignModeRestorationInformation { RestorationElementId = item.RestorationElementID, DesignMode = restorationDesignMode, RestorationType = interfaceRestarationType, RestorationTypeDesignModeCombination = item.RestorationTypeDesignModeCombination });
                    }
                }

                // The material row needs company, name and type all non-empty; for the eInLab
                // product, the type is then shown as an empty string.
                if (!String.IsNullOrEmpty(item.MaterialCompany) && !String.IsNullOrEmpty(item.MaterialName) && !String.IsNullOrEmpty(item.MaterialType))
                {
                    returnValue.Add(new SiCMaterialRestorationInformation { RestorationElementId = item.RestorationElementID, MaterialCompany = item.MaterialCompany, MaterialName = item.MaterialName, MaterialType = SiCApplicationInformationManager.Instance.Product.Equals(EProduct.eInLab) ? String.Empty : item.MaterialType });
                }
                // Denture teeth details need company, tooth line and mold description. An element
                // that has both sets of fields gets both rows, with the material row first.
                if (!String.IsNullOrEmpty(item.MaterialCompany) && !String.IsNullOrEmpty(item.ToothLine) && !String.IsNullOrEmpty(item.MoldDescription))
                {
                    returnValue.Add(new SiCDentureTeethRestorationInformation { RestorationElementId = item.RestorationElementID, MaterialCompany = item.MaterialCompany, ToothLine = item.ToothLine, MoldDescription = item.MoldDescription });
                }
            }
            // An element that passes the filters always has at least one row, because the blank
            // branch and every switch case each add one.
            return returnValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
