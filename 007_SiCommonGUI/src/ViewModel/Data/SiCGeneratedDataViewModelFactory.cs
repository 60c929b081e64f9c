/*
 * Builds a selection-list view model for a list item info object, choosing the class by the info's
 * runtime type. The single method walks a fixed chain of type tests from top to bottom and returns
 * on the first match. Only the argument's type is read here. The info is not passed to the new
 * object's constructor, so the returned view model holds none of its values yet. Unknown types and
 * a null argument both yield null.
 */
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
	public static class SiCGeneratedDataViewModelFactory
	{
		/// <summary>
		/// Each branch pairs an info class with the view model class of the matching name. Every
		/// returned type must convert to SiISelectionListItem for the method to compile. A new info
		/// type needs a branch of its own here; without one, such items fall through to null.
		/// </summary>
		public static FenraNo.SelectionList.SiISelectionListItem GetSelectionListItemFor(SiSListItemInfoBase listItemInfo)
		{
			// The `is` test also matches subclasses. So whenever one info class derives from
			// another, the derived one has to be tested first, or it gets built as its base's view
			// model. For a null listItemInfo every `is` test is false.
			if (listItemInfo is SiSAcqAddAreaInfo)
			{
				return new SiCAcqAddAreaInfoViewModel();
			}
			if (listItemInfo is SiSAcqAreaCalculationInfo)
			{
				return new SiCAcqAreaCalculationInfoViewModel();
			}
			if (listItemInfo is SiSAcqAreaInfo)
			{
				return new SiCAcqAreaInfoViewModel();
			}
			if (listItemInfo is SiSAddDeviceInfo)
			{
				return new SiCAddDeviceInfoViewModel();
			}
			if (listItemInfo is SiSAdhesiveCapInfo)
			{
				return new SiCAdhesiveCapInfoViewModel();
			}
			if (listItemInfo is SiSBagelItemInfo)
			{
				return new SiCBagelItemInfoViewModel();
			}
			if (listItemInfo is SiSBlockColorInfo)
			{
				return new SiCBlockColorInfoViewModel();
			}
			if (listItemInfo is SiSBlockCompanyInfo)
			{
				return new SiCBlockCompanyInfoViewModel();
			}
			if (listItemInfo is SiSBlockInfo)
			{
				return new SiCBlockInfoViewModel();
			}
			if (listItemInfo is SiSBlockShadeColorInfo)
			{
				return new SiCBlockShadeColorInfoViewModel();
			}
			if (listItemInfo is SiSCaseInfo)
			{
				return new SiCCaseInfoViewModel();
			}
			if (listItemInfo is SiSCerecGuideTypeInfo)
			{
				return new SiCCerecGuideTypeInfoViewModel();
			}
			if (listItemInfo is SiSConfigArchiveInfo)
			{
				return new SiCConfigArchiveInfoViewModel();
			}
			if (listItemInfo is SiSConfigBlueCamInfo)
			{
				return new SiCConfigBlueCamInfoViewModel();
			}
			if (listItemInfo is SiSConfigCCTCamInfo)
			{
				return new SiCConfigCCTCamInfoViewModel();
			}
			if (listItemInfo is SiSConfigDeviceInfo)
			{
				return new SiCConfigDeviceInfoViewModel();
			}
			if (listItemInfo is SiSConfigDeviceServiceInfo)
			{
				return new SiCConfigDeviceServiceInfoViewModel();
			}
			if (listItemInfo is SiSConfigInEos2Info)
			{
				return new SiCConfigInEos2InfoViewModel();
			}
			if (listItemInfo is SiSConfigInEos2MInfo)
			{
				return new SiCConfigInEos2MInfoViewModel();
			}
			if (listItemInfo is SiSConfigInEosBlueInfo)
			{
				return new SiCConfigInEosBlueInfoViewModel();
			}
			// SiSConfigInfo is tested after the config types whose names extend it. If any of
			// those derive from it, moving this test above them would hand them a
			// SiCConfigInfoViewModel.
			if (listItemInfo is SiSConfigInfo)
			{
				return new SiCConfigInfoViewModel();
			}
			if (listItemInfo is SiSConfigLanguageInfo)
			{
				return new SiCConfigLanguageInfoViewModel();
			}
			if (listItemInfo is SiSConfigOptionInfo)
			{
				return new SiCConfigOptionInfoViewModel();
			}
			if (listItemInfo is SiSConfigParametersCompactInfo)
			{
				return new SiCConfigParametersCompactInfoViewModel();
			}
			if (listItemInfo is SiSConfigParametersInfo)
			{
				return new SiCConfigParametersInfoViewModel();
			}
			if (listItemInfo is SiSConfigPluginInfo)
			{
				return new SiCConfigPluginInfoViewModel();
			}
			if (listItemInfo is SiSConfigQCCCamInfo)
			{
				return new SiCConfigQCCCamInfoViewModel();
			}
			if (listItemInfo is SiSDentineBlockInfo)
			{
				return new SiCDentineBlockInfoViewModel();
			}
			if (listItemInfo is SiSDeviceConfigurationMCL)
			{
				return new SiCDeviceConfigurationMCLViewModel();
			}
			if (listItemInfo is SiSDeviceConfigurationMCXL)
			{
				return new SiCDeviceConfigurationMCXLViewModel();
			}
			// The same ordering rule applies to SiSDeviceInfo, which comes after SiSAddDeviceInfo
			// and the two device configuration types.
			if (listItemInfo is SiSDeviceInfo)
			{
				return new SiCDeviceInfoViewModel();
			}
			if (listItemInfo is SiSDMUMagazine)
			{
				return new SiCDMUMagazineViewModel();
			}
			if (listItemInfo is SiSDMUMagazineType)
			{
				return new SiCDMUMagazineTypeViewModel();
			}
			if (listItemInfo is SiSDockIconPresenter)
			{
				return new SiCDockIconPresenterViewModel();
			}
			if (listItemInfo is SiSFeaturePointInfo)
			{
				return new SiCFeaturePointInfoViewModel();
			}
			if (listItemInfo is SiSFilterOptionsItemInfo)
			{
				return new SiCFilterOptionsItemInfoViewModel();
			}
			if (listItemInfo is SiSGenericMachineInfo)
			{
				return new SiCGenericMachineInfoViewModel();
			}
			if (listItemInfo is SiSImplantConnectionTypeInfo)
			{
				return new SiCImplantConnectionTypeInfoViewModel();
			}
			if (listItemInfo is SiSImplantInfo)
			{
				return new SiCImplantInfoViewModel();
			}
			if (listItemInfo is SiSLegendItemInfo)
			{
				return new SiCLegendItemInfoViewModel();
			}
			if (listItemInfo is SiSMagazineSummary)
			{
				return new SiCMagazineSummaryViewModel();
			}
			if (listItemInfo is SiSMainSceneHintInfo)
			{
				return new SiCMainSceneHintInfoViewModel();
			}
			if (listItemInfo is SiSMaterial)
			{
				return new SiCMaterialViewModel();
			}
			if (listItemInfo is SiSMaterialClassInfo)
			{
				return new SiCMaterialClassInfoViewModel();
			}
			if (listItemInfo is SiSMaterialProcessing)
			{
				return new SiCMaterialProcessingViewModel();
			}
			if (listItemInfo is SiSMillModeInfo)
			{
				return new SiCMillModeInfoViewModel();
			}
			if (listItemInfo is SiSMillOptionsInfo)
			{
				return new SiCMillOptionsInfoViewModel();
			}
			if (listItemInfo is SiSMillStackExportInfo)
			{
				return new SiCMillStackExportInfoViewModel();
			}
			if (listItemInfo is SiSModelAnalysisItemInfo)
			{
				return new SiCModelAnalysisItemInfoViewModel();
			}
			if (listItemInfo is SiSModelGenBasePlateInfo)
			{
				return new SiCModelGenBasePlateInfoViewModel();
			}
			if (listItemInfo is SiSModelGenLegendInfo)
			{
				return new SiCModelGenLegendInfoViewModel();
			}
			if (listItemInfo is SiSMultiblockAdapterItemInfo)
			{
				return new SiCMultiblockAdapterItemInfoViewModel();
			}
			if (listItemInfo is SiSMultiUnitAbutmentInfo)
			{
				return new SiCMultiUnitAbutmentInfoViewModel();
			}
			if (listItemInfo is SiSOrthoExportInfo)
			{
				return new SiCOrthoExportInfoViewModel();
			}
			if (listItemInfo is SiSParameterGroupItemInfo)
			{
				return new SiCParameterGroupItemInfoViewModel();
			}
			if (listItemInfo is SiSParameterListItemInfo)
			{
				return new SiCParameterListItemInfoViewModel();
			}
			if (listItemInfo is SiSParameterPresetCompactInfo)
			{
				return new SiCParameterPresetCompactInfoViewModel();
			}
			if (listItemInfo is SiSPatient)
			{
				return new SiCPatientViewModel();
			}
			if (listItemInfo is SiSPickPointInfo)
			{
				return new SiCPickPointInfoViewModel();
			}
			if (listItemInfo is SiSRestorationElementSelectorInfo)
			{
				return new SiCRestorationElementSelectorInfoViewModel();
			}
			if (listItemInfo is SiSScanBodyOnePieceInfo)
			{
				return new SiCScanBodyOnePieceInfoViewModel();
			}
			if (listItemInfo is SiSScanbodyTypeInfo)
			{
				return new SiCScanbodyTypeInfoViewModel();
			}
			if (listItemInfo is SiSShadeColorInfo)
			{
				return new SiCShadeColorInfoViewModel();
			}
			if (listItemInfo is SiSShadeGroupInfo)
			{
				return new SiCShadeGroupInfoViewModel();
			}
			if (listItemInfo is SiSShadeGuideInfo)
			{
				return new SiCShadeGuideInfoViewModel();
			}
			if (listItemInfo is SiSStackAdditionalInfo)
			{
				return new SiCStackAdditionalInfoViewModel();
			}
			if (listItemInfo is SiSStackBlockInfo)
			{
				return new SiCStackBlockInfoViewModel();
			}
			if (listItemInfo is SiSStackJobInfo)
			{
				return new SiCStackJobInfoViewModel();
			}
			if (listItemInfo is SiSStackLegendInfo)
			{
				return new SiCStackLegendInfoViewModel();
			}
			if (listItemInfo is SiSStackOrderInfo)
			{
				return new SiCStackOrderInfoViewModel();
			}
			if (listItemInfo is SiSThumbnailFilterInfo)
			{
				return new SiCThumbnailFilterInfoViewModel();
			}
			if (listItemInfo is SiSThumbnailInfo)
			{
				return new SiCThumbnailInfoViewModel();
			}
			if (listItemInfo is SiSThumbnailModifyInfo)
			{
				return new SiCThumbnailModifyInfoViewModel();
			}
			if (listItemInfo is SiSThumbnailOptionsInfo)
			{
				return new SiCThumbnailOptionsInfoViewModel();
			}
			if (listItemInfo is SiSThumbnailSelectInfo)
			{
				return new SiCThumbnailSelectInfoViewModel();
			}
			if (listItemInfo is SiSTiBaseCompanyInfo)
			{
				return new SiCTiBaseCompanyInfoViewModel();
			}
			if (listItemInfo is SiSTiBaseConnectionInfo)
			{
				return new SiCTiBaseConnectionInfoViewModel();
			}
			// SiSTiBaseInfo comes after the company and connection variants, so those keep their
			// own view models even if they inherit from it.
			if (listItemInfo is SiSTiBaseInfo)
			{
				return new SiCTiBaseInfoViewModel();
			}
			if (listItemInfo is SiSTiScanInfo)
			{
				return new SiCTiScanInfoViewModel();
			}
			if (listItemInfo is SiSToothInfo)
			{
				return new SiCToothInfoViewModel();
			}
			// The tooth selector view model created here runs its Initialize hook in the
			// constructor. Its properties stay at their defaults until OnUpdate receives a
			// SiSToothSelectorItemInfo.
			if (listItemInfo is SiSToothSelectorItemInfo)
			{
				return new SiCToothSelectorItemInfoViewModel();
			}
			// Null signals that no view model exists for this info type. No exception is raised,
			// so a caller that uses the result unchecked will fail on it.
			return null;
		}
	}
}
