/*
 * Supplies the default answers the parameter editor asks for about each configuration parameter,
 * such as the style key for a parameter group, which editor view model to build, and the unit,
 * decimal digits, slider step, lockability, sort rank and qualitative labels. Each answer comes
 * from a switch on the parameter enum value, and sometimes on the group, with a fallback for
 * values that are not listed. No state is kept, so the methods can be called in any order. Every
 * member is virtual, so a derived configuration can replace any single answer and inherit the
 * rest.
 */
using VelleVan.Consts;
using VelleVan.DTO;
using SiCommonGUI.Helper;
using SiCommonGUI.ViewModel;
using FenraNo.Manager;
using System.Windows;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Class for the parameter configuration of the GUI layer.
    /// </summary>
    public partial class SiCParameterConfigurationDefault:
        SiIParameterConfiguration
    {
        /// <see cref="SiIParameterConfiguration.CrownAnatomic_MarginThickness_StyleResourceKey" />
        public virtual ComponentResourceKey CrownAnatomic_MarginThickness_StyleResourceKey
        {
            get
            {
                // A new ComponentResourceKey is built on each read. WPF compares these keys by
                // their type and resource ID, so a fresh instance still finds a style declared
                // with the same view model type and group-type value.
                return new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel),
                SiEParameterGroupType.CrownMarginThickness);
            }
        }

        /// <see cref="SiIParameterConfiguration.Inlay_BlockUndercut_StyleResourceKey" />
        public virtual ComponentResourceKey Inlay_BlockUndercut_StyleResourceKey
        {
            get 
            {
                // Same pattern as the crown margin key: the item view model type paired with the
                // inlay undercut group value.
                return new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel),
                SiEParameterGroupType.InlayRemoveUndercuts);
            }
        }

        /// <see cref="SiIParameterConfiguration.Inlay_MarginThickness_StyleResourceKey" />
        public virtual ComponentResourceKey Inlay_MarginThickness_StyleResourceKey
        {
            get 
            {
                // Differs from the crown key only in the group-type value, so the two
                // margin-thickness styles resolve to separate resources.
                return new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel),
                SiEParameterGroupType.InlayMarginThickness);
            }
        }

        /// <see cref="SiIParameterConfiguration.Veneer_MarginThickness_StyleResourceKey" />
        public virtual ComponentResourceKey Veneer_MarginThickness_StyleResourceKey
        {
            get
            {
                // The veneer variant of the same key, again with SiCParameterEditorItemViewModel
                // as the owning type.
                return new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel),
                SiEParameterGroupType.VeneerMarginThickness);
            }
        }

        /// <see cref="SiIParameterConfiguration.GetParameterViewModel" />
        public virtual SiCParameterEditorCompactItemViewModel GetParameterViewModel(SiSParameterValueCompactInfo parameter,
            SiEParameterGroup parameterGroup)
        {
            // The editor kind is chosen from the parameter ID alone; parameterGroup is only passed
            // on to the check-box and list-box view models.
            switch (parameter.m_eParameterID)
            {
                // On/off parameters get a check box; for example, VE_UseWaxup or MA_UseMillingStep
                // ends up here.
                case SiEConfigParameters.CR_BlockUndercuts:
                case SiEConfigParameters.VE_BlockUndercuts:
                case SiEConfigParameters.CR_SmoothMarginLine:
                case SiEConfigParameters.VE_UseGeminiCut:
                case SiEConfigParameters.MA_UseMillingStep:
                case SiEConfigParameters.MA_UseFinishingStep:
                case SiEConfigParameters.CR_ProximalContacts:
                case SiEConfigParameters.CR_TI_Twisting_Bar:
                case SiEConfigParameters.DI_TI_Twisting_Bar:
                case SiEConfigParameters.VE_UseWaxup:
                case SiEConfigParameters.DI_BlockUndercuts:
                case SiEConfigParameters.VE_UseInterferenceFit:
                case SiEConfigParameters.MA_UseMinimumOffset:
                case SiEConfigParameters.IE_UseMillingMargin:
                case SiEConfigParameters.IE_UseSprue:
                case SiEConfigParameters.CLASSIC_UsePassEdgeValue:
                case SiEConfigParameters.CLASSIC_UsePenetrationDepth:
                    return new SiCParameterEditorCompactItemCheckBoxViewModel(parameter, parameterGroup);

                // The DI and VE margin thickness parameters are edited by picking an entry from a
                // list.
                case SiEConfigParameters.DI_MarginThickness:
                case SiEConfigParameters.VE_MarginThickness:
                    return new SiCParameterEditorCompactItemListBoxViewModel(parameter, parameterGroup);

                // CR_MarginThickness gets a list box here, like the DI and VE margin thickness
                // parameters above.
                case SiEConfigParameters.CR_MarginThickness:
                    return new SiCParameterEditorCompactItemListBoxViewModel(parameter, parameterGroup);
            }
            // Any ID not listed above, for example CR_Spacer, falls through to a slider, which is
            // built from the parameter info only and never receives the group.
            return new SiCParameterEditorCompactItemSliderViewModel(parameter);
        }

        /// <see cref="SiIParameterConfiguration.GetUnit" />
        public virtual SiEParameterUnit GetUnit(SiEConfigParameters parameter)
        {
            // Maps the parameter to its display unit in three explicit groups; anything not named
            // falls back to micrometres.
            switch(parameter)
            {
                // unit in degrees
                case SiEConfigParameters.VE_RotationAngleOccusalLimited:
                case SiEConfigParameters.VE_RotationAngleCervicalLimited:
                case SiEConfigParameters.VE_MillGrindingTool:
                case SiEConfigParameters.CR_RotationAngleLimited:
                case SiEConfigParameters.DI_InsertionAngle:
                case SiEConfigParameters.CR_InsertionAngle:
                case SiEConfigParameters.DI_RotationAngleLimited:
                case SiEConfigParameters.CR_MarginLineRelocation:
                case SiEConfigParameters.CR_MarginLineOffset:
                case SiEConfigParameters.VE_RotationAngleOcclusal:
                case SiEConfigParameters.VE_RotationAngleCervical:
                case SiEConfigParameters.INLAY_InsertionHeight:
                case SiEConfigParameters.CR_ToolAngleMesial:
                case SiEConfigParameters.CR_ToolAngleDistal:
                case SiEConfigParameters.CR_ToolAngleBuccal:
                case SiEConfigParameters.CR_ToolAngleLingual:
                case SiEConfigParameters.IE_SprueAngle:
                    return SiEParameterUnit.SiDegree;

                // units in millimeters
                case SiEConfigParameters.MA_MillingApproachMovementInZ:
                case SiEConfigParameters.MA_FinishingApproachMovementInZ:
                case SiEConfigParameters.VE_WidthOfPlan:
                case SiEConfigParameters.VE_WidthOfPlanGemini:
                case SiEConfigParameters.MA_ToolRetractDistance:
                case SiEConfigParameters.MA_ToolApproachDistance:
                case SiEConfigParameters.CR_MinimalThicknessOcclusal:
                case SiEConfigParameters.CR_MinimalThicknessRadial:
                case SiEConfigParameters.DI_MinimalThicknessOcclusal:
                case SiEConfigParameters.DI_MinimalThicknessRadial:
                case SiEConfigParameters.VE_MinimalThickness:
                case SiEConfigParameters.CR_ConnectorWidth:
                case SiEConfigParameters.CR_ConnectorHeight:
                case SiEConfigParameters.VE_ThicknessIncisal:
                case SiEConfigParameters.VE_ThicknessLabial:
                case SiEConfigParameters.VE_ThicknessCervical:
                case SiEConfigParameters.CR_ConnectorDepth:
                case SiEConfigParameters.DI_ThicknessOcclusal:
                case SiEConfigParameters.DI_ThicknessProximal:
                case SiEConfigParameters.DI_ConnectorWidth:
                case SiEConfigParameters.DI_ConnectorHeight:
                case SiEConfigParameters.VE_MinimalThicknessIncisal:
                case SiEConfigParameters.CLASSIC_PassEdgeValue:
                case SiEConfigParameters.CLASSIC_PenetrationDepth:
                    return SiEParameterUnit.SiMillimetre;

                // units in percent
                case SiEConfigParameters.IE_MillingMargin:
                    return SiEParameterUnit.SiPercent;
            }
            // The fallback covers every unlisted parameter, for example CR_Spacer or
            // MA_ToolCorrectionZ. A new enum value without a case here is therefore reported in
            // micrometres.
            return SiEParameterUnit.SiMicroMetre;
        }

        /// <see cref="SiIParameterConfiguration.GetPrecision" />
        public virtual int GetPrecision(SiEConfigParameters parameter)
        {
            // Returns the number of digits after the decimal point. The cases overlap the
            // millimetre group of GetUnit but do not match it. MA_ToolRetractDistance and
            // MA_ToolApproachDistance are millimetres yet get 0 digits. MA_ToolCorrectionX, Y and
            // Z get 2 digits while GetUnit reports them in micrometres.
            switch(parameter)
            {
                // One digit after the decimal point for these thickness, plane-width and
                // Z-approach values.
                case SiEConfigParameters.MA_FinishingApproachMovementInZ:
                case SiEConfigParameters.VE_WidthOfPlan:
                case SiEConfigParameters.VE_WidthOfPlanGemini:
                case SiEConfigParameters.CR_MinimalThicknessOcclusal:
                case SiEConfigParameters.CR_MinimalThicknessRadial:
                case SiEConfigParameters.DI_MinimalThicknessOcclusal:
                case SiEConfigParameters.DI_MinimalThicknessRadial:
                case SiEConfigParameters.VE_ThicknessIncisal:
                case SiEConfigParameters.VE_ThicknessLabial:
                case SiEConfigParameters.VE_ThicknessCervical:
                case SiEConfigParameters.DI_ThicknessOcclusal:
                case SiEConfigParameters.DI_ThicknessProximal:
                case SiEConfigParameters.VE_MinimalThicknessIncisal:
                    return 1;

                // precision with two digits after the comma
                case SiEConfigParameters.MA_MillingApproachMovementInZ:
                case SiEConfigParameters.CR_ConnectorWidth:
                case SiEConfigParameters.CR_ConnectorHeight:
                case SiEConfigParameters.CR_ConnectorDepth:
                case SiEConfigParameters.DI_ConnectorWidth:
                case SiEConfigParameters.DI_ConnectorHeight:
                case SiEConfigParameters.MA_ToolCorrectionZ:
                case SiEConfigParameters.MA_ToolCorrectionX:
                case SiEConfigParameters.MA_ToolCorrectionY:
                case SiEConfigParameters.CLASSIC_PassEdgeValue:
                case SiEConfigParameters.CLASSIC_PenetrationDepth:
                case SiEConfigParameters.VE_MinimalThickness:
                    return 2;

                // Everything else, including every degree parameter and IE_MillingMargin, is shown
                // as a whole number.
                default:
                    return 0;
            }
        }

        /// <see cref="SiIParameterConfiguration.GetIsLockable" />
        public virtual bool GetIsLockable(SiEConfigParameters parameter,
            SiEParameterGroup parameterGroup)
        {
            // Lockability depends on the parameter group for seven parameters, five parameters are
            // lockable in any group, and every other parameter is never lockable.
            switch(parameter)
            {
                case SiEConfigParameters.CR_AxialDimensionA:
                    // Example: CR_AxialDimensionA is lockable in CrownGlazingExpert but not in
                    // CrownTryInExpert, because that group is absent from this list.
                    return parameterGroup == SiEParameterGroup.CrownMillingExpert ||
                        parameterGroup == SiEParameterGroup.CrownMillingSimple ||
                        parameterGroup == SiEParameterGroup.CrownTryInSimple ||
                        parameterGroup == SiEParameterGroup.CrownFinishingExpert ||
                        parameterGroup == SiEParameterGroup.CrownFinishingSimple ||
                        parameterGroup == SiEParameterGroup.CrownGlazingExpert;

                case SiEConfigParameters.CR_CuspalDimensionC:
                    return parameterGroup == SiEParameterGroup.CrownMillingExpert ||
                        parameterGroup == SiEParameterGroup.CrownFinishingExpert ||
                        parameterGroup == SiEParameterGroup.CrownFinishingSimple ||
                        parameterGroup == SiEParameterGroup.CrownGlazingExpert;

                case SiEConfigParameters.CR_CuspalDimensionB:
                    // CR_CuspalDimensionB is lockable only in the simple milling and simple try-in
                    // crown groups; no expert group qualifies.
                    return parameterGroup == SiEParameterGroup.CrownMillingSimple ||
                        parameterGroup == SiEParameterGroup.CrownTryInSimple;

                case SiEConfigParameters.VE_LockAddOn:
                    // VE_LockAddOn and VE_MarginGapAddOn share one set of six crown groups. These
                    // are the only sets here that include CrownTryInExpert, and they leave out
                    // CrownGlazingExpert.
                    return parameterGroup == SiEParameterGroup.CrownMillingExpert ||
                        parameterGroup == SiEParameterGroup.CrownMillingSimple ||
                        parameterGroup == SiEParameterGroup.CrownTryInSimple ||
                        parameterGroup == SiEParameterGroup.CrownTryInExpert ||
                        parameterGroup == SiEParameterGroup.CrownFinishingExpert ||
                        parameterGroup == SiEParameterGroup.CrownFinishingSimple;

                case SiEConfigParameters.VE_MarginGapAddOn:
                    return parameterGroup == SiEParameterGroup.CrownMillingExpert ||
                        parameterGroup == SiEParameterGroup.CrownMillingSimple ||
                        parameterGroup == SiEParameterGroup.CrownTryInSimple ||
                        parameterGroup == SiEParameterGroup.CrownTryInExpert ||
                        parameterGroup == SiEParameterGroup.CrownFinishingExpert ||
                        parameterGroup == SiEParameterGroup.CrownFinishingSimple;

                case SiEConfigParameters.DI_CuspalDimensionD:
                    // Both inlay parameters use the same three inlay groups, so any crown group
                    // yields false for them.
                    return parameterGroup == SiEParameterGroup.InlayMillingExpert ||
                        parameterGroup == SiEParameterGroup.InlayMillingSimple ||
                        parameterGroup == SiEParameterGroup.InlayTryInSimple;

                case SiEConfigParameters.DI_MarginLineOffset:
                    return parameterGroup == SiEParameterGroup.InlayMillingExpert ||
                        parameterGroup == SiEParameterGroup.InlayMillingSimple ||
                        parameterGroup == SiEParameterGroup.InlayTryInSimple;

                // These are lockable in every group, so parameterGroup is not consulted.
                case SiEConfigParameters.VE_CenteringVerticalAxis:
                case SiEConfigParameters.CR_TI_Thickness:
                case SiEConfigParameters.DI_TI_Thickness:
                case SiEConfigParameters.VE_MinimalThickness:
                case SiEConfigParameters.CLASSIC_PenetrationDepth:
                    return true;

                default:
                    // Covers any unlisted parameter, whatever the group.
                    return false;
            }
        }

        /// <see cref="SiIParameterConfiguration.GetTickFrequency" />
        public virtual double GetTickFrequency(SiEConfigParameters parameter)
        {
            // Returns the slider step in the unit that GetUnit reports for the parameter. Each
            // case returns its own literal even where neighbouring cases share a value, so
            // changing one step never changes another.
            switch(parameter)
            {
                // millingOffset
                case SiEConfigParameters.MA_MillingOffsetInX:
                    return 0.01;
                // finishingOffset
                case SiEConfigParameters.MA_FinishingOffsetInX:
                    return 0.01;

                // okklusion CR TI
                case SiEConfigParameters.CR_JawOcclusion:
                    // CR_JawOcclusion and the three DI dimension parameters below share a finer
                    // 0.025 step.
                    return 0.025;
                // okklusion IN TI
                case SiEConfigParameters.DI_AxialDimensionA:
                    return 0.025;
                case SiEConfigParameters.DI_CuspalDimensionB:
                    return 0.025;
                case SiEConfigParameters.DI_CuspalDimensionC:
                    return 0.025;

                // gap extra Inlay Crown
                case SiEConfigParameters.VE_LockAddOn:
                    return 0.1;
                case SiEConfigParameters.VE_MarginGapAddOn:
                    return 0.1;

                // reductionHight axial crown
                case SiEConfigParameters.CR_AxialDimensionA:
                    return 0.01;
                // reductionHight + 1 cuspal crown
                case SiEConfigParameters.CR_CuspalDimensionC:
                    return 0.01;

                case SiEConfigParameters.VE_RotationAngleCervicalLimited:
                    // Example: VE_RotationAngleCervicalLimited is in degrees according to GetUnit
                    // and shown with 0 digits by GetPrecision, so its slider moves from 10 to 15
                    // to 20 degrees.
                    return 5.0;

                case SiEConfigParameters.MA_ApproachMovementInZ:
                    return 1.0;

                case SiEConfigParameters.VE_RotationAngleOccusalLimited:
                    return 5.0;

                case SiEConfigParameters.CR_CuspalDimensionB:
                    return 0.01;

                // gemini depth
                case SiEConfigParameters.VE_GeminiDepth:
                    return 1.0;

                case SiEConfigParameters.CR_MarginLineOffset:
                    return 0.1;

                case SiEConfigParameters.DI_RotationAngleLimited:
                    return 5.0;

                case SiEConfigParameters.DI_InsertionAngle:
                    return 1.0;

                case SiEConfigParameters.CR_InsertionAngle:
                    return 1.0;

                case SiEConfigParameters.VE_OcclusalToolOffset:
                    return 0.1;

                // margin gap Crown
                case SiEConfigParameters.MA_Marginal_Gap:
                    return 0.1;

                case SiEConfigParameters.VE_WaxupThickClearance:
                    return 0.1;

                case SiEConfigParameters.VE_RotationAngleOcclusal:
                    return 5.0;

                case SiEConfigParameters.MA_MillingOffsetInY:
                    return 0.01;

                case SiEConfigParameters.MA_FinishingOffsetInY:
                    return 0.01;

                case SiEConfigParameters.VE_MillGrindingTool:
                    return 5.0;

                case SiEConfigParameters.VE_CenteringVerticalAxis:
                    return 0.01;

                case SiEConfigParameters.DI_PasterHeight:
                    // DI_PasterHeight, CR_PasterHeight and VE_PasterHeight all use a 0.05 step.
                    return 0.05;

                case SiEConfigParameters.DI_WidthOfPlan:
                    return 0.1;

                case SiEConfigParameters.CR_RotationAngleLimited:
                    return 5.0;

                case SiEConfigParameters.DI_FilletDiameter:
                    return 0.1;

                case SiEConfigParameters.CR_PasterHeight:
                    return 0.05;

                case SiEConfigParameters.VE_RotationAngleCervical:
                    return 5.0;

                case SiEConfigParameters.DI_CuspalDimensionD:
                    return 0.1;

                case SiEConfigParameters.DI_MarginLineOffset:
                    return 0.1;

                case SiEConfigParameters.VE_FrictionalLockingFactor:
                    return 0.1;

                case SiEConfigParameters.CR_MarginLineRelocation:
                    return 1.0;

                case SiEConfigParameters.INLAY_BONDING_GAP:
                    return 0.1;

                case SiEConfigParameters.CROWN_BONDING_GAP:
                    return 0.1;

                case SiEConfigParameters.VENEER_BONDING_GAP:
                    return 0.1;

                case SiEConfigParameters.CR_TI_Twisting_Bar_Depth:
                    return 0.1;

                case SiEConfigParameters.DI_TI_Twisting_Bar_Depth:
                    return 0.1;

                case SiEConfigParameters.CR_OcclusalOffset:
                    return 0.01;

                case SiEConfigParameters.DI_OcclusalOffset:
                    return 0.01;

                case SiEConfigParameters.CR_MinimalThickness:
                    return 0.1;

                case SiEConfigParameters.DI_MinimalThickness:
                    return 0.1;

                case SiEConfigParameters.INLAY_InsertionHeight:
                    // INLAY_InsertionHeight moves in half steps, while GetPrecision shows it with
                    // 0 digits.
                    return 0.5;

                case SiEConfigParameters.CR_ProximalContactStrength:
                    return 0.1;

                case SiEConfigParameters.DI_ProximalContactStrength:
                    return 0.1;

                case SiEConfigParameters.VE_ProximalContactStrength:
                    return 0.1;

                case SiEConfigParameters.CR_RadialSpacer:
                    return 0.05;

                case SiEConfigParameters.MA_Minimum_Offset:
                    return 0.1;

                case SiEConfigParameters.MA_ToolRetractDistance:
                    return 1.0;

                case SiEConfigParameters.MA_ToolApproachDistance:
                    return 1.0;

                case SiEConfigParameters.IE_SprueAngle:
                    return 1.0;

                case SiEConfigParameters.CR_ToolAngleMesial:
                    return 1.0;

                case SiEConfigParameters.CR_ToolAngleDistal:
                    return 1.0;

                case SiEConfigParameters.CR_ToolAngleBuccal:
                    return 1.0;

                case SiEConfigParameters.CR_ToolAngleLingual:
                    return 1.0;

                case SiEConfigParameters.IE_SprueDiameter:
                    return 0.1;

                case SiEConfigParameters.IE_SprueLength:
                    return 0.1;

                case SiEConfigParameters.DI_ThicknessOcclusal:
                    return 0.1;

                case SiEConfigParameters.DI_ThicknessProximal:
                    return 0.1;

                case SiEConfigParameters.DI_ConnectorWidth:
                    return 0.1;

                case SiEConfigParameters.DI_ConnectorHeight:
                    return 0.1;

                case SiEConfigParameters.VE_MinimalThickness:
                    // VE_MinimalThickness steps by 0.25 mm, and GetPrecision gives it two digits,
                    // so steps such as 0.50 and 0.75 are shown in full.
                    return 0.25;

                case SiEConfigParameters.CR_Spacer:
                    return 0.01;

                case SiEConfigParameters.MA_ToolCorrectionZ:
                    return 0.05;

                case SiEConfigParameters.VE_Spacer:
                    return 1.0;

                case SiEConfigParameters.CR_ConnectorWidth:
                    // CR_ConnectorWidth is in millimetres, moves in 0.1 steps and is shown with
                    // two digits, so 3.1 is displayed as 3.10.
                    return 0.1;

                case SiEConfigParameters.CR_ConnectorHeight:
                    return 0.1;

                case SiEConfigParameters.VE_ThicknessIncisal:
                    return 0.1;

                case SiEConfigParameters.VE_ThicknessLabial:
                    return 0.1;

                case SiEConfigParameters.VE_ThicknessCervical:
                    return 0.1;

                case SiEConfigParameters.CR_ConnectorDepth:
                    return 0.1;

                case SiEConfigParameters.CLASSIC_PassEdgeValue:
                    return 0.1;

                case SiEConfigParameters.CLASSIC_PenetrationDepth:
                    return 0.1;

                case SiEConfigParameters.VE_WidthOfPlan:
                    return 0.1;

                case SiEConfigParameters.VE_WidthOfPlanGemini:
                    return 0.1;

                case SiEConfigParameters.CR_TI_Thickness:
                    return 0.1;

                case SiEConfigParameters.CR_TI_Offset:
                    return 0.01;

                case SiEConfigParameters.DI_TI_Thickness:
                    return 0.1;

                case SiEConfigParameters.DI_TI_Offset:
                    return 0.1;

                case SiEConfigParameters.CLASSIC_StepDepth:
                    return 0.1;

                case SiEConfigParameters.CLASSIC_PassDistance:
                    return 0.1;

                case SiEConfigParameters.VE_InterferenceFitAddOn:
                    return 0.1;

                case SiEConfigParameters.DI_SlidingPlane2OpeningWidth:
                    return 0.1;

                case SiEConfigParameters.VE_PasterHeight:
                    return 0.05;

                case SiEConfigParameters.DI_SlidingPlane1OpeningWidth:
                    return 0.1;

                case SiEConfigParameters.CLASSIC_LineSpacing:
                    return 1.0;

                case SiEConfigParameters.VE_GeminiOffset:
                    return 1.0;

                case SiEConfigParameters.VE_LockDepth:
                    return 0.1;

                case SiEConfigParameters.CR_AxialDimensionB:
                    return 0.01;

                case SiEConfigParameters.VE_CenteringHorizontalAxis:
                    return 0.01;
            }
            // Parameters not listed, including every check-box parameter from
            // GetParameterViewModel, get a step of 0.001.
            return 0.001;
        }

        /// <see cref="SiIParameterConfiguration.GetIsVisible" />
        public virtual bool GetIsVisible(SiEConfigParameters parameter,
            SiEParameterGroup parameterGroup, bool isInConfig, bool hasExtendedLicense,
            bool isSplitted)
        {
            // Ignores all five arguments, including the license and split flags, so every
            // parameter is reported visible in every group.
            return true;
        }

        /// <see cref="SiIParameterConfiguration.GetSortingIndex" />
        public virtual int GetSortingIndex(SiEConfigParameters parameter)
        {
            // Returns a rank from -2 to 3. All unlisted parameters share 0, so the negative groups
            // rank below them and the positive groups rank above them.
            switch (parameter)
            {
                case SiEConfigParameters.MA_MillingOffsetInY:
                case SiEConfigParameters.MA_MillingOffsetInX:
                case SiEConfigParameters.CR_AxialDimensionB:
                case SiEConfigParameters.CR_TI_Thickness:
                case SiEConfigParameters.MA_ToolRetractDistance:
                case SiEConfigParameters.MA_ToolApproachDistance:
                case SiEConfigParameters.IE_SprueAngle:
                    return -2;

                case SiEConfigParameters.DI_PasterHeight:
                case SiEConfigParameters.MA_FinishingOffsetInY:
                case SiEConfigParameters.MA_FinishingOffsetInX:
                case SiEConfigParameters.DI_TI_Thickness:
                return -1;

                case SiEConfigParameters.CR_AxialDimensionA:
                case SiEConfigParameters.CR_ProximalContacts:
                case SiEConfigParameters.VE_UseWaxup:
                case SiEConfigParameters.CR_MinimalThicknessOcclusal:
                case SiEConfigParameters.CR_MinimalThicknessRadial:
                case SiEConfigParameters.DI_MinimalThicknessOcclusal:
                case SiEConfigParameters.DI_MinimalThicknessRadial:
                case SiEConfigParameters.VE_MinimalThicknessIncisal:
                    return 1;

                case SiEConfigParameters.CR_CuspalDimensionC:
                case SiEConfigParameters.CR_CuspalDimensionB:
                case SiEConfigParameters.CR_TI_Twisting_Bar:
                case SiEConfigParameters.DI_TI_Twisting_Bar:
                    return 2;

                case SiEConfigParameters.VE_RotationAngleCervicalLimited:
                case SiEConfigParameters.VE_MillGrindingTool:
                case SiEConfigParameters.VE_CenteringVerticalAxis:
                case SiEConfigParameters.CR_InsertionAngle:
                case SiEConfigParameters.CR_BlockUndercuts:
                case SiEConfigParameters.CR_SmoothMarginLine:
                case SiEConfigParameters.MA_UseMillingStep:
                case SiEConfigParameters.MA_UseFinishingStep:
                case SiEConfigParameters.IE_UseMillingMargin:
                    return 3;

                default:
                    return 0;
            }
        }

        /// <see cref="SiIParameterConfiguration.CanUseCompactParameters" />
        public virtual bool CanUseCompactParameters()
        {
            // Always false, independent of any parameter or state.
            return false;
        }

        /// <see cref="SiIParameterConfiguration.GetIsQualitativeSlider" />
        public virtual bool GetIsQualitativeSlider(SiEConfigParameters parameter)
        {
            // Exactly four parameters are qualitative. GetQualitativeMinimum and
            // GetQualitativeMaximum return labels only for these same four.
            switch(parameter)
            {
                case SiEConfigParameters.VE_AAxialDimensionA:
                case SiEConfigParameters.VE_AAxialDimensionB:
                case SiEConfigParameters.VE_OCuspalDimensionA:
                case SiEConfigParameters.VE_OCuspalDimensionB:
                    return true;
            }
            return false;
        }

        /// <see cref="SiIParameterConfiguration.GetQualitativeMinimum" />
        public virtual string GetQualitativeMinimum(SiEConfigParameters parameter)
        {
            // Starts empty, so a parameter outside the four qualitative ones gets an empty string
            // rather than null.
            string min = string.Empty;
            switch (parameter)
            {
                case SiEConfigParameters.VE_AAxialDimensionA:
                case SiEConfigParameters.VE_AAxialDimensionB:
                case SiEConfigParameters.VE_OCuspalDimensionB:
                    min = SiCLanguageManager.TranslateString("IDS_Small", "");
                    break;
                case SiEConfigParameters.VE_OCuspalDimensionA:
                    // VE_OCuspalDimensionA uses low/high wording instead of small/large, and the
                    // matching branch in GetQualitativeMaximum keeps the pair consistent.
                    min = SiCLanguageManager.TranslateString("IDS_Low", "");
                    break;
            }
            return min;
        }

        /// <see cref="SiIParameterConfiguration.GetQualitativeMaximum" />
        public virtual string GetQualitativeMaximum(SiEConfigParameters parameter)
        {
            // Mirrors GetQualitativeMinimum case for case, so each qualitative slider gets a
            // matching pair of translated end labels; an unlisted parameter gets an empty string.
            string max = string.Empty;
            switch (parameter)
            {
                case SiEConfigParameters.VE_AAxialDimensionA:
                case SiEConfigParameters.VE_AAxialDimensionB:
                case SiEConfigParameters.VE_OCuspalDimensionB:
                    max = SiCLanguageManager.TranslateString("IDS_Large", "");
                    break;
                case SiEConfigParameters.VE_OCuspalDimensionA:
                    max = SiCLanguageManager.TranslateString("IDS_High", "");
                    break;
            }
            return max;
        }

        /// <see cref="SiIParameterConfiguration.GetShowExpandButtonText" />
        public virtual bool GetShowExpandButtonText(SiEConfigParameters parameter)
        {
            // Returns true for every parameter; the argument is not read.
            return true;
        }

        /// <see cref="SiIParameterConfiguration.SupportsUserPresets" />
        public virtual bool SupportsUserPresets
        {
            get
            {
                // A fixed true with no per-parameter or per-group check.
                return true;
            }
        }
    }
}
