/*
 * Chooses the data template for each tile in a selection list by the kind of info item that the
 * tile's view model wraps. SelectTemplate compares WrappedItemInfoType against a fixed sequence of
 * types and returns the first matching template, looked up by key in the application resources.
 * Blocks and config options also inspect their concrete view model, and two config options also
 * depend on the running product read from SiCApplicationInformationManager. Items that are not
 * SiIModelBasedViewModel, and wrapped types with no branch, get the basic tile template. A config
 * option shown in detail view without a listed case raises NotSupportedException.
 */
using VelleVan.Consts;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.ViewModel.UserControlModels;
using SiCommonGUI.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Defines the SiCTilePresenterDataTemplateSelector type
  /// </summary>
  public class SiCTilePresenterDataTemplateSelector : DataTemplateSelector
  {
    #region override

    /// <summary>
    /// see <see cref="DataTemplateSelector.SelectTemplate"/>
    /// </summary>
    /// <param name="item"></param>
    /// <param name="container"></param>
    /// <returns></returns>
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      // Items that do not implement SiIModelBasedViewModel, including null, become null here and
      // get the basic tile instead of failing on the type checks below.
      SiIModelBasedViewModel tileViewModel = item as SiIModelBasedViewModel;
      if (tileViewModel == null)
      {
        return Application.Current.TryFindResource("TilePresenterItemBasic") as DataTemplate;
      }

      // Each check compares types with ==, which is exact equality, so a type derived from one of
      // these info types matches none of them and ends at the basic fallback. The first matching
      // check wins.
      if (tileViewModel.WrappedItemInfoType == typeof(SiSDeviceInfo))
      {
        return Application.Current.TryFindResource("TilePresenterItemBasic") as DataTemplate;
      }

      if (tileViewModel.WrappedItemInfoType == typeof(SiSConfigDeviceInfo))
      {
        return Application.Current.TryFindResource("TilePresenterItemAddonConfigDevice") as DataTemplate;
      }

      if (tileViewModel.WrappedItemInfoType == typeof(SiSConfigPluginInfo))
      {
        return Application.Current.TryFindResource("TilePresenterItemAddonPlugin") as DataTemplate;
      }

      if (tileViewModel.WrappedItemInfoType == typeof(SiSBlockInfo))
      {
        // A block tile shows a checkbox only when its view model is a SiCBlockInfoViewModel with
        // ShowCheckbox set. Any other view model wrapping SiSBlockInfo, or ShowCheckbox false,
        // gets the add-on block template.
        SiCBlockInfoViewModel blockInfo = tileViewModel as SiCBlockInfoViewModel;
        if (blockInfo != null && blockInfo.ShowCheckbox)
        {
          return Application.Current.TryFindResource("TilePresenterItemWithCheckbox") as DataTemplate;
        }

        return Application.Current.TryFindResource("TilePresenterItemAddonBlock") as DataTemplate;
      }

      if (tileViewModel.WrappedItemInfoType == typeof(SiSDeviceConfigurationMCL))
      {
        return Application.Current.TryFindResource("TilePresenterItemDeviceMCLDetails") as DataTemplate;
      }

      if (tileViewModel.WrappedItemInfoType == typeof(SiSDeviceConfigurationMCXL))
      {
        return Application.Current.TryFindResource("TilePresenterItemDeviceMCXLDetails") as DataTemplate;
      }

      if (tileViewModel.WrappedItemInfoType == typeof(SiSBlockCompanyInfo))
      {
        // Company entries always use the checkbox tile, with no ShowCheckbox test as blocks have.
        return Application.Current.TryFindResource("TilePresenterItemWithCheckbox") as DataTemplate;
      }

      if (tileViewModel.WrappedItemInfoType == typeof(SiSMaterial))
      {
        return Application.Current.TryFindResource("TilePresenterItemWithCheckboxMaterialFavorit") as DataTemplate;
      }

      if (tileViewModel.WrappedItemInfoType == typeof(SiSConfigOptionInfo))
      {
        // Only the concrete SiCConfigOptionInfoViewModel carries IsDetailView and Option. Other
        // view models wrapping SiSConfigOptionInfo skip the switch and get the basic tile below.
        SiCConfigOptionInfoViewModel configOptionInfo = tileViewModel as SiCConfigOptionInfoViewModel;
        if (configOptionInfo != null)
        {
          // Outside detail view every config option shares the basic tile; the per-option
          // templates below apply only in detail view.
          if (configOptionInfo.IsDetailView)
          {
            switch (configOptionInfo.Option)
            {
              // All of these options fall through to one shared toggle detail template, so listing
              // an option here is enough to give it that template.
              case SiEConfigOptions.InstallWizardFinished:
              case SiEConfigOptions.StartVisionPrepLab:
              case SiEConfigOptions.ShowIntroAgain:
              case SiEConfigOptions.AllowPlugins:
              case SiEConfigOptions.AllowAddons:
              case SiEConfigOptions.DeactivateShortkeys:
              case SiEConfigOptions.AutoNegativeDifferences:
              case SiEConfigOptions.AutomaticPreparationLine:
              case SiEConfigOptions.WantsUpdateInformation:
              case SiEConfigOptions.AllowDebugMode:
              case SiEConfigOptions.GuidedWorkflow:
              case SiEConfigOptions.AutomaticArchivingConfigEnabled:
              case SiEConfigOptions.CameraJoystick:
              case SiEConfigOptions.Contrast:
              case SiEConfigOptions.AutoBackup:
              case SiEConfigOptions.MillingCompanyResult:
              case SiEConfigOptions.AutomaticUpdates:
              case SiEConfigOptions.ShowToolTips:
                return Application.Current.TryFindResource("TilePresenterItemConfigOptionsToggleDetail") as DataTemplate;
              case SiEConfigOptions.ShowUsedBurs:
                {
                  // The product is read each time a template is selected, so the choice follows
                  // whatever product is currently reported. For example, Cerec or EosBlue gets the
                  // warning-messages template, and every other product gets the button detail
                  // template.
                  EProduct product = SiCApplicationInformationManager.Instance.Product;
                  if ((product == EProduct.Cerec) || (product == EProduct.EosBlue))
                  {
                    return Application.Current.TryFindResource("TilePresenterItemConfigOptionsWarningMessages") as DataTemplate;
                  }
                  return Application.Current.TryFindResource("TilePresenterItemConfigOptionsButtonDetail") as DataTemplate;
                }
              case SiEConfigOptions.ShowSidebarOnExtendedScanView:
                {
                  EProduct currentProduct = SiCApplicationInformationManager.Instance.Product;
                  // InlabMC, InlabMCXL and PrimeScan get the stack database template; any other
                  // EProduct value falls to the extended toggle detail template.
                  switch (currentProduct)
                  {
                    case EProduct.InlabMC:
                    case EProduct.InlabMCXL:
                    case EProduct.PrimeScan:
                      return Application.Current.TryFindResource("TilePresenterItemConfigOptionsStackDatabase") as DataTemplate;
                    default:
                      return Application.Current.TryFindResource("TilePresenterItemConfigOptionsToggleExtendDetail") as DataTemplate;
                  }
                }
              case SiEConfigOptions.LanguageSetting:
                return Application.Current.TryFindResource("TilePresenterItemConfigOptionsLanguageDetail") as DataTemplate;
              case SiEConfigOptions.LabMillingParams:
                return Application.Current.TryFindResource("TilePresenterItemConfigOptionsDoubleToggle") as DataTemplate;
              case SiEConfigOptions.Server:
                return Application.Current.TryFindResource("TilePresenterItemConfigOptionsEvvovikServerDetail") as DataTemplate;
              case SiEConfigOptions.SeatPosition:
                return Application.Current.TryFindResource("TilePresenterItemConfigOptionsSeatPositionDetail") as DataTemplate;
              case SiEConfigOptions.FirebirdData:
                return Application.Current.TryFindResource("TilePresenterItemConfigOptionsAgreementDetail") as DataTemplate;
              case SiEConfigOptions.ServerConnector:
                return Application.Current.TryFindResource("TilePresenterServerConfigOptionsDetail") as DataTemplate;
              // Archiving maps to the same template key as the SiSConfigArchiveInfo branch further
              // down.
              case SiEConfigOptions.Archiving:
                return Application.Current.TryFindResource("TilePresenterConfigArchive") as DataTemplate;
              // An option in detail view that is not listed above throws NotSupportedException out
              // of SelectTemplate, so a SiEConfigOptions value shown in detail view needs its own
              // case here.
              default:
                throw new NotSupportedException();
            }
          }
        }

        // Reached when the view model is not a SiCConfigOptionInfoViewModel or is not in detail
        // view.
        return Application.Current.TryFindResource("TilePresenterItemBasic") as DataTemplate;
      }

      if (tileViewModel.WrappedItemInfoType == typeof(SiSAcqAreaInfo))
      {
        return Application.Current.TryFindResource("TilePresenterItemAcqArea") as DataTemplate;
      }

      if (tileViewModel.WrappedItemInfoType == typeof(SiSThumbnailInfo))
      {
        return Application.Current.TryFindResource("TilePresenterItemThumbnail") as DataTemplate;
      }

      // The thumbnail filter, options, modify and select types and SiSAcqAddAreaInfo share the
      // thumbnail details template; adding a type to this chain gives it that template.
      if (tileViewModel.WrappedItemInfoType == typeof(SiSThumbnailFilterInfo) ||
          tileViewModel.WrappedItemInfoType == typeof(SiSThumbnailOptionsInfo) ||
          tileViewModel.WrappedItemInfoType == typeof(SiSThumbnailModifyInfo) ||
          tileViewModel.WrappedItemInfoType == typeof(SiSThumbnailSelectInfo) ||
          tileViewModel.WrappedItemInfoType == typeof(SiSAcqAddAreaInfo))
      {
        return Application.Current.TryFindResource("TilePresenterItemThumbnailDetails") as DataTemplate;
      }

      // The Ti base, Ti base connection, Ti scan, implant, multi-unit abutment and one-piece scan
      // body info types all share the reduced basic template.
      if (tileViewModel.WrappedItemInfoType == typeof(SiSTiBaseInfo) ||
          tileViewModel.WrappedItemInfoType == typeof(SiSTiBaseConnectionInfo) ||
          tileViewModel.WrappedItemInfoType == typeof(SiSTiScanInfo) ||
          tileViewModel.WrappedItemInfoType == typeof(SiSImplantInfo) ||
          tileViewModel.WrappedItemInfoType == typeof(SiSMultiUnitAbutmentInfo) ||
          tileViewModel.WrappedItemInfoType == typeof(SiSScanBodyOnePieceInfo))
      {
        return Application.Current.TryFindResource("TilePresenterItemBasicReduced") as DataTemplate;
      }

      if (tileViewModel.WrappedItemInfoType == typeof(SiSConfigInEosBlueInfo))
      {
        return Application.Current.TryFindResource("TilePresenterItemDeviceDetailsInEosBlue") as DataTemplate;
      }

      if (tileViewModel.WrappedItemInfoType == typeof(SiSConfigInEos2Info))
      {
        return Application.Current.TryFindResource("TilePresenterItemDeviceDetailsInEos2") as DataTemplate;
      }

      if (tileViewModel.WrappedItemInfoType == typeof(SiSConfigInEos2MInfo))
      {
        return Application.Current.TryFindResource("TilePresenterItemDeviceDetailsInEos2M") as DataTemplate;
      }

      if (tileViewModel.WrappedItemInfoType == typeof(SiSConfigBlueCamInfo))
      {
        return Application.Current.TryFindResource("TilePresenterItemDeviceDetailsBlueCam") as DataTemplate;
      }

      if (tileViewModel.WrappedItemInfoType == typeof(SiSAddDeviceInfo))
      {
        return Application.Current.TryFindResource("TilePresenterItemDeviceAddDetails") as DataTemplate;
      }

      // Both camera info types share the CCT details template.
      if (tileViewModel.WrappedItemInfoType == typeof(SiSConfigCCTCamInfo) ||
          tileViewModel.WrappedItemInfoType == typeof(SiSConfigQCCCamInfo))
      {
        return Application.Current.TryFindResource("TilePresenterItemDeviceDetailsCCT") as DataTemplate;
      }

      if (tileViewModel.WrappedItemInfoType == typeof(SiSPickPointInfo))
      {
        return Application.Current.TryFindResource("TilePresenterPickPointItem") as DataTemplate;
      }

      if (tileViewModel.WrappedItemInfoType == typeof(SiSMainSceneHintInfo))
      {
        return Application.Current.TryFindResource("TilePresenterMainSceneHintItem") as DataTemplate;
      }
      if (tileViewModel.WrappedItemInfoType == typeof(SiSConfigArchiveInfo))
      {
        return Application.Current.TryFindResource("TilePresenterConfigArchive") as DataTemplate;
      }

      if (tileViewModel.WrappedItemInfoType == typeof(SiSAcqAreaCalculationInfo))
      {
        return Application.Current.TryFindResource("TilePresenterAcqAreaCalculationItem") as DataTemplate;
      }
     
      if (tileViewModel.WrappedItemInfoType == typeof(SiSGenericMachineInfo))
      {
        return Application.Current.TryFindResource("TilePresenterGenericMachineInfo") as DataTemplate;
      }
   
      // Fallback for any wrapped type not matched above. As in every branch, TryFindResource
      // returns null when the key is absent, and the as cast yields null when the resource is not
      // a DataTemplate, so the method can return null.
      return Application.Current.TryFindResource("TilePresenterItemBasic") as DataTemplate;
    }
    #endregion    
  }
}
