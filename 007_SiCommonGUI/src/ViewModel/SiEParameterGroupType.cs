/*
 * Lists parameter groups as one flat enum whose members set no values of their own, so each number
 * is simply its position, running from Unknown at 0 to PrintingDrainChannelDiameter at 270. Blank
 * lines and comments split the list into related groups, but they have no effect on the numbering,
 * which continues across them without gaps. Several names look alike yet stand for distinct
 * values, so code has to match the exact member it means.
 */
namespace SiCommonGUI.ViewModel
{
    /// <summary>
    /// Because the values are implicit, inserting or removing a member anywhere but the end shifts
    /// every later number; anything that stores, sends or compares these as integers would then
    /// read a different member, while names seen through ToString or Enum.Parse change only when a
    /// member is renamed. The enum has no Flags attribute, so values do not combine: 1 | 2 gives 3,
    /// which is simply CrownMinimalRadialThickness.
    /// </summary>
    public enum SiEParameterGroupType
    {
        /// <summary>
        /// Unknown is 0, so it is also default(SiEParameterGroupType) and the value that any unset
        /// field of this type reads as.
        /// </summary>
        Unknown,
        /// <summary>
        /// Counting from Unknown = 0, the crown block runs from 1 here to 11 at
        /// CrownRemoveUndercuts.
        /// </summary>
        CrownAproximalContactStrength,
        CrownMinimalOcclusalThickness,
        CrownMinimalRadialThickness,
        CrownOcclusalContactStrength,
        CrownDynamicContactStrength,
        CrownOcclusalOffset,
        CrownSpacer,
        CrownMarginThickness,
        /// <summary>
        /// CrownMarginThickness (8) and CrownMarginThicknessCEREC (9) are separate members, and
        /// code that matches one does not match the other.
        /// </summary>
        CrownMarginThicknessCEREC,
        CrownRegardInstrumentGeometrie,
        CrownRemoveUndercuts,

        /// <summary>
        /// The inlay block continues the count without a gap, running from 12 here to 25 at
        /// InlayMarginThicknessCEREC.
        /// </summary>
        InlayAdhesiveGap,
        InlayContactStrengthOcclusal,
        InlayContactStrengthDynamic,
        InlayContactStrengthApproximal,
        /// <summary>
        /// InlayContactStrength is 16, a value of its own beside the occlusal, dynamic and
        /// approximal variants at 13 to 15, and not a combination of them.
        /// </summary>
        InlayContactStrength,
        InlayMinimalRadialThickness,
        InlayMinimalOcclusalThickness,
        InlayOcclusalOffset,
        InlaySpacer,
        InlayRegardInstrumentGeometrie,
        InlayRemoveUndercuts,
        InlayRemoveUndercutsReiss,
        InlayMarginThickness,
        InlayMarginThicknessCEREC,

        /// <summary>
        /// The veneer members take 26 to 34.
        /// </summary>
        VeneerMinimalThickness,
        VeneerOcclusalOffset,
        VeneerSpacer,
        VeneerMarginThickness,
        VeneerMarginThicknessCEREC,
        VeneerMarginRampWidth,
        VeneerMarginRampAngle,
        VeneerRegardInstrumentGeometrie,
        VeneerRemoveUndercuts,

        /// <summary>
        /// AnteriorBiogenericPreselection (35) and PosteriorBiogenericPreselection (36) are
        /// distinct from BiogenericPreselectionAnterior (105) and BiogenericPreselectionPosterior
        /// (106) further down; a switch or lookup keyed on one pair does not see the other.
        /// </summary>
        AnteriorBiogenericPreselection,
        PosteriorBiogenericPreselection,
        UseHorizontalConnector,
        RestorationDistance,
        CrossSectionDiameter,

        /// <summary>
        /// BasePlateDiameterExpansion is 40 and has no tie to BasePlateHeight (264) or
        /// BasePlateAngle (265) near the end.
        /// </summary>
        BasePlateDiameterExpansion,

        /// <summary>
        /// The printing support members take 41 to 46.
        /// </summary>
        PrintingSupportMaximumThickness,
        PrintingSupportMinimumThickness,
        SupportQualityThreshold,
        PrintingsCreateSupportsAlgorithm,
        PrintingAutoOrientationStrategy,
        SupportTipSphere,

