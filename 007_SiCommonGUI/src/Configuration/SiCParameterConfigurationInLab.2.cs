/*
 * InLab overrides of the parameter editor configuration. Three getters point the crown, inlay and
 * veneer margin-thickness editors at style resources keyed by a parameter-group value.
 * GetIsVisible filters which SiEConfigParameters entries appear by testing, in order, two fixed
 * parameter sets: a small set whose visibility follows isInConfig, then a large set that is never
 * shown. Any parameter in neither set is visible. The class holds no state, so it gives the same
 * answers for every instance and call.
 */
namespace SiCommonGUI.Configuration {

  using System.Windows;

  using VelleVan.Consts;

  using SiCommonGUI.ViewModel;

  /// <summary>
  /// This class has no fields. Every member computes its answer from its arguments or from
  /// constants, so one instance can be shared and its members called in any order. Members not
  /// overridden here keep the behaviour of SiCParameterConfigurationDefault.
  /// </summary>
  internal class SiCParameterConfigurationInLab : SiCParameterConfigurationDefault {



    /// <summary>
    /// Resource key for the style of the anatomic crown margin-thickness editor. The key pairs
    /// typeof(SiCParameterEditorItemViewModel), which tells WPF which assembly holds the resource,
    /// with a SiEParameterGroupType value as the resource id. The editor receives whatever style is
    /// registered under exactly this pair.
    /// </summary>
    public override ComponentResourceKey CrownAnatomic_MarginThickness_StyleResourceKey {
      // A new key object is built on every read. WPF compares ComponentResourceKey instances by
      // type and resource id, so each new instance still finds the same resource as the one
      // before, and no cached key is needed.
      get { return new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginThicknessCEREC); }
    }



