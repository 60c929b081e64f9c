/*
 * Decides which parameter editor entries are visible, what sorting index each gets, and which
 * style resource keys four editors use. GetIsVisible switches on the parameter and combines its
 * group with three flags: config mode, extended licence and split view. Each case, or group of
 * fall-through cases, yields one boolean expression, and any parameter without a case is hidden.
 * GetSortingIndex gives a few parameters a negative or positive index and every other parameter 0.
 * The style key properties each pair SiCParameterEditorItemViewModel with one parameter group
 * type.
 */
using System.Windows;

using VelleVan.Configuration.ControlCustomization;
using VelleVan.Consts;

using SiCommonGUI.ViewModel;

namespace SiCommonGUI.Configuration
{
	class SiCParameterConfigurationCerec : SiCParameterConfigurationDefault
	{
		#region Properties

		/// <summary>
		/// Each getter builds a new key on every read. ComponentResourceKey compares by type and
		/// resource id, so keys from separate reads still match the same style.
		/// </summary>
		public override ComponentResourceKey CrownAnatomic_MarginThickness_StyleResourceKey
		{
			get { return new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginThicknessCEREC); }
		}
		public override ComponentResourceKey Inlay_BlockUndercut_StyleResourceKey
		{
			// Unlike the three margin thickness keys in this region, this undercut key uses the
			// InlayRemoveUndercutsReiss group type.
			get { return new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayRemoveUndercutsReiss); }
		}
		public override ComponentResourceKey Inlay_MarginThickness_StyleResourceKey
		{
			get { return new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayMarginThicknessCEREC); }
		}
		public override ComponentResourceKey Veneer_MarginThickness_StyleResourceKey
		{
			get { return new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerMarginThicknessCEREC); }
		}

		#endregion Properties


		#region methods
		/// <summary>
		/// Every case returns one boolean built from parameterGroup and the three flags. Stacked
		/// case labels share the expression that follows them. A parameter with no case falls out
		/// of the switch to the closing return false.
		/// </summary>
		public override bool GetIsVisible(SiEConfigParameters parameter, SiEParameterGroup parameterGroup, bool isInConfig, bool hasExtendedLicense, bool isSplitted)
		{
			switch (parameter)
			{
				// Shown in Evvovik, Sinius and Provisional without the extended licence, and in
				// the other three groups only with it; always hidden in config mode or split view.
				case SiEConfigParameters.MBS_Auto:		return !isInConfig && !isSplitted && ((parameterGroup == SiEParameterGroup.Evvovik || parameterGroup == SiEParameterGroup.Sinius || parameterGroup == SiEParameterGroup.Provisional)
																					|| (hasExtendedLicense && (parameterGroup == SiEParameterGroup.Crown_Anatomic || parameterGroup == SiEParameterGroup.Inlay || parameterGroup == SiEParameterGroup.Veneer)));
				// Needs split view, which is the reverse of ModelMarginThickness on the next line.
				// For example, Inlay with the licence and isSplitted true gives true, but the same
				// without split view gives false.
				case SiEConfigParameters.CutoffLineForMarginThickness:	return hasExtendedLicense && isSplitted && (parameterGroup == SiEParameterGroup.Crown_Anatomic || parameterGroup == SiEParameterGroup.Inlay);
				// Config mode is not checked here, so with the licence and no split view the
				// parameter shows in config mode too.
				case SiEConfigParameters.ModelMarginThickness:			return hasExtendedLicense && !isSplitted && (parameterGroup == SiEParameterGroup.Evvovik || parameterGroup == SiEParameterGroup.Crown_Anatomic || parameterGroup == SiEParameterGroup.Inlay || parameterGroup == SiEParameterGroup.Veneer || parameterGroup == SiEParameterGroup.Sinius || parameterGroup == SiEParameterGroup.Provisional);
				// Both parameters share one rule: the Sinius group only, with the licence and not
				// in split view.
				case SiEConfigParameters.MBS_MarginDesign:
				case SiEConfigParameters.MBS_MinMarginLine_2_Zirkon_Hybrid_Contour:
					return hasExtendedLicense && !isSplitted && parameterGroup == SiEParameterGroup.Sinius;

				// Covers Veneer but not Crown_Anatomic or Inlay. Evvovik needs the licence here,
				// unlike under MBS_Auto.
				case SiEConfigParameters.MBS_Insertion_Angle_Max:		return !isInConfig && hasExtendedLicense && !isSplitted && (parameterGroup == SiEParameterGroup.Evvovik || parameterGroup == SiEParameterGroup.Veneer || parameterGroup == SiEParameterGroup.Sinius || parameterGroup == SiEParameterGroup.Provisional);
				// Needs no licence: Crown_Anatomic or Inlay, outside config mode and split view.
				case SiEConfigParameters.CutoffLine_AutomaticPlacement:	return !isInConfig && !isSplitted && (parameterGroup == SiEParameterGroup.Crown_Anatomic || parameterGroup == SiEParameterGroup.Inlay);

				// Evvovik, Pro and Sinius need no licence here; Veneer, Inlay and Crown_Anatomic
				// need the extended licence. Both are hidden in config mode.
				case SiEConfigParameters.PreparationPointCOG:
				case SiEConfigParameters.MountingMethodImplantCOG:		return !isInConfig && ((parameterGroup == SiEParameterGroup.Evvovik || parameterGroup == SiEParameterGroup.Pro || parameterGroup == SiEParameterGroup.Sinius)
																					|| (hasExtendedLicense && (parameterGroup == SiEParameterGroup.Veneer || parameterGroup == SiEParameterGroup.Inlay || parameterGroup == SiEParameterGroup.Crown_Anatomic)));

				// This and the next parameter both need the licence and appear only in the Inlay
				// group.
				case SiEConfigParameters.Dentistry_Themes:				return hasExtendedLicense && parameterGroup == SiEParameterGroup.Inlay;
				case SiEConfigParameters.AdvancedOptionsActive:			return hasExtendedLicense && parameterGroup == SiEParameterGroup.Inlay;

				// SPARCIS and Evaluater show this with or without the licence. For example, Veneer
				// without the licence gives false, while Evaluater without it gives true.
				case SiEConfigParameters.LotPreferences_Inlay:			return (hasExtendedLicense && (parameterGroup == SiEParameterGroup.MultipleRestorations || parameterGroup == SiEParameterGroup.Inlay || parameterGroup == SiEParameterGroup.Veneer))
																					|| parameterGroup == SiEParameterGroup.SPARCIS || parameterGroup == SiEParameterGroup.Evaluater;

				// The Veneer variant below accepts the same seven groups plus one more; both need
				// the licence and split view.
				case SiEConfigParameters.UseRemainingHeightForAreaBlockout_Inlay:
					return hasExtendedLicense && isSplitted && (parameterGroup == SiEParameterGroup.Evvovik || parameterGroup == SiEParameterGroup.Crown_Anatomic || parameterGroup == SiEParameterGroup.Inlay || parameterGroup == SiEParameterGroup.Pro || parameterGroup == SiEParameterGroup.Veneer || parameterGroup == SiEParameterGroup.Sinius || parameterGroup == SiEParameterGroup.Provisional);
				case SiEConfigParameters.UseRemainingHeightForAreaBlockout_Veneer:
					return hasExtendedLicense && isSplitted && (parameterGroup == SiEParameterGroup.Evvovik || parameterGroup == SiEParameterGroup.Crown_Anatomic || parameterGroup == SiEParameterGroup.Inlay || parameterGroup == SiEParameterGroup.Pro || parameterGroup == SiEParameterGroup.Veneer || parameterGroup == SiEParameterGroup.Sinius || parameterGroup == SiEParameterGroup.Provisional || parameterGroup == SiEParameterGroup.DisableInCerecMode);

				// Needs the licence only; config mode and split view are not checked.
				case SiEConfigParameters.MBS_TOP_Threshold:				return hasExtendedLicense && (parameterGroup == SiEParameterGroup.Evvovik || parameterGroup == SiEParameterGroup.Veneer || parameterGroup == SiEParameterGroup.Crown_Anatomic || parameterGroup == SiEParameterGroup.Inlay || parameterGroup == SiEParameterGroup.Pro || parameterGroup == SiEParameterGroup.Sinius || parameterGroup == SiEParameterGroup.Provisional);

				// Evvovik and Pro show this only without the extended licence, so licensing it
				// removes the parameter there; Sinius and Provisional always show it.
				case SiEConfigParameters.Configure_Singapore:			return (!hasExtendedLicense && (parameterGroup == SiEParameterGroup.Evvovik || parameterGroup == SiEParameterGroup.Pro))
																					|| parameterGroup == SiEParameterGroup.Sinius || parameterGroup == SiEParameterGroup.Provisional;

				// Three alternatives: licensed restoration groups, split-view Sinius/Provisional,
				// and Evvovik/Pro when either the licence or split view is present.
				case SiEConfigParameters.ViewEditPreparationBorder:
				// For example, Pro with isSplitted true and no licence meets the third alternative
				// and returns true. Sinius with the licence but no split view returns false,
				// because the licence alone does not cover Sinius.
				case SiEConfigParameters.ViewEditMinimalFloor:			return (hasExtendedLicense && (parameterGroup == SiEParameterGroup.Crown_Anatomic || parameterGroup == SiEParameterGroup.Inlay || parameterGroup == SiEParameterGroup.Veneer))
																					|| (isSplitted && (parameterGroup == SiEParameterGroup.Sinius || parameterGroup == SiEParameterGroup.Provisional))
																					|| ((hasExtendedLicense || isSplitted) && (parameterGroup == SiEParameterGroup.Evvovik || parameterGroup == SiEParameterGroup.Pro));

				// The narrowest crown rule: it needs the licence, split view and the
				// Crown_Anatomic group.
				case SiEConfigParameters.MBS_CutOff_CrownLift:			return hasExtendedLicense && isSplitted && parameterGroup == SiEParameterGroup.Crown_Anatomic;

				// The Inlay operator omits Crown_Anatomic, while the two parameters below include
				// it; all three need the licence and split view.
				case SiEConfigParameters.MarginLineSmoothOperator_Inlay:
					return hasExtendedLicense && isSplitted && (parameterGroup == SiEParameterGroup.Inlay || parameterGroup == SiEParameterGroup.Veneer || parameterGroup == SiEParameterGroup.MultipleRestorations);

				case SiEConfigParameters.MarginLineSmoothOperator_Veneer:
				case SiEConfigParameters.MarginLineSmoothIterations_Inlay:
					return hasExtendedLicense && isSplitted && (parameterGroup == SiEParameterGroup.Crown_Anatomic || parameterGroup == SiEParameterGroup.Inlay || parameterGroup == SiEParameterGroup.Veneer || parameterGroup == SiEParameterGroup.MultipleRestorations);

				// The value shows in either view with the licence. Its lower bound on the next
				// line also needs split view.
				case SiEConfigParameters.InlaySideMillingMinValue:		return hasExtendedLicense && parameterGroup == SiEParameterGroup.Inlay;
				case SiEConfigParameters.InlaySideMillingMinValueLowerBound:	return hasExtendedLicense && isSplitted && parameterGroup == SiEParameterGroup.Inlay;

				// All eight placement order options show only in their one dedicated group, and
				// only with the licence.
				case SiEConfigParameters.InlayPlacementOrder_All_Solution_Integer:
				case SiEConfigParameters.InlayPlacementOrder_Closest_All_Integer:
				case SiEConfigParameters.InlayPlacementOrder_BackToFront_All_Integer:
				case SiEConfigParameters.InlayPlacementOrder_Inlay_Random_Integer:
				case SiEConfigParameters.InlayPlacementOrder_Inlay_First_All:
				case SiEConfigParameters.InlayPlacementOrder_Inlay_Closest_Integer:
				case SiEConfigParameters.InlayPlacementOrder_Inlay_BackToFront_Integer:
				case SiEConfigParameters.InlayPlacementOrder_Inlay_Random_All:
					return hasExtendedLicense && parameterGroup == SiEParameterGroup.MultipleRestorationsInlayPlacementOrderCrownThickness;
				// The five crown margin thickness options follow the same pattern with their own
				// group.
				case SiEConfigParameters.Crown_MarginThickness_All_Solution_Integer:
				case SiEConfigParameters.Crown_MarginThickness_Closest_All_Integer:
				case SiEConfigParameters.Crown_MarginThickness_BackToFront_All_Integer:
				case SiEConfigParameters.Crown_MarginThickness_Crown_Closest_Integer:
				case SiEConfigParameters.Crown_MarginThickness_Crown_BackToFront_Integer:
					return hasExtendedLicense && parameterGroup == SiEParameterGroup.MultipleRestorationsCrownMarginThicknessCrownThickness;

				// Scanbody detection shows in both abutment groups. The TiBase options below
				// appear only in Abutment_Fallback, and the two requirements after them only in
				// Abutment_fromStock. All of them need the licence and split view, outside config
				// mode.
				case SiEConfigParameters.Scanbody_DetectPosition:
				case SiEConfigParameters.Scanbody_DetectOrientation:
				case SiEConfigParameters.Scanbody_OrientationTolerance:
					return hasExtendedLicense && isSplitted && !isInConfig && (parameterGroup == SiEParameterGroup.Abutment_fromStock || parameterGroup == SiEParameterGroup.Abutment_Fallback);

				case SiEConfigParameters.TiBase_Boss_DetectPosition:
				case SiEConfigParameters.TiBase_Boss_DetectZS:
				case SiEConfigParameters.TiBase_Boss_Position_Tolerance:
				case SiEConfigParameters.TiBase_ZS_Tolerance:
				case SiEConfigParameters.TiBase_Indentifier_DetectOrientation:
				case SiEConfigParameters.TiBase_Retention_DetectOrientation:
				case SiEConfigParameters.TiBase_OrientationTolerance:
					return hasExtendedLicense && isSplitted && !isInConfig && (parameterGroup == SiEParameterGroup.Abutment_Fallback);

				case SiEConfigParameters.Abutments_RequireTiBasePosition:
				case SiEConfigParameters.Abutments_RequireLabForScanning:
					return hasExtendedLicense && isSplitted && !isInConfig && parameterGroup == SiEParameterGroup.Abutment_fromStock;

				// Needs the licence and no split view; config mode is not checked.
				case SiEConfigParameters.UseTiStations2AbutmentLibrary:
					return hasExtendedLicense && !isSplitted && (parameterGroup == SiEParameterGroup.Generic || parameterGroup == SiEParameterGroup.MultipleRestorations || parameterGroup == SiEParameterGroup.LOT_Preferences);

				// Has no licence or split view check: it shows outside config mode in the Design,
				// Evaluater or SPARCIS group.
				case SiEConfigParameters.InlayMarginThickness:
				case SiEConfigParameters.VeneerMarginThickness:
					return !isInConfig && (parameterGroup == SiEParameterGroup.Design || parameterGroup == SiEParameterGroup.Evaluater || parameterGroup == SiEParameterGroup.SPARCIS);

				// Needs no licence; it is hidden only in split view, for the Generic,
				// LOT_Preferences and MultipleRestorations groups.
				case SiEConfigParameters.Inlay_RemoveUndercuts_COG:
				case SiEConfigParameters.Veneer_RemoveUndercuts_COG:	return !isSplitted && (parameterGroup == SiEParameterGroup.Generic || parameterGroup == SiEParameterGroup.LOT_Preferences || parameterGroup == SiEParameterGroup.MultipleRestorations);

				case SiEConfigParameters.InlayMarginThicknessCOG:
				// Same three groups as the margin thicknesses above, but the gate is no split view
				// rather than config mode.
				case SiEConfigParameters.CutOffLine:					return !isSplitted && (parameterGroup == SiEParameterGroup.Design || parameterGroup == SiEParameterGroup.SPARCIS || parameterGroup == SiEParameterGroup.Evaluater);

				case SiEConfigParameters.PSPBar_TiIBaseChannel:
				// Shows only in split view within PSPBar. PSPBar_LibName further down shows in
				// PSPBar in either view.
				case SiEConfigParameters.PSPBar_TiBaseChannel:			return isSplitted && parameterGroup == SiEParameterGroup.PSPBar;

				case SiEConfigParameters.MBS_TJunctionPreventFunction1:
				case SiEConfigParameters.MBS_TJunctionPreventFunction2:
				case SiEConfigParameters.MBS_TJunctionPreventFunction3:
					// From here to the end of the switch, each case depends on the group alone,
					// with no licence, view or config check.
					return			parameterGroup == SiEParameterGroup.Evvovik || parameterGroup == SiEParameterGroup.Design || parameterGroup == SiEParameterGroup.Pro || parameterGroup == SiEParameterGroup.Sinius || parameterGroup == SiEParameterGroup.Generic;
				case SiEConfigParameters.MBS_CementingArea_Max_Width:	return parameterGroup == SiEParameterGroup.Provisional;
				case SiEConfigParameters.LOTPreferences_MMPercentage_Inlay:	return parameterGroup == SiEParameterGroup.Evaluater || parameterGroup == SiEParameterGroup.SPARCIS;
				case SiEConfigParameters.MBS_CementingArea_Width:
				case SiEConfigParameters.MBS_TOP_MaxPosGrad:			return parameterGroup == SiEParameterGroup.Sinius;
				case SiEConfigParameters.PSPBar_LibName:				return parameterGroup == SiEParameterGroup.PSPBar;

				case SiEConfigParameters.CEREC_SCAN_USE_TIP_POSITION:
				case SiEConfigParameters.CEREC_SCAN_AUTO_STOP:			return parameterGroup == SiEParameterGroup.ScanMode || parameterGroup == SiEParameterGroup.AcquisitionCerec || parameterGroup == SiEParameterGroup.AcquisitionLab;

				case SiEConfigParameters.Dentistry_MountingMethodCrown:
				case SiEConfigParameters.Dentistry_UsingDirectRestorationLogic:
				case SiEConfigParameters.Dentistry_ScanbodyDesign:
				case SiEConfigParameters.Dentistry_ShowConnectionframeSizeError:
				case SiEConfigParameters.Dentistry_UseBiggestSizeForClosedAndBiHexSA:
				case SiEConfigParameters.Dentistry_ConnectionSurgeryMethod:
				case SiEConfigParameters.Dentistry_UseMetaFile:
				case SiEConfigParameters.Dentistry_HealingAbutmentDesign:
				case SiEConfigParameters.Dentistry_HealingAbutmentValue:
				case SiEConfigParameters.Dentistry_PreferStockAbutments:	return parameterGroup == SiEParameterGroup.Implantation;

				case SiEConfigParameters.Abutments_PSPBarTitaniumSizePriority1:	return parameterGroup == SiEParameterGroup.MountingMethodTitaniumClosed;
			}
			// Every parameter without a case ends here, so a newly added parameter stays hidden
			// until a case for it is added.
			return false;
		}

		/// <summary>
		/// Only the listed parameters get a non-zero index: -2 or -1 for some, and 1 to 3 for
		/// certain MBS and margin thickness parameters. The default branch gives everything else 0.
		/// </summary>
		public override int GetSortingIndex(SiEConfigParameters parameter)
		{
			switch (parameter)
			{
				case SiEConfigParameters.MBS_CementingArea_Max_Width:
				case SiEConfigParameters.MBS_CementingArea_Width:
				// ViewEditPreparationBorder gets -1 while ViewEditMinimalFloor gets -2, although
				// both share one visibility rule in GetIsVisible.
				case SiEConfigParameters.ViewEditPreparationBorder:						return -1;
				
				case SiEConfigParameters.Configure_Singapore:
				case SiEConfigParameters.ViewEditMinimalFloor:
				case SiEConfigParameters.Dentistry_MountingMethodCrown:
				case SiEConfigParameters.Dentistry_UsingDirectRestorationLogic:
				case SiEConfigParameters.Dentistry_HealingAbutmentValue:				return -2;

				case SiEConfigParameters.MBS_Auto:										return 1;

				case SiEConfigParameters.MBS_Insertion_Angle_Max:						return 2;
				
				case SiEConfigParameters.MBS_MarginDesign:
				case SiEConfigParameters.MBS_MinMarginLine_2_Zirkon_Hybrid_Contour:
				case SiEConfigParameters.ModelMarginThickness:
				case SiEConfigParameters.MBS_TOP_Threshold:
				// MBS_Auto at 1 and MBS_Insertion_Angle_Max at 2 are set apart from this shared
				// index of 3.
				case SiEConfigParameters.MBS_TOP_MaxPosGrad:							return 3;
				// Every unlisted parameter shares index 0, so this method sets no order among
				// them.
				default:																return 0;
			}
		}

		/// <summary>
		/// Always true, with no condition on licence, group or view.
		/// </summary>
		public override bool CanUseCompactParameters()
		{
			return true;
		}
		#endregion Process
	}
}