        /// <summary>
        /// The anatomic abutment members take 47 to 53, and the framework abutment members below
        /// take 54 to 60.
        /// </summary>
        AbutmentAnatomicOcclusalMillingOffset,
        AbutmentAnatomicAproximalContactStrength,
        AbutmentAnatomicOcclusalContactStrength,
        AbutmentAnatomicDynamicContactStrength,
        AbutmentAnatomicMinimalThicknessOcclusal,
        AbutmentAnatomicMinimalThicknessRadial,
        AbutmentAnatomicGingivalPlacementPressure,

        AbutmentFrameworkMinimalThicknessOcclusal,
        AbutmentFrameworkMinimalThicknessRadial,
        AbutmentFrameworkGingivalPlacementPressure,
        AbutmentFrameworkShoulderWidth,
        AbutmentFrameworkTelescopeAngle,
        AbutmentFrameworkHeight,
        AbutmentFrameworkReducedToothGeo,

        AbutmentImplantSpacer,

        /// <summary>
        /// After AbutmentImplantSpacer at 61, the crown framework block runs from 62 to 69.
        /// </summary>
        CrownFrameworkMarginThickness,
        CrownFrameworkMinimalThicknessOcclusal,
        CrownFrameworkMinimalThicknessRadial,
        CrownFrameworkSpacer,
        CrownFrameworkSpacerOcclusal,
        CrownFrameworkSpacerRadial,
        CrownFrameworkRemoveUndercuts,
        CrownFrameworkRegardInstrumentGeometrie,

        /// <summary>
        /// The telescope crown block runs from 70 to 81.
        /// </summary>
        CrownTelescopeOcclusalShoulderWidth,
        CrownTelescopeRegardInstrumentGeometrie,
        CrownTelescopeRemoveUndercuts,
        CrownTelescopeSpacer,
        CrownTelescopeSpacerOcclusal,
        CrownTelescopeSpacerRadial,
        CrownTelescopeCervicalShoulderWidth,
        CrownTelescopeMinimalThicknessRadial,
        CrownTelescopeAngle,
        CrownTelescopeMinimalThicknessOcclusal,
        CrownTelescopeHeight,
        CrownTelescopeMarginThickness,

        /// <summary>
        /// The attachment members take 82 to 90, and the bar members that follow take 91 to 97.
        /// </summary>
        AttachmentSpacerValue,                  
        AttachmentShoulderOffset,               
        AttachmentShoulder,                     
        AttachmentHeight,                       
        AttachmentGingivaDistance,              
        AttachmentGingivaAdaption,              
        AttachmentDiameter,                     
        AttachmentBridgeWidth,                  
        AttachmentBridgeLength,

        BarHeight,
        BarWidth,
        BarConeAngle,
        BarInterdentalSpace,
        BarSmoothing,
        BarStraightSegment,
        BarAdaptEnds,

        PonticFrameworkLingualOpeningAngle, 
        PonticFrameworkGingivalSpacing,     

        /// <summary>
        /// The anatomic pontic members run from 100 to 107, after the two framework pontic members
        /// at 98 and 99.
        /// </summary>
        PonticAnatomicOcclusalContact,      
        PonticAnatomicDynamicContact,       
        PonticAnatomicApproxContact,        
        PonticAnatomicGingivalSpacing,     
        PonticAnatomicLingualOpeningAngle, 
        /// <summary>
        /// These use the same words as the earlier preselection pair in a different order; they are
        /// 105 and 106.
        /// </summary>
        BiogenericPreselectionAnterior,
        BiogenericPreselectionPosterior,
        GingivalDepth,

