/*
 * Enumerates parameter groups for crown, inlay, veneer, abutment, bar, pontic, gingiva, model,
 * articulator, nesting, template and bushing settings as one implicitly numbered enum. No member
 * has an explicit value, so Unknown is 0 and each later member is one more than the one before it,
 * whatever comment heading it sits under. Any code that stores or compares these values as
 * integers depends on that order. Appending new members after the last one keeps every existing
 * number unchanged.
 */
using System.Resources;

using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.Config
{
    /// <summary>
    /// With no base type given the values are int; casting an int outside the declared range still
    /// compiles and yields an unnamed value, for which Enum.IsDefined returns false.
    /// </summary>
    public enum SiEParameterGroupType
    {
        /// <summary>
        /// Unknown is 0, so default(SiEParameterGroupType) and a freshly allocated field both read
        /// as Unknown.
        /// </summary>
        Unknown,

        // Crown
        CrownAproximalContactStrength,
        /// <summary>
        /// CrownAproximalContactStrength above is 1, so this member is 2.
        /// </summary>
        CrownMinimalOcclusalThickness,
        CrownMinimalRadialThickness,
        CrownOcclusalContactStrength,
        CrownDynamicContactStrength,
        CrownOcclusalOffset,
        CrownSpacer,
        CrownMarginThickness,
        CrownRegardInstrumentGeometrie,
        /// <summary>
        /// Ends the Crown block at 10; the Inlay block then starts at 11 with InlayAdhesiveGap.
        /// </summary>
        CrownRemoveUndercuts,

        // Inlay
        InlayAdhesiveGap,
        /// <summary>
        /// The inlay contact strengths run 12 for occlusal, 13 for dynamic and 14 for approximal.
        /// </summary>
        InlayContactStrengthOcclusal,
        InlayContactStrengthDynamic,
        InlayContactStrengthApproximal,
        /// <summary>
        /// InlayContactStrength, value 15, is a member of its own, apart from the three variants at
        /// 12 to 14.
        /// </summary>
        InlayContactStrength,
        InlayMinimalRadialThickness,
        InlayMinimalOcclusalThickness,
        InlayOcclusalOffset,
        InlaySpacer,
        InlayMarginThickness,
        InlayRegardInstrumentGeometrie,
        InlayRemoveUndercuts,

        // Veneer
        VeneerMinimalThickness,
        VeneerOcclusalOffset,
        VeneerSpacer,
        VeneerMarginThickness,
        VeneerRegardInstrumentGeometrie,
        VeneerRemoveUndercuts,

        // Restoration Designer - ITT & PRO
        AnteriorBiogenericPreselection,
        /// <summary>
        /// PosteriorBiogenericPreselection is 30 and is distinct from
        /// BiogenericPreselectionPosterior further down; no two names here share a value.
        /// </summary>
        PosteriorBiogenericPreselection,
        UseHorizontalConnector,
        RestorationDistance,
        CrossSectionDiameter,
        BasePlateHeight,
        BasePlateAngle,
        BasePlateDiameterExpansion,
        PrintingSupportMaximumThickness,
        PrintingSupportMinimumThickness,
        SupportQualityThreshold,
        SupportToRestoration,
        SupportPillarPyramidLength,
        SupportPillarMinimumOverhangAngle,
        SupportPillarMinimumHeight,
        PrintingDrainChannelDiameter,
        PrintingsCreateSupportsAlgorithm,
        /// <summary>
        /// Ends the printing entries at 46.
        /// </summary>
        PrintingAutoOrientationStrategy,

        /// <summary>
        /// The nesting entries from here through NestingSideRemainingBloc take 47 to 52; they have
        /// no heading and are separate from the later Nesting block, for example
        /// UseNestingRobustness here against NestingRobustness there.
        /// </summary>
        UseNestingRobustness,
        UseNestingOptionSpidernet,
        NestingConnectorSize,
        NestingSideRemainingDisc,
        NestingUpperRemainingBloc,
        NestingSideRemainingBloc,

        // Abutment Anatomic
        AbutmentAnatomicOcclusalMillingOffset,
        AbutmentAnatomicAproximalContactStrength,
        AbutmentAnatomicOcclusalContactStrength,
        AbutmentAnatomicDynamicContactStrength,
        AbutmentAnatomicMinimalThicknessOcclusal,
        AbutmentAnatomicMinimalThicknessRadial,
        AbutmentAnatomicGingivalPlacementPressure,

        // Abutment Framework
        AbutmentFrameworkMinimalThicknessOcclusal,
        AbutmentFrameworkMinimalThicknessRadial,
        AbutmentFrameworkGingivalPlacementPressure,
        AbutmentFrameworkShoulderWidth,
        AbutmentFrameworkTelescopeAngle,
        AbutmentFrameworkHeight,
        AbutmentFrameworkReducedToothGeo,

        // Framwork Crown
        CrownFrameworkMarginThickness,
        CrownFrameworkMinimalThicknessOcclusal,
        CrownFrameworkMinimalThicknessRadial,
        CrownFrameworkSpacer,
        CrownFrameworkRemoveUndercuts,
        CrownFrameworkRegardInstrumentGeometrie,

        // Telescope Crown
        CrownTelescopeOcclusalShoulderWidth,
        CrownTelescopeRegardInstrumentGeometrie,
        CrownTelescopeRemoveUndercuts,
        CrownTelescopeSpacer,
        CrownTelescopeCervicalShoulderWidth,
        CrownTelescopeMinimalThicknessRadial,
        CrownTelescopeAngle,
        CrownTelescopeMinimalThicknessOcclusal,
        CrownTelescopeHeight,
        CrownTelescopeMarginThickness,

        // Attachment
        AttachmentSpacerValue,
        AttachmentShoulderOffset,
        AttachmentShoulder,
        AttachmentHeight,
        AttachmentGingivaDistance,
        AttachmentGingivaAdaption,
        AttachmentDiameter,
        AttachmentBridgeWidth,
        AttachmentBridgeLength,

        // Bar
        BarHeight,
        BarWidth,
        BarConeAngle,
        BarInterdentalSpace,
        BarSmoothing,
        BarStraightSegment,
        BarAdaptEnds,

        // Pontic
        PonticFrameworkLingualOpeningAngle,
        PonticFrameworkGingivalSpacing,
        PonticAnatomicOcclusalContact,
        PonticAnatomicDynamicContact,
        PonticAnatomicApproxContact,
        PonticAnatomicGingivalSpacing,
        PonticAnatomicLingualOpeningAngle,

        // Biogeneric Preselection - ITT & PRO
        BiogenericPreselectionAnterior,
        /// <summary>
        /// BiogenericPreselectionAnterior and this member repeat the earlier preselection pair with
        /// the words swapped, and each pair keeps its own numbers.
        /// </summary>
        BiogenericPreselectionPosterior,

        // Gingiva
        GingivalDepth,

        // Combination Crown
        AbutmentBottomLayerMinimalThicknessOcclusal,
        AbutmentBottomLayerMinimalThicknessRadial,
        AbutmentBottomLayerShoulderWidth,
        AbutmentBottomLayerTelescopeAngle,
        AbutmentBottomLayerHeight,
        AbutmentBottomLayerReducedToothGeo,
        AbutmentHasPlainOcclusion,
        AbutmentAdhesiveCapSpacer,
        AbutmentAdhesiveCapMarginThickness,
        CrownTopLayerMinimalOcclusalThickness,
        CrownTopLayerMinimalRadialThickness,
        CrownBottomLayerMinimalThicknessOcclusal,
        CrownBottomLayerMinimalThicknessRadial,
        CrownBottomLayerRegardInstrumentGeometrie,
        CrownTopLayerOcclusalOffset,
        CrownTopLayerRegardInstrumentGeometrie,
        CrownTopLayerRemoveUndercuts,
        CrownBottomLayerRemoveUndercuts,
        CrownBottomLayerSpacer,
        CrownTopLayerSpacer,

        /// <summary>
        /// A blank line alone separates these telescope angle entries from the Combination Crown
        /// group; the numbering continues without a break.
        /// </summary>
        CrownBottomLayerTelescopeAngle,
        PonticBottomLayerTelescopeAngle,

        // Gingiva - ITI
        GingivaCleaningSpacer,
        GingivaSpacer,
        GingivaImplantSpacer,
        GingivaMinimalThickness,
        GingivaMarginThickness,
        GingivaRegardInstrumentGeometrie,
        GingivaRemoveUndercuts,
        GingivaTelescopeAngle,
        GingivaSmoothPalatinum,

        //Model
        ModelBaseplatePinDiameter,
        ModelBaseplatePinSpacing,
        ModelBaseplatePinLength,
        ModelBaseplateDistance,
        ModelBaseplateOcclusalSpace,
        ModelCaveEnabled,
        ModelCaveOcclusalThickness,
        ModelCaveLateralThickness,
        ModelCaveAllowFullJaws,
        ModelDimensionHeightMax,
        ModelDimensionHeightMin,
        ModelDimensionWidthMax,
        ModelLateralSpace,
        /// <summary>
        /// PonticBottomLayerGingivalSpacing sits among the Model members; its number comes from
        /// this position, not from the pontic or layer entries.
        /// </summary>
        PonticBottomLayerGingivalSpacing,
        ModelDitchingAngle,
        ModelDitchingHeightMin,
        ModelDitchingHeightMax,
        ModelDitchingContractionHeight,
        ModelDitchingContractionStrength,
        ModelOrientationTiltAngleMax,
        ModelSegmentationSafety,
        ModelAssertMinimumBuildAngle,
        ModelMinimumBuildAngle,
        ModelBaseplatePinSafety,
        ModelBottomLabelEnabled,
        ModelBottomLabelDepth,
        ModelBottomLabelHeight,
        ModelBottomLabelSafety,
        ModelSideLabelEnabled,
        ModelSideLabelThickness,
        ModelSideLabelHeight,
        ModelBridgeDivergationAngle,
        ModelBridgeFreeLength,
        ModelBridgePinThickness,
        ModelBridgeLabelThickness,
        ModelStackingInterSegmentClearance,
        ModelStackingExportUnditched,
        ModelStackingExportStacked,
        /// <summary>
        /// The layer parameters listed here continue the sequence after ModelStackingExportStacked,
        /// so their numbers are higher than those of every Model member declared before them.
        /// </summary>
        CrownTopLayerAproximalContactStrength,
        CrownTopLayerOcclusalContactStrength,
        CrownTopLayerDynamicContactStrength,
        CrownBottomLayerMarginThickness,
        PonticBottomLayerLingualOpeningAngle,
        ModelSegmentationCutWidth,
        AbutmentBottomLayerGingivalPlacementPressure,

        //VirtualArticulator
        VirtualArticulatorArms,
        VirtualArticulatorBase,
        VirtualArticulatorHeight,
        VirtualArticulatorSagitalLeft,
        VirtualArticulatorSagitalRight,
        VirtualArticulatorBennetLeft,
        VirtualArticulatorBennetRight,
        VirtualArticulatorBennetSideShiftLeft,
        VirtualArticulatorBennetSideShiftRight,
        VirtualArticulatorBalkwill,
        VirtualArticulatorIncludeRestorations,

        // Nesting
        NestingRondeWall,
        NestingBlockWallSide,
        NestingBlockWallTop,
        NestingConnectorsXY,
        NestingConnectorTaperingWidth,
        /// <summary>
        /// NestingRobustness has a value separate from UseNestingRobustness at 47.
        /// </summary>
        NestingRobustness,
        NestingSpider,

        //Common
        CCTCamHeaterTemperature,

        //Templates
        TemplateThickness,
        TemplateThicknessMin,
        TemplateSpacer,
        TemplateMilledBottom,
        TemplateToolDiameter,

        // Bushing - ITI
        UseBushing,
        BushingHeight,
        BushingDiameter,
        BushingInnerDiameter,
        BushingLipDiameter,
        BushingLipHeight,
        BushingGlueSafetyDistance,
        BushingGuideThickness,
        SpoonHeadDiameter,
        SpoonBushingDiameter,
        SpoonBushingHeight,
        SpoonHeadHeightEvvovik,
        SpoonHeadHeightManufacturer,

        UseEvvovikDrillKey,
        DrillLength,
        BushingTipToImplantTop,
        BushingTopToImplantTip,

        /// <summary>
        /// CavityIdeal and CavityTolerance follow the drill entries directly; blank lines between
        /// entries have no effect on the numbers.
        /// </summary>
        CavityIdeal,
        CavityTolerance,

        SinterSupportThickness,

        /// <summary>
        /// The bar abutment parameters reuse abutment names with a Bar prefix but get new numbers
        /// of their own, so they never equal any AbutmentAnatomic or AbutmentFramework value.
        /// </summary>
        BarAbutmentAnatomicMinimalThicknessOcclusal,
        BarAbutmentAnatomicMinimalThicknessRadial,
        BarAbutmentAnatomicGingivalPlacementPressure,
        /// <summary>
        /// Last member, with no trailing comma; a member added after it needs a comma here and
        /// takes the next number.
        /// </summary>
        BarAbutmentAbutmentFrameworkTelescopeAngle

    }

}
