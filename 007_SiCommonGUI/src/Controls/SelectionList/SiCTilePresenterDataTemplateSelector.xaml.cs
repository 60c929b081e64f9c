/*
 * Chooses the WPF DataTemplate for each tile in a selection list from the kind of data its view
 * model wraps. The one override, SelectTemplate, treats the item as a SiIModelBasedViewModel and
 * compares its WrappedItemInfoType against a chain of known info types. Each match returns a
 * template looked up by resource key in the application resources. Block and config-option items
 * are narrowed further by casting to their concrete view model and reading a flag. Config options
 * shown in detail view switch on the option value, and two of them also depend on the running
 * product. Anything unmatched gets the basic tile template.
 */
using VelleVan.Consts;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel;
using SiCommonGUI.ViewModel.Data;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Holds no fields, so every call depends only on the item passed in, the application resources
    /// and the product reported by the application information manager.
    /// </summary>
    public class SiCTilePresenterDataTemplateSelector : DataTemplateSelector
    {
        #region Methods

        /// <summary>
        /// Each branch returns the result of TryFindResource cast with "as", so a missing resource
        /// key or a resource that is not a DataTemplate yields null rather than an exception. The
        /// container argument is never read. The checks run in order and the first match wins.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // "as" gives null both for a null item and for an item that does not implement
            // SiIModelBasedViewModel.
            SiIModelBasedViewModel _Model = item as SiIModelBasedViewModel;

            // A null or non-model item still gets the basic tile template instead of no template.
            if (_Model == null)
            {
                return Application.Current.TryFindResource("TilePresenterItemBasic") as DataTemplate;
            }

            // Type equality with == is an exact match, so a type derived from one of these info
            // types matches none of the branches and falls through to the basic template at the
            // end.
            if (_Model.WrappedItemInfoType == typeof(SiSDeviceInfo))
            {
                return Application.Current.TryFindResource("TilePresenterItemBasic") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSConfigDeviceInfo))
            {
                return Application.Current.TryFindResource("TilePresenterItemAddonConfigDevice") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSConfigPluginInfo))
            {
                return Application.Current.TryFindResource("TilePresenterItemAddonPlugin") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSBlockInfo))
            {
                // The wrapped type alone does not guarantee the concrete view model. If the cast
                // fails, or ShowCheckbox is false, the block gets the add-on block template
                // instead of the checkbox template.
                SiCBlockInfoViewModel _Block = _Model as SiCBlockInfoViewModel;
                if (_Block != null
                    && _Block.ShowCheckbox)
                {
                    return Application.Current.TryFindResource("TilePresenterItemWithCheckbox") as DataTemplate;
                }
                else
                {
                    return Application.Current.TryFindResource("TilePresenterItemAddonBlock") as DataTemplate;
                }
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSDeviceConfigurationMCL))
            {
                return Application.Current.TryFindResource("TilePresenterItemDeviceMCLDetails") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSDeviceConfigurationMCXL))
            {
                return Application.Current.TryFindResource("TilePresenterItemDeviceMCXLDetails") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSBlockCompanyInfo))
            {
                // Unlike blocks, company info always uses the checkbox template, with no
                // ShowCheckbox flag consulted.
                return Application.Current.TryFindResource("TilePresenterItemWithCheckbox") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSMaterial))
            {
                return Application.Current.TryFindResource("TilePresenterItemWithCheckboxMaterialFavorit") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSConfigOptionInfo))
            {
                // Option-specific templates are used only when the item is a
                // SiCConfigOptionInfoViewModel with IsDetailView set. Any other config-option item
                // falls to the basic template in the else branch.
                SiCConfigOptionInfoViewModel _ConfigOptionViewModel = _Model as SiCConfigOptionInfoViewModel;
                if (_ConfigOptionViewModel != null
                    && _ConfigOptionViewModel.IsDetailView)
                {
                    // Every option the detail view supports must have a case here, because the
                    // default case throws.
                    switch (_ConfigOptionViewModel.Option)
                    {
                        // All of these options share a single toggle detail template, so adding
                        // another plain on/off option only needs one more case label in this
                        // group.
                        case SiEConfigOptions.AllowX:
                        case SiEConfigOptions.AllowDoubleWalls:
                        case SiEConfigOptions.AskBeforeAutoArrMilling:
                        case SiEConfigOptions.TsAllowX:
                        case SiEConfigOptions.TsAllowDoubleWalls:
                        case SiEConfigOptions.AllowSpherePunching:
                        case SiEConfigOptions.AllowCollapsedTeeth:
                        case SiEConfigOptions.AllowMilledABREdges:
                        case SiEConfigOptions.TsAllowMilledABREdges:
                        case SiEConfigOptions.CnAllowCollisionControl:
                        case SiEConfigOptions.AllowFacLigThickness:
                        case SiEConfigOptions.AllowFacLigMilling:
                        case SiEConfigOptions.EnableMoveToEos:
                        case SiEConfigOptions.AllowCutOut:
                        case SiEConfigOptions.AllowRenaming:
                        case SiEConfigOptions.AllowMillingInterruption:
                        case SiEConfigOptions.AgAllowScaling:
                        case SiEConfigOptions.AgAllowInterruption:
                        case SiEConfigOptions.TsAskBeforeAutoArrMilling:
                        case SiEConfigOptions.ShowRefModelAlignment:
                        case SiEConfigOptions.AllowSynapsePrint:
                        case SiEConfigOptions.AllowPrintInterruption:
                            return Application.Current.TryFindResource("TilePresenterItemConfigOptionsToggleDetail") as DataTemplate;
                        // Warning messages pick their template from the product read from the
                        // manager's singleton on every call. For example, with Product equal to
                        // EProduct.SPrint the warning-messages template is returned; any product
                        // outside the three listed gets the button detail template.
                        case SiEConfigOptions.WarningMessages:
                            switch (SiCApplicationInformationManager.Instance.Product)
                            {
                                case EProduct.Primescan:
                                case EProduct.EMachine:
                                case EProduct.SPrint:
                                    return Application.Current.TryFindResource("TilePresenterItemConfigOptionsWarningMessages") as DataTemplate;
                                default:
                                    return Application.Current.TryFindResource("TilePresenterItemConfigOptionsButtonDetail") as DataTemplate;
                            }
                        // Same product-based split as above, with different products. MC_X, MC_XL
                        // and MC_Move get the stack-database template; every other product gets
                        // the extended toggle template.
                        case SiEConfigOptions.LastMillingCutter:
                            switch (SiCApplicationInformationManager.Instance.Product)
                            {
                                case EProduct.MC_X:
                                case EProduct.MC_XL:
                                case EProduct.MC_Move:
                                    return Application.Current.TryFindResource("TilePresenterItemConfigOptionsStackDatabase") as DataTemplate;
                                default:
                                    return Application.Current.TryFindResource("TilePresenterItemConfigOptionsToggleExtendDetail") as DataTemplate;
                            }
                        case SiEConfigOptions.Language:
                            return Application.Current.TryFindResource("TilePresenterItemConfigOptionsLanguageDetail") as DataTemplate;
                        case SiEConfigOptions.SpecialRestorative_Cutters:
                            return Application.Current.TryFindResource("TilePresenterItemConfigOptionsDoubleToggle") as DataTemplate;
                        case SiEConfigOptions.EvvovikServerDetail:
                            return Application.Current.TryFindResource("TilePresenterItemConfigOptionsEvvovikServerDetail") as DataTemplate;
                        case SiEConfigOptions.AllowAutoSave:
                            return Application.Current.TryFindResource("TilePresenterItemConfigOptionsAutoSaveDetail") as DataTemplate;
                        case SiEConfigOptions.ToolWheelInterval:
                            return Application.Current.TryFindResource("TilePresenterItemConfigOptionsToolWheelDetail") as DataTemplate;
                        case SiEConfigOptions.SeatPosition:
                            return Application.Current.TryFindResource("TilePresenterItemConfigOptionsSeatPositionDetail") as DataTemplate;
                        case SiEConfigOptions.Agreement:
                            return Application.Current.TryFindResource("TilePresenterItemConfigOptionsAgreementDetail") as DataTemplate;
                        case SiEConfigOptions.ServerDetail:
                            return Application.Current.TryFindResource("TilePresenterServerConfigOptionsDetail") as DataTemplate;
                        // This key is also returned for items wrapping SiSConfigArchiveInfo
                        // further down, so both paths share one archive template.
                        case SiEConfigOptions.Archive:
                            return Application.Current.TryFindResource("TilePresenterConfigArchive") as DataTemplate;
                        case SiEConfigOptions.AllowParallelMilling:
                            return Application.Current.TryFindResource("TilePresenterItemConfigOptionsParallelMillingDetail") as DataTemplate;
                        // An option with no case above, including any newly added enum member,
                        // throws NotSupportedException in detail view rather than falling back to
                        // a default template.
                        default:
                            throw new NotSupportedException();
                    }
                }
                else
                {
                    // Config options outside detail view all look the same, whatever their Option
                    // value.
                    return Application.Current.TryFindResource("TilePresenterItemBasic") as DataTemplate;
                }
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSAcqAreaInfo))
            {
                // Acquisition areas have their own template, separate from the add-area entry
                // grouped with the thumbnail details below.
                return Application.Current.TryFindResource("TilePresenterItemAcqArea") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSThumbnailInfo))
            {
                return Application.Current.TryFindResource("TilePresenterItemThumbnail") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSThumbnailFilterInfo)
                || _Model.WrappedItemInfoType == typeof(SiSThumbnailOptionsInfo)
                || _Model.WrappedItemInfoType == typeof(SiSThumbnailModifyInfo)
                || _Model.WrappedItemInfoType == typeof(SiSThumbnailSelectInfo)
                || _Model.WrappedItemInfoType == typeof(SiSAcqAddAreaInfo))
            {
                return Application.Current.TryFindResource("TilePresenterItemThumbnailDetails") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSTiBaseInfo)
                    || _Model.WrappedItemInfoType == typeof(SiSTiBaseConnectionInfo)
                    || _Model.WrappedItemInfoType == typeof(SiSTiScanInfo)
                    || _Model.WrappedItemInfoType == typeof(SiSImplantInfo)
                    || _Model.WrappedItemInfoType == typeof(SiSMultiUnitAbutmentInfo)
                    || _Model.WrappedItemInfoType == typeof(SiSScanBodyOnePieceInfo))
            {
                return Application.Current.TryFindResource("TilePresenterItemBasicReduced") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSConfigInEosBlueInfo))
            {
                // Each of the following device configuration types has its own details template.
                return Application.Current.TryFindResource("TilePresenterItemDeviceDetailsInEosBlue") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSConfigInEos2Info))
            {
                return Application.Current.TryFindResource("TilePresenterItemDeviceDetailsInEos2") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSConfigInEos2MInfo))
            {
                return Application.Current.TryFindResource("TilePresenterItemDeviceDetailsInEos2M") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSConfigBlueCamInfo))
            {
                return Application.Current.TryFindResource("TilePresenterItemDeviceDetailsBlueCam") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSAddDeviceInfo))
            {
                return Application.Current.TryFindResource("TilePresenterItemDeviceAddDetails") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSConfigCCTCamInfo)
                    || _Model.WrappedItemInfoType == typeof(SiSConfigQCCCamInfo))
            {
                return Application.Current.TryFindResource("TilePresenterItemDeviceDetailsCCT") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSPickPointInfo))
            {
                // Pick points, main-scene hints and area calculations each have a dedicated
                // template.
                return Application.Current.TryFindResource("TilePresenterPickPointItem") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSMainSceneHintInfo))
            {
                return Application.Current.TryFindResource("TilePresenterMainSceneHintItem") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSConfigArchiveInfo))
            {
                return Application.Current.TryFindResource("TilePresenterConfigArchive") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSAcqAreaCalculationInfo))
            {
                return Application.Current.TryFindResource("TilePresenterAcqAreaCalculationItem") as DataTemplate;
            }
            else if (_Model.WrappedItemInfoType == typeof(SiSGenericMachineInfo))
            {
                // Generic machine info has a template of its own, separate from the MCL and MCXL
                // device configuration templates above.
                return Application.Current.TryFindResource("TilePresenterGenericMachineInfo") as DataTemplate;
            }
            else
            {
                return Application.Current.TryFindResource("TilePresenterItemBasic") as DataTemplate;
            }
        }

        #endregion // Methods
    }
}