        //============== Some more TZ Parameters ============================
        AbutmentBottomLayerMinimalThicknessOcclusal,
        /// <summary>
        /// AbutmentBottomLayerMinimalThicknessOcclusal, just above, is 108, so this member is 109;
        /// the long run that follows has no breaks and ends at TemplateToolDiameter with 205.
        /// </summary>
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
        CrownBottomLayerSpacerOcclusal,
        CrownBottomLayerSpacerRadial,
        CrownTopLayerSpacer,
        CrownTopLayerSpacerOcclusal,
        CrownTopLayerSpacerRadial,
        CrownSpacerOcclusal,
        CrownSpacerRadial,
        CrownBottomLayerTelescopeAngle,
        PonticBottomLayerTelescopeAngle,
        /// <summary>
        /// ModelBaseplatePinDiameter is 136, and the model baseplate, cave, dimension, ditching,
        /// label, bridge and stacking members count on from here.
        /// </summary>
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
        CrownTopLayerAproximalContactStrength,
        CrownTopLayerOcclusalContactStrength,
        CrownTopLayerDynamicContactStrength,
        CrownBottomLayerMarginThickness,
        PonticBottomLayerLingualOpeningAngle,
        ModelSegmentationCutWidth,
        AbutmentBottomLayerGingivalPlacementPressure,
        /// <summary>
        /// VirtualArticulatorArms is 181, and the articulator members run to 192.
        /// </summary>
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
        VirtualArticulatorSafetyFunction,
        VirtualArticulatorIncludeRestorations,
        /// <summary>
        /// NestingRondeWall is 193; NestingRobustness in this group is 198.
        /// </summary>
        NestingRondeWall,
        NestingBlockWallSide,
        NestingBlockWallTop,
        NestingConnectorsXY,
        NestingConnectorTaperingWidth,
        NestingRobustness,
        NestingSpider,
        CCTCamHeaterTemperature,
        TemplateThickness,
        TemplateThicknessMin,
        TemplateSpacer,
        TemplateMilledBottom,
        TemplateToolDiameter,

        /// <summary>
        /// The gingiva members take 206 to 214; GingivaSmoothPalatinum (214) is a different value
        /// from DentureGingivaSmoothPalatinum (250).
        /// </summary>
        GingivaCleaningSpacer,
        GingivaSpacer,
        GingivaImplantSpacer,
        GingivaMinimalThickness,
        GingivaMarginThickness,
        GingivaRegardInstrumentGeometrie,
        GingivaRemoveUndercuts,
        GingivaTelescopeAngle,
        GingivaSmoothPalatinum,

        CavityIdeal,
        CavityTolerance,

        /// <summary>
        /// The bushing and spoon members run from 217 here to 233 at BushingTopToImplantTip.
        /// </summary>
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
        /// UseNestingRobustness (234) is a separate member from NestingRobustness (198), not a flag
        /// on it.
        /// </summary>
        UseNestingRobustness,
        UseNestingOptionSpidernet,
        NestingConnectorSize,
        NestingSideRemainingDisc,
        NestingUpperRemainingBloc,
        NestingSideRemainingBloc,

        SinterSupportThickness,

        /// <summary>
        /// After SinterSupportThickness at 240, the ramp members take 241 to 244, and
        /// PushOffOutsideBaseline is 245.
        /// </summary>
        CrownMarginRampThickness,
        CrownMarginRampAngle,
        InlayWallRampThickness,
        InlayMinimalWallRampAngle,

        PushOffOutsideBaseline,


        //Adhesive Bar
        BarAbutmentAnatomicMinimalThicknessOcclusal,                                                              
        /// <summary>
        /// BarAbutmentAnatomicMinimalThicknessOcclusal, just above, is 246, so this member is 247;
        /// the adhesive bar block ends at 249.
        /// </summary>
        BarAbutmentAnatomicMinimalThicknessRadial,                                                                
        BarAbutmentAnatomicGingivalPlacementPressure,                                                             
        BarAbutmentAbutmentFrameworkTelescopeAngle,                                                               

        //Denture
        DentureGingivaSmoothPalatinum,
        /// <summary>
        /// DentureGingivaSmoothPalatinum, just above, is 250; the denture block runs from 251 here
        /// to 260.
        /// </summary>
        DentureGingivaMinimalThickness,          
        DentureBasePocketSpacer,                 
        DentureBaseMinimalThicknessBelowPocket,  
        DentureToothTopLayerMinimalInsertionDepth,
        DentureToothTopLayerInsertionAngle,      
        DentureBaseBlockOutPocket,               
        DentureBaseExpandPocketBorder,           
        DentureToothOcclusalContactStrength,     
        DentureToothDynamicContactStrength,      
        DentureToothAproximalContactStrength,    

        //Solid Model
        SolidModelBaseHeight,                   
        /// <summary>
        /// SolidModelBaseHeight, just above, is 261, so this member is 262.
        /// </summary>
        SolidModelCarveOut,                      
        SolidModelWallThickness,                 
        BasePlateHeight,
        BasePlateAngle,
        SupportToRestoration,
        SupportPillarPyramidLength,
        SupportPillarMinimumOverhangAngle,
        SupportPillarMinimumHeight,
        /// <summary>
        /// PrintingDrainChannelDiameter is the last member, at 270, so appending new members after
        /// it is the only change that leaves every existing number unchanged.
        /// </summary>
        PrintingDrainChannelDiameter,

    };
}
