/*
 * Picks, for a list item or an info record, a comparer that decides whether a view-model entry and
 * an info record denote the same thing. Both public CreateComparer overloads reduce their argument
 * to its runtime type and pass it into one private chain of exact type checks. In most branches a
 * data type (SiS…) and its view-model counterpart (SiC…ViewModel) share one comparer, so the
 * caller gets the same comparer whichever side it holds. Each comparer below casts both arguments
 * with `as`, returns false if either cast fails, and otherwise tests one key value or, for devices
 * to add, only the types.
 */
using System;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
	/// <summary>
	/// Stateless factory: each call builds a new comparer instance, so callers can keep or discard
	/// it freely and nothing is cached between calls.
	/// </summary>
	internal static class SiCItemViewModelComparerFactory
	{
		/// <summary>
		/// Dispatches on item.GetType(), the runtime type rather than the declared interface type.
		/// A null item throws NullReferenceException before the lookup is reached.
		/// </summary>
		public static SiISelectionListItemViewModelComparer CreateComparer(SiISelectionListItem item)
		{
			return CreateComparer(item.GetType());
		}

		/// <summary>
		/// Same lookup keyed on the info record's runtime type. For example, a SiSBlockInfo yields
		/// the same SiCItemViewModelComparerBlock that a SiCBlockInfoViewModel would.
		/// </summary>
		public static SiISelectionListItemViewModelComparer CreateComparer(SiSListItemInfoBase info)
		{
			return CreateComparer(info.GetType());
		}

		/// <summary>
		/// Matching uses == on Type objects, so it is exact: a class derived from one of the listed
		/// types does not match its base and falls through to the exception at the end. A new list
		/// item type needs its own branch here, or CreateComparer throws for it.
		/// </summary>
		private static SiISelectionListItemViewModelComparer CreateComparer(Type type)
		{
			SiISelectionListItemViewModelComparer result;
			// Example: passing a SiCPatientViewModel, or a SiSPatient info, stops at this first
			// test and returns a SiCItemViewModelComparerPatient. Later tests are not evaluated
			// once a branch matches.
			if (type == typeof(SiSPatient) || type == typeof(SiCommonGUI.ViewModel.Data.SiCPatientViewModel))
			{
				result = new SiCItemViewModelComparerPatient();
			}
			else if (type == typeof(SiSBlockShadeColorInfo) || type == typeof(SiCBlockShadeColorInfoViewModel))
			{
				result = new SiCItemViewModelComparerBlockShadeColor();
			}
			else if (type == typeof(SiSScanbodyTypeInfo) || type == typeof(SiCScanbodyTypeInfoViewModel))
			{
				result = new SiCItemViewModelComparerScanbodyType();
			}
			else if (type == typeof(SiSConfigPluginInfo) || type == typeof(SiCConfigPluginInfoViewModel))
			{
				result = new SiCItemViewModelComparerPlugin();
			}
			else if (type == typeof(SiSTiScanInfo) || type == typeof(SiCTiScanInfoViewModel))
			{
				result = new SiCItemViewModelComparerTiScan();
			}
			else if (type == typeof(SiSRestorationElementSelectorInfo) || type == typeof(SiCRestorationElementSelectorInfoViewModel))
			{
				// The restoration element selector types map to a comparer whose name does not
				// follow the type name, unlike most other branches.
				result = new SiCItemViewModelComparerMultiLayer();
			}
			else if (type == typeof(SiSTiBaseInfo) || type == typeof(SiCTiBaseInfoViewModel))
			{
				result = new SiCItemViewModelComparerTiBase();
			}
			else if (type == typeof(SiSTiBaseCompanyInfo) || type == typeof(SiCTiBaseCompanyInfoViewModel))
			{
				result = new SiCItemViewModelComparerTiBaseCompany();
			}
			else if (type == typeof(SiSConfigOptionInfo) || type == typeof(SiCConfigOptionInfoViewModel))
			{
				result = new SiCItemViewModelComparerConfigOption();
			}
			else if (type == typeof(SiSConfigInfo) || type == typeof(SiCConfigInfoViewModel))
			{
				result = new SiCItemViewModelComparerConfig();
			}
			else if (type == typeof(SiSParameterGroupItemInfo) || type == typeof(SiCParameterGroupItemInfoViewModel))
			{
				result = new SiCItemViewModelComparerParameterGroup();
			}
			else if (type == typeof(SiSModelGenBasePlateInfo) || type == typeof(SiCModelGenBasePlateInfoViewModel))
			{
				result = new SiCItemViewModelComparerModelGenBase();
			}
			else if (type == typeof(SiSMaterialProcessing) || type == typeof(SiCMaterialProcessingViewModel))
			{
				result = new SiCItemViewModelComparerMaterialProcessing();
			}
			else if (type == typeof(SiSMaterial) || type == typeof(SiCMaterialViewModel))
			{
				result = new SiCItemViewModelComparerMaterial();
			}
			else if (type == typeof(SiSBlockCompanyInfo) || type == typeof(SiCBlockCompanyInfoViewModel))
			{
				result = new SiCItemViewModelComparerBlockCompany();
			}
			else if (type == typeof(SiSMaterialClassInfo) || type == typeof(SiCMaterialClassInfoViewModel))
			{
				result = new SiCItemViewModelComparerMaterialClass();
			}
			else if (type == typeof(SiSShadeColorInfo) || type == typeof(SiCShadeColorInfoViewModel))
			{
				result = new SiCItemViewModelComparerShadeColor();
			}
			else if (type == typeof(SiSShadeGroupInfo) || type == typeof(SiCShadeGroupInfoViewModel))
			{
				result = new SiCItemViewModelComparerShadeGroup();
			}
			else if (type == typeof(SiSShadeGuideInfo) || type == typeof(SiCShadeGuideInfoViewModel))
			{
				result = new SiCItemViewModelComparerShadeGuide();
			}
			else if (type == typeof(SiSBlockColorInfo) || type == typeof(SiCBlockColorInfoViewModel))
			{
				result = new SiCItemViewModelComparerBlockColor();
			}
			else if (type == typeof(SiSMillStackExportInfo) || type == typeof(SiCMillStackExportInfoViewModel))
			{
				result = new SiCItemViewModelComparerMillStackExport();
			}
			else if (type == typeof(SiSMillModeInfo) || type == typeof(SiCMillModeInfoViewModel))
			{
				result = new SiCItemViewModelComparerMillMode();
			}
			else if (type == typeof(SiSMillOptionsInfo) || type == typeof(SiCMillOptionsInfoViewModel))
			{
				result = new SiCItemViewModelComparerMillOptions();
			}
			else if (type == typeof(SiSDeviceInfo) || type == typeof(SiCDeviceInfoViewModel))
			{
				result = new SiCItemViewModelComparerDevice();
			}
			else if (type == typeof(SiSConfigDeviceInfo) || type == typeof(SiCConfigDeviceInfoViewModel))
			{
				result = new SiCItemViewModelComparerConfigDevice();
			}
			else if (type == typeof(SiSBlockInfo) || type == typeof(SiCBlockInfoViewModel))
			{
				result = new SiCItemViewModelComparerBlock();
			}
			else if (type == typeof(SiSDeviceConfigurationMCXL) || type == typeof(SiCDeviceConfigurationMCXLViewModel))
			{
				result = new SiCItemViewModelComparerDeviceMCXL();
			}
			else if (type == typeof(SiSDeviceConfigurationMCL) || type == typeof(SiCDeviceConfigurationMCLViewModel))
			{
				result = new SiCItemViewModelComparerDeviceMCL();
			}
			else if (type == typeof(SiSAcqAreaInfo) || type == typeof(SiCAcqAreaInfoViewModel))
			{
				result = new SiCItemViewModelComparerAcqArea();
			}
			else if (type == typeof(SiSThumbnailInfo) || type == typeof(SiCThumbnailInfoViewModel))
			{
				result = new SiCItemViewModelComparerThumbnail();
			}
			else if (type == typeof(SiSThumbnailFilterInfo) || type == typeof(SiCThumbnailFilterInfoViewModel))
			{
				result = new SiCItemViewModelComparerThumbnailFilter();
			}
			else if (type == typeof(SiSThumbnailOptionsInfo) || type == typeof(SiCThumbnailOptionsInfoViewModel))
			{
				result = new SiCItemViewModelComparerThumbnailOptions();
			}
			else if (type == typeof(SiSThumbnailSelectInfo) || type == typeof(SiCThumbnailSelectInfoViewModel))
			{
				result = new SiCItemViewModelComparerThumbnailSelect();
			}
			else if (type == typeof(SiSThumbnailModifyInfo) || type == typeof(SiCThumbnailModifyInfoViewModel))
			{
				result = new SiCItemViewModelComparerThumbnailModify();
			}
			else if (type == typeof(SiSAcqAddAreaInfo) || type == typeof(SiCAcqAddAreaInfoViewModel))
			{
				result = new SiCItemViewModelComparerAcqAddArea();
			}
			else if (type == typeof(SiSConfigBlueCamInfo) || type == typeof(SiCConfigBlueCamInfoViewModel))
			{
				result = new SiCItemViewModelComparerConfigBlueCam();
			}
			else if (type == typeof(SiSConfigCCTCamInfo) || type == typeof(SiCConfigCCTCamInfoViewModel))
			{
				result = new SiCItemViewModelComparerConfigCCTCam();
			}
			else if (type == typeof(SiSConfigQCCCamInfo) || type == typeof(SiCConfigQCCCamInfoViewModel))
			{
				result = new SiCItemViewModelComparerConfigQCCCam();
			}
			else if (type == typeof(SiSConfigInEos2Info) || type == typeof(SiCConfigInEos2InfoViewModel))
			{
				result = new SiCItemViewModelComparerConfigInEos2();
			}
			else if (type == typeof(SiSConfigInEos2MInfo) || type == typeof(SiCConfigInEos2MInfoViewModel))
			{
				result = new SiCItemViewModelComparerConfigInEos2M();
			}
			else if (type == typeof(SiSConfigInEosBlueInfo) || type == typeof(SiCConfigInEosBlueInfoViewModel))
			{
				result = new SiCItemViewModelComparerConfigInEosBlue();
			}
			else if (type == typeof(SiSAddDeviceInfo) || type == typeof(SiCAddDeviceInfoViewModel))
			{
				result = new SiCItemViewModelComparerAddDevice();
			}
			else if (type == typeof(SiSCerecGuideTypeInfo) || type == typeof(SiCCerecGuideTypeInfoViewModel))
			{
				result = new SiCItemViewModelComparerCerecGuideType();
			}
			else if (type == typeof(SiSScanBodyOnePieceInfo) || type == typeof(SiCScanBodyOnePieceInfoViewModel))
			{
				result = new SiCItemViewModelComparerScanBodyOnePiece();
			}
			else if (type == typeof(SiSStackBlockInfo) || type == typeof(SiCStackBlockInfoViewModel))
			{
				result = new SiCItemViewModelComparerStackBlockInfo();
			}
			else if (type == typeof(SiSMultiblockAdapterItemInfo) || type == typeof(SiCMultiblockAdapterItemInfoViewModel))
			{
				result = new SiCItemViewModelComparerMultiblockAdapterItemInfo();
			}
			else if (type == typeof(SiSConfigDeviceServiceInfo) || type == typeof(SiCConfigDeviceServiceInfoViewModel))
			{
				result = new SiCItemViewModelComparerDeviceService();
			}
			else if (type == typeof(SiSImplantInfo) || type == typeof(SiCImplantInfoViewModel))
			{
				result = new SiCItemViewModelComparerImplant();
			}
			else if (type == typeof(SiSMultiUnitAbutmentInfo) || type == typeof(SiCMultiUnitAbutmentInfoViewModel))
			{
				result = new SiCItemViewModelComparerMultiUnitAbutment();
			}
			else if (type == typeof(SiSAdhesiveCapInfo) || type == typeof(SiCAdhesiveCapInfoViewModel))
			{
				result = new SiCItemViewModelComparerAdhesiveCap();
			}
			else if (type == typeof(SiSTiBaseConnectionInfo) || type == typeof(SiCTiBaseConnectionInfoViewModel))
			{
				result = new SiCItemViewModelComparerTiBaseConnection();
			}
			else if (type == typeof(SiSOrthoExportInfo) || type == typeof(SiCOrthoExportInfoViewModel))
			{
				result = new SiCItemViewModelComparerOrthoExport();
			}
			else if (type == typeof(SiSPickPointInfo) || type == typeof(SiCPickPointInfoViewModel))
			{
				result = new SiCItemViewModelComparerPickPoint();
			}
			else if (type == typeof(SiSConfigArchiveInfo) || type == typeof(SiCConfigArchiveInfoViewModel))
			{
				result = new SiCItemViewModelComparerArchiveInfo();
			}
			else if (type == typeof(SiSAcqAreaCalculationInfo) || type == typeof(SiCAcqAreaCalculationInfoViewModel))
			{
				result = new SiCItemViewModelComparerAcqAreaCalculation();
			}
			else if (type == typeof(SiSMainSceneHintInfo))
			{
				result = new SiCItemViewModelComparerMainSceneHint();
			}
			else if (type == typeof(SiSGenericMachineInfo))
			{
				result = new SiCItemViewModelComparerGenericMachine();
			}
			else
			{
				// Unknown types throw NotImplementedException with an empty message rather than
				// returning null. Callers therefore never receive a null comparer; they get an
				// exception instead.
				throw new NotImplementedException("");
			}
			// Every branch that does not throw assigns result, so it is always set when this
			// return is reached.
			return result;
		}
	}
	/// <summary>
	/// Treats an add-area view model and an add-area info as equal when their area types match.
	/// Example: an info whose m_eAreaType equals the view model's AreaType gives true; any other
	/// value gives false.
	/// </summary>
	internal class SiCItemViewModelComparerAcqAddArea : SiISelectionListItemViewModelComparer
	{
		public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
		{
			// `as` yields null both for a null argument and for an object of another type. Compare
			// therefore reports "no match" instead of throwing when handed the wrong pairing.
			SiCAcqAddAreaInfoViewModel siCAcqAddAreaInfoViewModel = x as SiCAcqAddAreaInfoViewModel;
			SiSAcqAddAreaInfo siSAcqAddAreaInfo = y as SiSAcqAddAreaInfo;
			// The && chain short-circuits, so the field access only runs after both casts have
			// succeeded.
			return siCAcqAddAreaInfoViewModel != null && siSAcqAddAreaInfo != null && siSAcqAddAreaInfo.m_eAreaType == siCAcqAddAreaInfoViewModel.AreaType;
		}
	}
	/// <summary>
	/// Same rule as the add-area comparer but for the acquisition-area pair: equal exactly when
	/// both casts succeed and the two area-type values are equal.
	/// </summary>
	internal class SiCItemViewModelComparerAcqArea : SiISelectionListItemViewModelComparer
	{
		public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
		{
			SiCAcqAreaInfoViewModel siCAcqAreaInfoViewModel = x as SiCAcqAreaInfoViewModel;
			SiSAcqAreaInfo siSAcqAreaInfo = y as SiSAcqAreaInfo;
			// Compares with ==, which for matching value types is a plain value comparison.
			// Neither object's identity is involved.
			return siCAcqAreaInfoViewModel != null && siSAcqAreaInfo != null && siSAcqAreaInfo.m_eAreaType == siCAcqAreaInfoViewModel.AreaType;
		}
	}
	/// <summary>
	/// No field is compared: any add-device view model matches any add-device info. If a list holds
	/// several entries of these types, the first one checked is reported as the match.
	/// </summary>
	internal class SiCItemViewModelComparerAddDevice : SiISelectionListItemViewModelComparer
	{
		public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
		{
			SiCAddDeviceInfoViewModel siCAddDeviceInfoViewModel = x as SiCAddDeviceInfoViewModel;
			SiSAddDeviceInfo siSAddDeviceInfo = y as SiSAddDeviceInfo;
			// The if/return form is equivalent to returning the null-check conjunction directly.
			// The result is true exactly when both casts succeeded.
			if (siCAddDeviceInfoViewModel != null && siSAddDeviceInfo != null)
			{
				return true;
			}
			return false;
		}
	}
	/// <summary>
	/// Matches on the bagel item type. The factory chain above has no branch that constructs this
	/// comparer, so it is only reached by code that creates it directly.
	/// </summary>
	internal class SiCItemViewModelComparerBagelItem : SiISelectionListItemViewModelComparer
	{
		public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
		{
			SiCBagelItemInfoViewModel siCBagelItemInfoViewModel = x as SiCBagelItemInfoViewModel;
			SiSBagelItemInfo siSBagelItemInfo = y as SiSBagelItemInfo;
			// Uses Equals rather than ==. True only when m_eBagelItemType considers the view
			// model's BagelItemType equal, after both null checks have passed.
			return siCBagelItemInfoViewModel != null && siSBagelItemInfo != null && siSBagelItemInfo.m_eBagelItemType.Equals(siCBagelItemInfoViewModel.BagelItemType);
		}
	}
	/// <summary>
	/// Identifies blocks by numeric identity: the info's nID must equal the view model's ID. Two
	/// different block objects with the same ID therefore count as the same entry.
	/// </summary>
	internal class SiCItemViewModelComparerBlock : SiISelectionListItemViewModelComparer
	{
		public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
		{
			SiCBlockInfoViewModel siCBlockInfoViewModel = x as SiCBlockInfoViewModel;
			SiSBlockInfo siSBlockInfo = y as SiSBlockInfo;
			// Equals is called on nID, an info field, so only the two cast results need the null
			// checks that precede it. The && chain never calls Equals when either cast fails.
			return siCBlockInfoViewModel != null && siSBlockInfo != null && siSBlockInfo.nID.Equals(siCBlockInfoViewModel.ID);
		}
	}
	internal partial class SiCItemViewModelComparerBlockColor : SiISelectionListItemViewModelComparer
	{
	}
	internal partial class SiCItemViewModelComparerBlockCompany : SiISelectionListItemViewModelComparer
	{
	}
	internal partial class SiCItemViewModelComparerConfig : SiISelectionListItemViewModelComparer
	{
	}
	internal partial class SiCItemViewModelComparerConfigBlueCam : SiISelectionListItemViewModelComparer
	{
	}
	internal partial class SiCItemViewModelComparerConfigCCTCam : SiISelectionListItemViewModelComparer
	{
	}
	internal partial class SiCItemViewModelComparerConfigDevice : SiISelectionListItemViewModelComparer
	{
	}
	internal partial class SiCItemViewModelComparerConfigInEos2 : SiISelectionListItemViewModelComparer
	{
	}
	internal partial class SiCItemViewModelComparerCerecGuideType : SiISelectionListItemViewModelComparer
	{
	}
}
