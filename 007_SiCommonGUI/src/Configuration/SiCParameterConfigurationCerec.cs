/*
 * Decides, for this variant, which config parameters appear in which parameter group and in what
 * order, and supplies style resource keys for four editors. GetIsVisible maps a parameter and four
 * context values to a yes/no answer through a single switch: the target group, config mode,
 * extended license and split view. Parameters it does not list are hidden. GetSortingIndex gives
 * each parameter a signed rank, with unlisted ones at 0. CanUseCompactParameters is always on.
 */
namespace SiCommonGUI.Configuration
{
    using System.Windows;

    using VelleVan.Consts;

    using SiCommonGUI.ViewModel;

    internal class SiCParameterConfigurationCerec : SiCParameterConfigurationDefault
    {
        /// <summary>
        /// Each key pairs the parameter editor item view model type with a group-type value. WPF
        /// matches a ComponentResourceKey by that type and id, so changing the enum value changes
        /// which style resource is looked up.
        /// </summary>
        public override ComponentResourceKey CrownAnatomic_MarginThickness_StyleResourceKey
        {
            get
            {
                return new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginThicknessCEREC);
            }
        }

        public override ComponentResourceKey Inlay_BlockUndercut_StyleResourceKey
        {
            get
            {
                return new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayRemoveUndercutsReiss);
            }
        }

        public override ComponentResourceKey Inlay_MarginThickness_StyleResourceKey
        {
            get
            {
                return new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayMarginThicknessCEREC);
            }
        }

        public override ComponentResourceKey Veneer_MarginThickness_StyleResourceKey
        {
            get
            {
                return new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerMarginThicknessCEREC);
            }
        }

        #region Public Methods and Operators

        /// <summary>
        /// The result depends only on the five arguments, with no stored state, so the same inputs
        /// always give the same answer. Most cases combine the three flags as gates with a list of
        /// allowed groups. A case that does not test a flag gives the same answer whatever that
        /// flag's value.
        /// </summary>
        public override bool GetIsVisible(SiEConfigParameters parameter, SiEParameterGroup parameterGroup, bool isInConfig, bool hasExtendedLicense, bool isSplitted)
        {
            switch (parameter)
            {
                // Shown only outside config mode and in the unsplit view. Crown, Inlay and Veneer
                // also need the extended license, while All, Expert and Blank do not. Example:
                // Crown, unlicensed, unsplit, not in config gives false; Expert with the same
                // flags gives true.
                case SiEConfigParameters.ParameterId_Corridor_DoNot_Change:
                    return !isInConfig && !isSplitted &&
                           ((hasExtendedLicense && (parameterGroup == SiEParameterGroup.Crown || parameterGroup == SiEParameterGroup.Inlay || parameterGroup == SiEParameterGroup.Veneer))
                            || parameterGroup == SiEParameterGroup.All || parameterGroup == SiEParameterGroup.Expert
                            || parameterGroup == SiEParameterGroup.Blank);

                // Needs both the license and the split view. The freebie variant below needs the
                // unsplit view, so the two are never shown for the same flags.
                case SiEConfigParameters.ParameterId_Help_ProductSelection:
                    return hasExtendedLicense && isSplitted && (parameterGroup == SiEParameterGroup.Crown || parameterGroup == SiEParameterGroup.Inlay);

                // Needs the license and the unsplit view. The Help group is not among its six
                // groups.
                case SiEConfigParameters.ParameterId_Help_ProductSelection_VisibleForFreebie:
                    return hasExtendedLicense && !isSplitted &&
                           (parameterGroup == SiEParameterGroup.All || parameterGroup == SiEParameterGroup.Crown || parameterGroup == SiEParameterGroup.Inlay || parameterGroup == SiEParameterGroup.Veneer || parameterGroup == SiEParameterGroup.Expert
                            || parameterGroup == SiEParameterGroup.Blank);

                // Four gates hold at once: not in config, licensed, unsplit, and a group of All,
                // Veneer, Expert or Blank. Crown and Inlay are excluded here, unlike the corridor
                // case above.
                case SiEConfigParameters.ParameterId_Corridor_Component_Max_Height:
                    return !isInConfig && hasExtendedLicense && !isSplitted && (parameterGroup == SiEParameterGroup.All || parameterGroup == SiEParameterGroup.Veneer || parameterGroup == SiEParameterGroup.Expert || parameterGroup == SiEParameterGroup.Blank);

                // The license flag is not tested. Only Crown and Inlay in the unsplit, non-config
                // view show this parameter.
                case SiEConfigParameters.ParameterId_Help_ShowMotionVideo:
                    return !isInConfig && !isSplitted && (parameterGroup == SiEParameterGroup.Crown || parameterGroup == SiEParameterGroup.Inlay);

                // Both stacked labels share one rule: licensed, unsplit and in the Expert group
                // only.
                case SiEConfigParameters.ParameterId_Help_KeyHole:
                case SiEConfigParameters.ParameterId_Help_Pontic:
                    return hasExtendedLicense && !isSplitted && parameterGroup == SiEParameterGroup.Expert;

                case SiEConfigParameters.ParameterId_Help_ReplacementToothSelection:
                case SiEConfigParameters.ParameterId_Help_ToothSelection:
                    // Shown in All, Help or Expert without a license, and in Veneer, Inlay or
                    // Crown only with one, but never in config mode. The split flag is not tested.
                    // Example: Help, unlicensed, not in config gives true; the same in config
                    // gives false.
                    if (!isInConfig &&
                         ((hasExtendedLicense && (parameterGroup == SiEParameterGroup.Veneer || parameterGroup == SiEParameterGroup.Inlay || parameterGroup == SiEParameterGroup.Crown))
                          || parameterGroup == SiEParameterGroup.All || parameterGroup == SiEParameterGroup.Help || parameterGroup == SiEParameterGroup.Expert))
                    {
                        return true;
                    }

                    return false;

                // Both staining entries follow the licensed-Inlay rule; split and config state are
                // not tested.
                case SiEConfigParameters.ParameterId_manual_staining_visibility:
                case SiEConfigParameters.ParameterId_manual_staining_next:
                    return hasExtendedLicense && parameterGroup == SiEParameterGroup.Inlay;

                case SiEConfigParameters.ParameterId_Implant_Position_LimiterRadiusFactor:
                    // The license is needed only for the Inlay group. TiBase and ImplantDev show
                    // this parameter with no flag tested.
                    return (hasExtendedLicense && parameterGroup == SiEParameterGroup.Inlay) || parameterGroup == SiEParameterGroup.TiBase || parameterGroup == SiEParameterGroup.ImplantDev;

                case SiEConfigParameters.ParameterId_Additional_Indications_Material_Veneer:
                    // Shown only with the license and only in Bridge or Veneer.
                    return hasExtendedLicense && (parameterGroup == SiEParameterGroup.Bridge || parameterGroup == SiEParameterGroup.Veneer);

                // Uses the same seven groups as the upload case below, but also requires the split
                // view.
                case SiEConfigParameters.ParameterId_Effective_Criterion_of_Undercut_Area_in_Percent:
                    return hasExtendedLicense && isSplitted &&
                        (parameterGroup == SiEParameterGroup.All || parameterGroup == SiEParameterGroup.Crown || parameterGroup == SiEParameterGroup.Inlay || parameterGroup == SiEParameterGroup.Help || parameterGroup == SiEParameterGroup.Veneer
                         || parameterGroup == SiEParameterGroup.Expert || parameterGroup == SiEParameterGroup.Blank);

                // Hidden for every combination of flags and groups.
                case SiEConfigParameters.ParameterId_enable_speckling:
                    return false;

                case SiEConfigParameters.ParameterId_upload_to_cerec_connect_enabled:
                    // Shown when licensed in any of the seven broad groups; split and config state
                    // are not tested.
                    return hasExtendedLicense &&
                        (parameterGroup == SiEParameterGroup.All || parameterGroup == SiEParameterGroup.Crown || parameterGroup == SiEParameterGroup.Inlay || parameterGroup == SiEParameterGroup.Help || parameterGroup == SiEParameterGroup.Veneer
                         || parameterGroup == SiEParameterGroup.Expert || parameterGroup == SiEParameterGroup.Blank);

                case SiEConfigParameters.ParameterId_Help_MaterialGroupSelection:
                    // This is the only case where having the license can hide a parameter. In All
                    // and Help it shows only without the license, while Expert and Blank show it
                    // either way. Example: All, licensed gives false; All, unlicensed gives true.
                    return (!hasExtendedLicense && (parameterGroup == SiEParameterGroup.All || parameterGroup == SiEParameterGroup.Help))
                           || parameterGroup == SiEParameterGroup.Expert || parameterGroup == SiEParameterGroup.Blank;

                case SiEConfigParameters.ParameterId_Help_MaterialSelection:
                case SiEConfigParameters.ParameterId_Help_MaterialColorSelection:
                    // Three routes give true: licensed in Crown, Inlay or Veneer; split view in
                    // Expert or Blank; or license or split view in All and Help. Example: All,
                    // unlicensed but split, is true through the third route.
                    return (hasExtendedLicense && (parameterGroup == SiEParameterGroup.Crown || parameterGroup == SiEParameterGroup.Inlay || parameterGroup == SiEParameterGroup.Veneer))
                           || (isSplitted && (parameterGroup == SiEParameterGroup.Expert || parameterGroup == SiEParameterGroup.Blank))
                           || ((hasExtendedLicense || isSplitted) && (parameterGroup == SiEParameterGroup.All || parameterGroup == SiEParameterGroup.Help));

                case SiEConfigParameters.ParameterId_Additional_Indications_Material_Crown:
                    // Needs the license, the split view and the Crown group.
                    return hasExtendedLicense && isSplitted && parameterGroup == SiEParameterGroup.Crown;

                case SiEConfigParameters.ParameterId_Effective_Criterion_of_Undercut_Area_in_Percent_Veneer:
                    // Needs the license and the split view, in Inlay, Veneer or Bridge. This is a
                    // narrower group list than the plain undercut criterion above.
                    return hasExtendedLicense && isSplitted &&
                        (parameterGroup == SiEParameterGroup.Inlay || parameterGroup == SiEParameterGroup.Veneer || parameterGroup == SiEParameterGroup.Bridge);

                case SiEConfigParameters.ParameterId_Additional_Indications_Type:
                case SiEConfigParameters.ParameterId_Additional_Indications_Form:
                    // Type and form share one rule: licensed and split, in Crown, Inlay, Veneer or
                    // Bridge.
                    return hasExtendedLicense && isSplitted &&
                        (parameterGroup == SiEParameterGroup.Crown || parameterGroup == SiEParameterGroup.Inlay || parameterGroup == SiEParameterGroup.Veneer || parameterGroup == SiEParameterGroup.Bridge);

                case SiEConfigParameters.ParameterId_Equator_Offset_mm:
                    // Licensed Inlay only. The scanbody margin offset below also requires the
                    // split view.
                    return hasExtendedLicense && parameterGroup == SiEParameterGroup.Inlay;

                case SiEConfigParameters.ParameterId_Margin_Offset_Scanbody_mm:
                    return hasExtendedLicense && isSplitted && parameterGroup == SiEParameterGroup.Inlay;

                case SiEConfigParameters.ParameterId_Default_Manufacturing_Device_ID:
                case SiEConfigParameters.ParameterId_Default_Manufacturing_Device_Name:
                case SiEConfigParameters.ParameterId_Blank_Default_Material_Group:
                case SiEConfigParameters.ParameterId_Blank_Default_Material:
                case SiEConfigParameters.ParameterId_Blank_Default_Color:
                case SiEConfigParameters.ParameterId_Blank_Default_Mounting_Type_Select:
                case SiEConfigParameters.ParameterId_Blank_Default_Manufacturing_Device:
                case SiEConfigParameters.ParameterId_Blank_Default_Application:
                    // All eight default-device and blank-default entries show only with the
                    // license and only in the DefaultManufacturingDevice group.
                    return hasExtendedLicense && parameterGroup == SiEParameterGroup.DefaultManufacturingDevice;

                case SiEConfigParameters.ParameterId_Default_Mounting_Type_ID:
                case SiEConfigParameters.ParameterId_Default_Mounting_Type_Name:
                case SiEConfigParameters.ParameterId_Default_Mounting_Type_Value:
                case SiEConfigParameters.ParameterId_Blank_Default_Mounting_Type_Value:
                case SiEConfigParameters.ParameterId_PontBlank_USE_SCREW_CHANNEL:
                    // Five mounting-type entries, including the pontic screw-channel flag, share
                    // the licensed DefaultMountingType rule.
                    return hasExtendedLicense && parameterGroup == SiEParameterGroup.DefaultMountingType;

                case SiEConfigParameters.ParameterId_Gums_Display:
                case SiEConfigParameters.ParameterId_Gums_Transparency:
                case SiEConfigParameters.ParameterId_Gums_Reset:
                    // Display, transparency and reset appear in both Gums and GumsShade. The shade
                    // entries below appear only in GumsShade, and height and width only in Gums.
                    // All three rules need the license, the split view and non-config mode.
                    return hasExtendedLicense && isSplitted && !isInConfig && (parameterGroup == SiEParameterGroup.Gums || parameterGroup == SiEParameterGroup.GumsShade);

                case SiEConfigParameters.ParameterId_Gums_Shade_Enabled:
                case SiEConfigParameters.ParameterId_Gums_Shade_Name:
                case SiEConfigParameters.ParameterId_Gums_Shade_Pattern:
                case SiEConfigParameters.ParameterId_Gums_Shade_Color_1:
                case SiEConfigParameters.ParameterId_Gums_Shade_Color_2:
                case SiEConfigParameters.ParameterId_Gums_Shade_ColorIntensity:
                case SiEConfigParameters.ParameterId_Gums_Shade_Cam_Defaults_Values:
                    return hasExtendedLicense && isSplitted && !isInConfig && parameterGroup == SiEParameterGroup.GumsShade;

                case SiEConfigParameters.ParameterId_Gums_Height:
                case SiEConfigParameters.ParameterId_Gums_Width:
                    return hasExtendedLicense && isSplitted && !isInConfig && parameterGroup == SiEParameterGroup.Gums;

                case SiEConfigParameters.ParameterId_Abutment_Primary_ID:
                    // The primary abutment ID needs the license and the unsplit view. The abutment
                    // ID and name below keep the unsplit gate but drop the license.
                    return hasExtendedLicense && !isSplitted &&
                        (parameterGroup == SiEParameterGroup.ImplantPositionRough || parameterGroup == SiEParameterGroup.Bridge || parameterGroup == SiEParameterGroup.ImplantPositionFine);

                case SiEConfigParameters.ParameterId_Implant_ID:
                case SiEConfigParameters.ParameterId_Implant_Name:
                    // Implant ID and name do not test the license or split state. They are hidden
                    // only in config mode or outside Tsm, ImplantDev and TiBase.
                    return !isInConfig && (parameterGroup == SiEParameterGroup.Tsm || parameterGroup == SiEParameterGroup.ImplantDev || parameterGroup == SiEParameterGroup.TiBase);

                // Hidden for every combination of flags and groups.
                case SiEConfigParameters.ParameterId_Staining_Enable:
                    return false;

                case SiEConfigParameters.ParameterId_Abutment_ID:
                case SiEConfigParameters.ParameterId_Abutment_Name:
                    return !isSplitted && (parameterGroup == SiEParameterGroup.ImplantPositionRough || parameterGroup == SiEParameterGroup.ImplantPositionFine || parameterGroup == SiEParameterGroup.Bridge);

                case SiEConfigParameters.ParameterId_Implant_Axis:
                case SiEConfigParameters.ParameterId_Implant_Dispo:
                    // Axis and dispo use the same three groups as implant ID and name, but gate on
                    // the unsplit view instead of config mode.
                    return !isSplitted && (parameterGroup == SiEParameterGroup.Tsm || parameterGroup == SiEParameterGroup.TiBase || parameterGroup == SiEParameterGroup.ImplantDev);

                // Both gearing limits are hidden for every combination of flags and groups.
                case SiEConfigParameters.ParameterId_Overlapping_Gearing_Max:
                case SiEConfigParameters.ParameterId_Overlapping_Gearing_Max_Initial:
                    return false;

                // Both import entries for the modified treatment plan are hidden for every
                // combination of flags and groups.
                case SiEConfigParameters.ParameterId_Additional_Information_Modified_TP_Visibility_On_Import:
                case SiEConfigParameters.ParameterId_Additional_Information_Modified_TP_Selectable_On_Import:
                    return false;

                // From here to the default, each rule tests only the group, never the flags.
                case SiEConfigParameters.ParameterId_Implant_DistanceToTi:
                    return parameterGroup == SiEParameterGroup.ImplantDev || parameterGroup == SiEParameterGroup.TiBase;

                case SiEConfigParameters.ParameterId_Additional_Information_Treatment_Plan:
                    return parameterGroup == SiEParameterGroup.TreatmentPlan;

                case SiEConfigParameters.ParameterId_Manual_Config_Strategy:
                case SiEConfigParameters.ParameterId_Child_Node_Location_Accuracy:
                case SiEConfigParameters.ParameterId_Min_Undercut_Size:
                    // These three share a list that adds Tsm and ImplantPositionRough to All, Help
                    // and Expert.
                    return parameterGroup == SiEParameterGroup.All || parameterGroup == SiEParameterGroup.Tsm || parameterGroup == SiEParameterGroup.Help || parameterGroup == SiEParameterGroup.Expert
                           || parameterGroup == SiEParameterGroup.ImplantPositionRough;

                case SiEConfigParameters.ParameterId_Tooth_selection:
                case SiEConfigParameters.ParameterId_Global_DAT:
                    return parameterGroup == SiEParameterGroup.Expert;

                case SiEConfigParameters.ParameterId_Additional_Information_Lab_Notes:
                case SiEConfigParameters.ParameterId_Additional_Indications_Code:
                    // Lab notes and the indications code appear in any of the three
                    // additional-information groups.
                    return parameterGroup == SiEParameterGroup.AdditionalIndications || parameterGroup == SiEParameterGroup.AdditionalInformation || parameterGroup == SiEParameterGroup.LabNotes;

                case SiEConfigParameters.ParameterId_Help_BlankSelection:
                    return parameterGroup == SiEParameterGroup.Blank;

                // Covers manual staining and its STL variant, the preset name, predefined
                // intensity, four hues and three saturations, all confined to the Staining group.
                case SiEConfigParameters.ParameterId_manual_staining:
                case SiEConfigParameters.ParameterId_manual_staining_STL:
                case SiEConfigParameters.ParameterId_StainingPresetName:
                case SiEConfigParameters.ParameterId_Staining_IntensityPredefined:
                case SiEConfigParameters.ParameterId_Staining_Color_Basic_1_Hue:
                case SiEConfigParameters.ParameterId_Staining_Color_Basic_2_Hue:
                case SiEConfigParameters.ParameterId_Staining_Color_Basic_3_Hue:
                case SiEConfigParameters.ParameterId_Staining_Color_Basic_4_Hue:
                case SiEConfigParameters.ParameterId_Staining_Color_Basic_1_Saturation:
                case SiEConfigParameters.ParameterId_Staining_Color_Basic_2_Saturation:
                case SiEConfigParameters.ParameterId_Staining_Color_Basic_3_Saturation:
                    return parameterGroup == SiEParameterGroup.Staining;

                case SiEConfigParameters.ParameterId_Parameter_For_Calibr_Verification:
                    return parameterGroup == SiEParameterGroup.Calibration;

                case SiEConfigParameters.ParameterId_Default_Ti_Base_ID:
                case SiEConfigParameters.ParameterId_Default_Ti_Base_Name:
                case SiEConfigParameters.ParameterId_Ti_Base_Warning_Age_days:
                    return parameterGroup == SiEParameterGroup.DefaultTiBase;

                // Any parameter not named in a case is hidden in every group. A new enum value
                // therefore stays invisible for this variant until a case is added for it.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns one of seven ranks from -3 to 3. Parameters not named below get 0.
        /// </summary>
        public override int GetSortingIndex(SiEConfigParameters parameter)
        {
            switch (parameter)
            {
                case SiEConfigParameters.ParameterId_manual_staining:
                    // Manual staining gets the lowest value, -3, one below its STL variant and the
                    // preset name at -2.
                    return -3;

                case SiEConfigParameters.ParameterId_Help_MaterialGroupSelection:
                case SiEConfigParameters.ParameterId_Help_MaterialColorSelection:
                case SiEConfigParameters.ParameterId_manual_staining_STL:
                case SiEConfigParameters.ParameterId_StainingPresetName:
                // The second basic saturation is the only staining color given a non-zero rank.
                // The other hues and saturations get the default 0.
                case SiEConfigParameters.ParameterId_Staining_Color_Basic_2_Saturation:
                    return -2;

                case SiEConfigParameters.ParameterId_Help_BlankSelection:
                case SiEConfigParameters.ParameterId_Tooth_selection:
                case SiEConfigParameters.ParameterId_Help_MaterialSelection:
                    return -1;

                case SiEConfigParameters.ParameterId_Corridor_DoNot_Change:
                    // Among the positive ranks, the two corridor entries take 1 and 2, and the
                    // five entries below share 3.
                    return 1;
                case SiEConfigParameters.ParameterId_Corridor_Component_Max_Height:
                    return 2;
                case SiEConfigParameters.ParameterId_Help_ProductSelection_VisibleForFreebie:
                case SiEConfigParameters.ParameterId_Help_KeyHole:
                case SiEConfigParameters.ParameterId_Help_Pontic:
                case SiEConfigParameters.ParameterId_upload_to_cerec_connect_enabled:
                case SiEConfigParameters.ParameterId_Global_DAT:
                    return 3;

                // Every parameter not named above shares rank 0; for example, all gums settings
                // tie at 0.
                default: return 0;
            }
        }

        /// <summary>
        /// Compact parameters are allowed unconditionally for this variant.
        /// </summary>
        public override bool CanUseCompactParameters()
        {
            return true;
        }

        #endregion
    }
}