    /// <summary>
    /// Same scheme as the crown key, but for the inlay margin-thickness editor; only the group
    /// value used as the resource id differs.
    /// </summary>
    public override ComponentResourceKey Inlay_MarginThickness_StyleResourceKey {
      // Each key is built on its own, so changing the group value here changes which style the
      // inlay editor gets without touching the crown or veneer editors.
      get { return new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayMarginThicknessCEREC); }
    }



    /// <summary>
    /// Veneer counterpart of the two keys above, again keyed on the editor item view-model type.
    /// </summary>
    public override ComponentResourceKey Veneer_MarginThickness_StyleResourceKey {
      // Example: two reads of this property return different key objects that still compare equal,
      // because the type and the resource id are the same both times.
      get { return new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerMarginThicknessCEREC); }
    }



    /// <summary>
    /// Decides whether a parameter editor entry is shown, based on which of two fixed sets the
    /// parameter belongs to, tested in order. A match in the first set returns !isInConfig, a match
    /// in the second returns false, and anything else returns true. Worked cases: ToothDitch with
    /// isInConfig true gives false, and with isInConfig false gives true. BevelDepth gives false
    /// for every combination of flags. A parameter in neither set gives true for every combination
    /// of flags.
    /// </summary>
    public override bool GetIsVisible(SiEConfigParameters parameter, SiEParameterGroup parameterGroup, bool isInConfig, bool hasExtendedLicense, bool isSplitted) {
      // This set holds eight parameters covering distances, slider, ditch, spacing and next-tooth
      // reduction, and their visibility follows isInConfig. Because this test runs first, a value
      // added to both this set and the later one would follow this rule instead of being hidden.
      // Each value is compared with ==, so every new entry needs its own clause.
      if (parameter == SiEConfigParameters.MinDistToCrownEdge || parameter == SiEConfigParameters.MinDistToPreparationMargin || parameter == SiEConfigParameters.MinimumDistanceToTooth ||
          parameter == SiEConfigParameters.SliderGingivaLength || parameter == SiEConfigParameters.ToothDitch ||
          parameter == SiEConfigParameters.SpacingForCrownsAndBridges || parameter == SiEConfigParameters.NextToothReductionMaximum || parameter == SiEConfigParameters.NextToothReductionMinimum) {
        // Returns the inverse of isInConfig. These parameters are hidden when isInConfig is true
        // and shown when it is false; for example, MinDistToCrownEdge with isInConfig false
        // returns true.
        return !isInConfig;
      }
      // This large set holds the parameters this configuration never shows: a match returns false
      // without looking at isInConfig or the other arguments. The || chain stops at the first
      // match, so the order of clauses has no effect on the result; only membership matters. To
      // hide another parameter, add a clause here. To make one visible, remove its clause; it then
      // reaches the final return true unless it is also in the first set.
      if (parameter == SiEConfigParameters.AdjustToothImpression1 || parameter == SiEConfigParameters.AdjustToothImpression2 ||
          parameter == SiEConfigParameters.AlwaysZero || parameter == SiEConfigParameters.AnalysisAnatomyChewingAdjacent || parameter == SiEConfigParameters.AnchorPointDistance || parameter == SiEConfigParameters.AnchorUndercutExtension ||
          parameter == SiEConfigParameters.ArchDisplace || parameter == SiEConfigParameters.ArchDisplaceReference ||
          parameter == SiEConfigParameters.AreaToFrontJaw || parameter == SiEConfigParameters.BasisExtMaximumStable || parameter == SiEConfigParameters.BasisExtensionMaximum ||
          parameter == SiEConfigParameters.BasisExtensionMinimum || parameter == SiEConfigParameters.BasisExtentsion || parameter == SiEConfigParameters.BevelDepth ||
          parameter == SiEConfigParameters.BevelThreshold || parameter == SiEConfigParameters.BevelWidth || parameter == SiEConfigParameters.BreakHelpObstructed ||
          parameter == SiEConfigParameters.BridgeColorDistributionChewingSurface || parameter == SiEConfigParameters.BridgeColorDistributionCervicalMargin || parameter == SiEConfigParameters.ColorLabWork ||
          parameter == SiEConfigParameters.ColorSimulation || parameter == SiEConfigParameters.Cut3DAlignA || parameter == SiEConfigParameters.Cut3DAlign2 ||
          parameter == SiEConfigParameters.Cut3DAlign3 || parameter == SiEConfigParameters.Cut3DTableHeight || parameter == SiEConfigParameters.Cut3DMagicWand ||
          parameter == SiEConfigParameters.Cut3DMagicWandBridge || parameter == SiEConfigParameters.CutEmax || parameter == SiEConfigParameters.CutPMMA ||
          parameter == SiEConfigParameters.CutVita || parameter == SiEConfigParameters.CutIPSe_maxCAD || parameter == SiEConfigParameters.CutIPSe_maxCADCrystallized ||
          parameter == SiEConfigParameters.CutVititill || parameter == SiEConfigParameters.CutZircon || parameter == SiEConfigParameters.DarkImprovements ||
          parameter == SiEConfigParameters.DependenciesSimulation || parameter == SiEConfigParameters.DetailsOffset || parameter == SiEConfigParameters.DissolveContactAdmission ||
          parameter == SiEConfigParameters.DistanceCervicalMargin || parameter == SiEConfigParameters.DistanceEmaxProvisionalLP || parameter == SiEConfigParameters.DownscalingLimit ||
          parameter == SiEConfigParameters.DrillChannelSize || parameter == SiEConfigParameters.DrillTypeGrind || parameter == SiEConfigParameters.DrillTypeMill ||
          parameter == SiEConfigParameters.EasySplitMaxMovement || parameter == SiEConfigParameters.EasySplitMaxAngle || parameter == SiEConfigParameters.EasySplitWarnMovement ||
          parameter == SiEConfigParameters.EasySplitWarnAngle || parameter == SiEConfigParameters.EmaxBridgetKeep || parameter == SiEConfigParameters.EmaxCadMaxWidth ||
          parameter == SiEConfigParameters.EmaxCrystallisationSimulation || parameter == SiEConfigParameters.EmaxMargThickInlays || parameter == SiEConfigParameters.EmaxMargThickCrowns ||
          parameter == SiEConfigParameters.EmaxMargThickVeneers || parameter == SiEConfigParameters.EmaxStandardBlockWidth || parameter == SiEConfigParameters.BreakLine ||
          parameter == SiEConfigParameters.EmergenceProfileDistribution || parameter == SiEConfigParameters.EmergenceProfileHeight || parameter == SiEConfigParameters.EmergenceProfileShifting ||
          parameter == SiEConfigParameters.EmergenceProfileSwelling || parameter == SiEConfigParameters.EmergenceWhiteSpotLimitHeight || parameter == SiEConfigParameters.EmptyWarning ||
          parameter == SiEConfigParameters.EnableCEGUI || parameter == SiEConfigParameters.ExistingCrownMinimumAxialHeight || parameter == SiEConfigParameters.ExistingCrownMinimumChewSurfacetHeight ||
          parameter == SiEConfigParameters.ExternalDash || parameter == SiEConfigParameters.FrenzelsMaxMetalDepth || parameter == SiEConfigParameters.FrenzelsMaxDrillDepth ||
          parameter == SiEConfigParameters.FrenzelsMinExteriorMillingDepth || parameter == SiEConfigParameters.FrenzelsMargin || parameter == SiEConfigParameters.FrenzelsMargin2 ||
          parameter == SiEConfigParameters.FrenzelsMinPrepConnection || parameter == SiEConfigParameters.FrenzelsMinMetalDepth || parameter == SiEConfigParameters.FrenzelsMinMetalDepthBridge ||
          parameter == SiEConfigParameters.FrenzelsMinMetalTipThickness || parameter == SiEConfigParameters.FrenzelsMinMetaThickness || parameter == SiEConfigParameters.FrenzelsMinMetalWidth ||
          parameter == SiEConfigParameters.FrenzelsMinMetalWidthEmax || parameter == SiEConfigParameters.FrenzelsMinMetalWidthBridge || parameter == SiEConfigParameters.FrenzelsRadius ||
          parameter == SiEConfigParameters.FrenzelsRadius1 || parameter == SiEConfigParameters.FrenzelsRadius2 || parameter == SiEConfigParameters.FrenzelsRadius3 || parameter == SiEConfigParameters.FrenzelsRadius4 ||
          parameter == SiEConfigParameters.FrenzelsMaxEdgeWidenDepth || parameter == SiEConfigParameters.GearPosY || parameter == SiEConfigParameters.GenerateAlignmentBeforeMilling ||
          parameter == SiEConfigParameters.GenerateStartMillingProcedure || parameter == SiEConfigParameters.GingivalMarginPreferred || parameter == SiEConfigParameters.HaveGearMove ||
          parameter == SiEConfigParameters.IPSConnectTech || parameter == SiEConfigParameters.IncludeDentalink || parameter == SiEConfigParameters.DelayTime ||
          parameter == SiEConfigParameters.ArchImagingUnitAcknowledge || parameter == SiEConfigParameters.ArchImagingUnitSimulate || parameter == SiEConfigParameters.InlayConfigReset ||
          parameter == SiEConfigParameters.InlayMaxGlass || parameter == SiEConfigParameters.InlayMaxGlassForWideInlay || parameter == SiEConfigParameters.InlayMinGlass ||
          parameter == SiEConfigParameters.CerecInLabBOGAreaMin || parameter == SiEConfigParameters.InxightCemRatio1 || parameter == SiEConfigParameters.InxightCemRatio2 || parameter == SiEConfigParameters.InxightCemRatio3 ||
          parameter == SiEConfigParameters.InxightCemRatio4 || parameter == SiEConfigParameters.InxightCemRatio5 || parameter == SiEConfigParameters.InxightCemRatio6 ||
          parameter == SiEConfigParameters.InxightCemRatio0Default || parameter == SiEConfigParameters.IntaglioAdjustmentGeometry || parameter == SiEConfigParameters.IntaglioBelowInlayWalls ||
          parameter == SiEConfigParameters.IntaglioBelowInlayWallsBaseMount || parameter == SiEConfigParameters.IntaglioBridgetBelowInlayWalls || parameter == SiEConfigParameters.IntaglioMiddleHorilontal ||
          parameter == SiEConfigParameters.IntaglioStumpcutRange || parameter == SiEConfigParameters.IntegratedInlays || parameter == SiEConfigParameters.InvertMountDrillTop ||
          parameter == SiEConfigParameters.IPS_emax_DistanceFootPointCrownMarginMin || parameter == SiEConfigParameters.IPS_emax_DistanceFootPointInlayMarginMax || parameter == SiEConfigParameters.IPS_emax_DistanceFootPointInlayMarginMin ||
          parameter == SiEConfigParameters.IPS_emax_DistanceFootPointVeneerMarginMax || parameter == SiEConfigParameters.IPS_emax_DistanceFootPointVeneerMarginMin || parameter == SiEConfigParameters.JawHeight ||
          parameter == SiEConfigParameters.LabProcessing || parameter == SiEConfigParameters.LabScan || parameter == SiEConfigParameters.Laser_Sectionplan ||
          parameter == SiEConfigParameters.LongOccBridgeLimit || parameter == SiEConfigParameters.LowerToleranceEmax || parameter == SiEConfigParameters.LowerToleranceEmaxInlays || parameter == SiEConfigParameters.LowerToleranceEmaxVeneers ||
          parameter == SiEConfigParameters.LowerToleranceVita || parameter == SiEConfigParameters.LowerToleranceIPSe_maxCAD || parameter == SiEConfigParameters.LowerToleranceIPSe_maxCADCrystallized ||
          parameter == SiEConfigParameters.LowerToleranceVitaBOG || parameter == SiEConfigParameters.MacroGridOverlapInlay || parameter == SiEConfigParameters.MacroGridOverlapInlayNarrow ||
          parameter == SiEConfigParameters.MaterialKeep || parameter == SiEConfigParameters.MaterialVariationEmax || parameter == SiEConfigParameters.MaterialVariationEmaxInlays || parameter == SiEConfigParameters.MaterialVariationEmaxVeneers ||
          parameter == SiEConfigParameters.MaterialVariationVita || parameter == SiEConfigParameters.MaterialVariationIPSe_maxCAD || parameter == SiEConfigParameters.MaterialVariationIPSe_maxCADCrystallized ||
          parameter == SiEConfigParameters.MaterialVariationVitaBOG || parameter == SiEConfigParameters.MaxDepthUnderTacticalMargin || parameter == SiEConfigParameters.MaximumMillTime ||
          parameter == SiEConfigParameters.MaxInlayPosition || parameter == SiEConfigParameters.MinGridArea || parameter == SiEConfigParameters.MinInstrumentDiameter ||
          parameter == SiEConfigParameters.MinInstrumentDiameterUnstable || parameter == SiEConfigParameters.MinInstrumentDiameterVeryUnstable || parameter == SiEConfigParameters.MinInstrumentDiameterRetention ||
          parameter == SiEConfigParameters.MinInstrumentDiameterGoldBlock || parameter == SiEConfigParameters.MinInstrumentDiameterSurvive || parameter == SiEConfigParameters.MinInstrumentDiameter_Eura3D ||
          parameter == SiEConfigParameters.MinInstrumentDiameterUnstable_Eura3D || parameter == SiEConfigParameters.MinInstrumentDiameterVeryUnstable_Eura3D || parameter == SiEConfigParameters.MinInstrumentDiameterRetention_Eura3D ||
          parameter == SiEConfigParameters.MinInstrumentDiameterGoldBlock_Eura3D || parameter == SiEConfigParameters.MinInstrumentDiameterSurvive_Eura3D || parameter == SiEConfigParameters.MinOccToPrep ||
          parameter == SiEConfigParameters.MinInlayWallThickness || parameter == SiEConfigParameters.MinCarpusBaseAdaptionDistance || parameter == SiEConfigParameters.MinStumpCutRange ||
          parameter == SiEConfigParameters.MinCerecEdgeDistance || parameter == SiEConfigParameters.MinOccEdgeDistance || parameter == SiEConfigParameters.MinOccEdgeDistanceVentilFacing ||
          parameter == SiEConfigParameters.MinCenterBaseMountDistance || parameter == SiEConfigParameters.MoveScanner || parameter == SiEConfigParameters.MDGProductionWaitingTime ||
          parameter == SiEConfigParameters.MountHoleDiameter || parameter == SiEConfigParameters.NormalForceWearThreshold || parameter == SiEConfigParameters.NormalForceWearThresholdVertical ||
          parameter == SiEConfigParameters.NormalForceErrorThreshold || parameter == SiEConfigParameters.NormalForceErrorThresholdVertical || parameter == SiEConfigParameters.PressureFactor ||
          parameter == SiEConfigParameters.OcclusionHeightBridge || parameter == SiEConfigParameters.OcclusionHeightBridgeHigh || parameter == SiEConfigParameters.OverwriteArticulatorType ||
          parameter == SiEConfigParameters.OverwriteScope || parameter == SiEConfigParameters.PinUltrabondDiameter || parameter == SiEConfigParameters.PinUltrabondStepback ||
          parameter == SiEConfigParameters.PlanningLimit || parameter == SiEConfigParameters.PlanAccurateCut || parameter == SiEConfigParameters.PointLimitBlock ||
          parameter == SiEConfigParameters.PointLimitMonobloc || parameter == SiEConfigParameters.PreviousJawSimulation || parameter == SiEConfigParameters.ProgramScanningOffset ||
          parameter == SiEConfigParameters.ProtectJaw || parameter == SiEConfigParameters.ProtectJaw_BSE || parameter == SiEConfigParameters.ReductionDepthLimit || parameter == SiEConfigParameters.ReductionFaceFillSetting ||
          parameter == SiEConfigParameters.ReductionFaceLimit || parameter == SiEConfigParameters.ReductionMinimum || parameter == SiEConfigParameters.ReductionValueMaximum ||
          parameter == SiEConfigParameters.ReductionValueMinimum || parameter == SiEConfigParameters.RefMinimumDistanceToTooth || parameter == SiEConfigParameters.RefThicknessStep ||
          parameter == SiEConfigParameters.ReinforcementMargins || parameter == SiEConfigParameters.RekordDistance_esamp || parameter == SiEConfigParameters.RekordDistance_esamp_pos1 ||
          parameter == SiEConfigParameters.RekordDistance_esamp_pos2 || parameter == SiEConfigParameters.RekordDistance_sdosamp || parameter == SiEConfigParameters.RekordRotZ_Angle ||
          parameter == SiEConfigParameters.RokiRadius || parameter == SiEConfigParameters.RokiTransInterval || parameter == SiEConfigParameters.RokiWorkIncr ||
          parameter == SiEConfigParameters.RokiZ || parameter == SiEConfigParameters.SensitivityArbitrationCutting || parameter == SiEConfigParameters.SensitivityArbitrationGrinding ||
          parameter == SiEConfigParameters.SensiPossibleMedialMargin || parameter == SiEConfigParameters.Slider2Levels || parameter == SiEConfigParameters.SliderChewingSurfaceAdjustment ||
          parameter == SiEConfigParameters.SliderAdjacentToothPressure || parameter == SiEConfigParameters.SliderMargin || parameter == SiEConfigParameters.SliderBevelInsideAngle ||
          parameter == SiEConfigParameters.SliderBevelOutsideAngle || parameter == SiEConfigParameters.SplitPointLimit || parameter == SiEConfigParameters.SplitPointMinWalls ||
          parameter == SiEConfigParameters.StumpCutThickness || parameter == SiEConfigParameters.SupportPoint || parameter == SiEConfigParameters.TraceTime ||
          parameter == SiEConfigParameters.TraceTimeUnit || parameter == SiEConfigParameters.TGM || parameter == SiEConfigParameters.TGMBelow || parameter == SiEConfigParameters.SMTPAddressLogging ||
          parameter == SiEConfigParameters.TGMCenter || parameter == SiEConfigParameters.Type_of_Machine || parameter == SiEConfigParameters.BiologicalWidthEnabled || parameter == SiEConfigParameters.DemandBiologicalWidthDescription ||
          parameter == SiEConfigParameters.ThicknessOfAdhesive || parameter == SiEConfigParameters.ArticulatorDefinition || parameter == SiEConfigParameters.ThicknessStep ||
          parameter == SiEConfigParameters.ToleranceEmax || parameter == SiEConfigParameters.ToleranceEmaxInlays || parameter == SiEConfigParameters.ToleranceEmaxVeneers ||
          parameter == SiEConfigParameters.ToleranceVita || parameter == SiEConfigParameters.ToleranceIPSe_maxCAD || parameter == SiEConfigParameters.ToleranceIPSe_maxCADCrystallized ||
          parameter == SiEConfigParameters.ToleranceVitaBOG || parameter == SiEConfigParameters.ToolMovement || parameter == SiEConfigParameters.ToolActivationDepthEmax || 
          parameter == SiEConfigParameters.ToolActivationDepthEmaxInlays || parameter == SiEConfigParameters.ToolActivationDepthEmaxVeneers || parameter == SiEConfigParameters.ToolActivationDepthVita || 
          parameter == SiEConfigParameters.ToolActivationDepthIPSe_maxCAD || parameter == SiEConfigParameters.ToolActivationDepthIPSe_maxCADCrystallized || parameter == SiEConfigParameters.ToolActivationDepthVitaBOG || 
          parameter == SiEConfigParameters.TransverseMillingCorrection || parameter == SiEConfigParameters.TumorEndmillWeightFileName || parameter == SiEConfigParameters.TurnJaw1 ||
          parameter == SiEConfigParameters.TurnJaw2 || parameter == SiEConfigParameters.TurnJawModelscan || parameter == SiEConfigParameters.UpperOverlapForFrontTeeth ||
          parameter == SiEConfigParameters.Use64Bit || parameter == SiEConfigParameters.UserInWindowsDomain || parameter == SiEConfigParameters.VitaSimplified ||
          parameter == SiEConfigParameters.SuppressMillingIntaglioLimitRecommendedArea || parameter == SiEConfigParameters.SuppressMillingIntaglioLimitMaximumArea || parameter == SiEConfigParameters.SuppressMillingRestore01 ||
          parameter == SiEConfigParameters.ShowFlatBaseMountCheckActivation || parameter == SiEConfigParameters.DisableSegBasedSelection || parameter == SiEConfigParameters.EnableRoughOnly ||
          parameter == SiEConfigParameters.SwitchOffColorOptimization) {
        // Hidden no matter what; unlike the first set, isInConfig does not change this answer.
        // Example: Use64Bit returns false both with isInConfig true and with isInConfig false.
        return false;
      }
      // Every parameter outside both sets is shown, including enum values added later. A new
      // SiEConfigParameters member therefore appears in the editor unless one of the two sets
      // above is extended to include it.
      return true;
    }
  }
}
