/*
 * Tells the parameter editor which configuration parameters to show in which parameter group for
 * InLab, and which style keys to use for the crown, inlay and veneer margin-thickness editors.
 * GetIsVisible maps each listed parameter to the set of groups where it appears. Many entries also
 * require isInConfig to be false, and a few denture entries outside configuration consult the
 * SiCCompactParametersManager singleton. A parameter without a case is hidden in every group.
 */
using VelleVan.Consts;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel;
using System.Windows;

namespace SiCommonGUI.Configuration
{
    internal class SiCParameterConfigurationInLab : SiCParameterConfigurationDefault
    {
        /// <summary>
        /// Each of the three keys is created anew on every read. ComponentResourceKey compares by
        /// its type and resource id, so a fresh instance still finds the same style resource. The
        /// type is always SiCParameterEditorItemViewModel; only the SiEParameterGroupType id
        /// varies.
        /// </summary>
        public override ComponentResourceKey CrownAnatomic_MarginThickness_StyleResourceKey
        {
            get { return new ComponentResourceKey( typeof( SiCParameterEditorItemViewModel ), SiEParameterGroupType.CrownMarginThicknessCEREC ); }
        }
        public override ComponentResourceKey Inlay_MarginThickness_StyleResourceKey
        {
            get { return new ComponentResourceKey( typeof( SiCParameterEditorItemViewModel ), SiEParameterGroupType.InlayMarginThicknessCEREC ); }
        }
        public override ComponentResourceKey Veneer_MarginThickness_StyleResourceKey
        {
            get { return new ComponentResourceKey( typeof( SiCParameterEditorItemViewModel ), SiEParameterGroupType.VeneerMarginThicknessCEREC ); }
        }

        /// <summary>
        /// One switch decides visibility per parameter, and several parameters that share a rule
        /// are stacked above one return. Adding a parameter means adding a case, because anything
        /// unlisted falls to the default and stays hidden.
        /// </summary>
        public override bool GetIsVisible(SiEConfigParameters parameter, SiEParameterGroup parameterGroup, bool isInConfig, bool hasExtendedLicense, bool isSplitted)
        {
            switch ( parameter)
            {
                // Shown only outside configuration (isInConfig false) and only in the listed
                // crown, CEREC, default margin-thickness and view-option groups. Example:
                // CrownCEREC with isInConfig false gives true; the same group with isInConfig true
                // gives false.
                case SiEConfigParameters.ABUTMENT_BRIDGE_INSERTION_AXIS:
                    return ( !isInConfig && (
                                    parameterGroup == SiEParameterGroup.CrownMountingDB ||
                                    parameterGroup == SiEParameterGroup.CrownParametersDB ||
                                    parameterGroup == SiEParameterGroup.CrownBiogenericDB ||
                                    parameterGroup == SiEParameterGroup.CrownCEREC ||
                                    parameterGroup == SiEParameterGroup.MarginThicknessesCEREC_Default ||
                                    parameterGroup == SiEParameterGroup.CadViewOptions ) );
                // Same isInConfig gate as the insertion-axis entry, with a narrower set:
                // CrownMountingDB, CrownCEREC, CadViewOptions and MarginThicknessesCEREC_Default.
                case SiEConfigParameters.GENERAL_DEFAULT_OBJECT_CREATION_MODE:
                    return ( !isInConfig && (
                        parameterGroup == SiEParameterGroup.CrownMountingDB ||
                        parameterGroup == SiEParameterGroup.CrownCEREC ||
                        parameterGroup == SiEParameterGroup.CadViewOptions ||
                        parameterGroup == SiEParameterGroup.MarginThicknessesCEREC_Default  ) );
                // Milling finishing appears outside configuration in the crown parameter and
                // biogeneric database groups only.
                case SiEConfigParameters.GENERAL_MILLING_FINISHING:
                    return ( !isInConfig && (
                                    parameterGroup == SiEParameterGroup.CrownParametersDB ||
                                    parameterGroup == SiEParameterGroup.CrownBiogenericDB
                                    ) );
                // Two-part test: CrownMounting shows these two parameters whether or not
                // isInConfig is set, while every other listed group shows them only when
                // isInConfig is false. Example: CrownMounting with isInConfig true gives true;
                // CadViewOptions with isInConfig true gives false.
                case SiEConfigParameters.MOUNT_NORMAL_ANGLE:
                case SiEConfigParameters.MOUNT_ABUTMENT_BOTHSIDE_GAPINTERFACE:
                    return parameterGroup == SiEParameterGroup.CrownMounting ||
                        (!isInConfig && ( parameterGroup == SiEParameterGroup.CrownMountingDB ||
                        parameterGroup == SiEParameterGroup.CrownParametersDB ||
                        parameterGroup == SiEParameterGroup.CrownBiogenericDB ||
                        parameterGroup == SiEParameterGroup.BridgeCrownAnatomic ||
                        parameterGroup == SiEParameterGroup.CrownCEREC ||
                        parameterGroup == SiEParameterGroup.CadViewOptions ));
                // CEREC bridge margin thicknesses show only outside configuration, in the
                // margin-thickness group and its PreOp and PostOp variants.
                case SiEConfigParameters.GENERAL_DEFAULT_MARGIN_THICKNESS_CEREC_BRIDGES:
                case SiEConfigParameters.GENERAL_DEFAULT_MARGIN_THICKNESS_CEREC_BRIDGE_ABUTMENTS:
                    return ( !isInConfig && ( parameterGroup == SiEParameterGroup.MarginThickness ||
                        parameterGroup == SiEParameterGroup.MarginThicknessPreOp ||
                        parameterGroup == SiEParameterGroup.MarginThicknessPostOp ));
                // No isInConfig test here, so the arch smoothing option shows in these six groups
                // both in and out of configuration.
                case SiEConfigParameters.BRIDGE_POST_OP_SMOOTH_BRIDGE_TYPE_ARCH:
                    return parameterGroup == SiEParameterGroup.CrownMountingDB ||
                        parameterGroup == SiEParameterGroup.CrownParametersDB ||
                        parameterGroup == SiEParameterGroup.CrownBiogenericDB ||
                        parameterGroup == SiEParameterGroup.CrownCEREC ||
                        parameterGroup == SiEParameterGroup.CadViewOptions ||
                        parameterGroup == SiEParameterGroup.MarginThicknessesCEREC_Default;
                // The three models-integration defaults share one group, CadViewOptions.
                case SiEConfigParameters.GENERAL_DEFAULT_MODELS_INTEGRATION_MODE:
                case SiEConfigParameters.GENERAL_DEFAULT_MODELS_INTEGRATION_SPACE:
                case SiEConfigParameters.GENERAL_DEFAULT_MODELS_INTEGRATION_MAXIMUM_BACKUP_DISTANCE:
                    return parameterGroup == SiEParameterGroup.CadViewOptions;
                // LAVA margin thicknesses for bridges, inlays and veneers use the three
                // margin-thickness groups regardless of isInConfig; LAVA bridge abutments have
                // their own set further down.
                case SiEConfigParameters.GENERAL_DEFAULT_MARGIN_THICKNESS_LAVA_BRIDGES:
                case SiEConfigParameters.GENERAL_DEFAULT_MARGIN_THICKNESS_LAVA_INLAYS:
                case SiEConfigParameters.GENERAL_DEFAULT_MARGIN_THICKNESS_LAVA_VENEERS:
                    return parameterGroup == SiEParameterGroup.MarginThickness ||
                        parameterGroup == SiEParameterGroup.MarginThicknessPreOp ||
                        parameterGroup == SiEParameterGroup.MarginThicknessPostOp;
                case SiEConfigParameters.DENTURES_DEFAULT_NEIGHBOURING_ROW:
                case SiEConfigParameters.DENTURES_DEFAULT_READ_MODE:
                case SiEConfigParameters.DENTURES_CERVICAL_EXCESS_OVERRIDE:
                case SiEConfigParameters.DENTURES_MARGIN_THICKNESS_DEFAULT_CERVICAL_CEREC:
                    return parameterGroup == SiEParameterGroup.DenturesCEREC;
                // CREST bridges show only in the PreOp and PostOp margin-thickness groups, not in
                // the plain MarginThickness group.
                case SiEConfigParameters.GENERAL_DEFAULT_MARGIN_THICKNESS_CREST_BRIDGES:
                    return parameterGroup == SiEParameterGroup.MarginThicknessPreOp ||
                        parameterGroup == SiEParameterGroup.MarginThicknessPostOp;
                // Unlike the other LAVA entries, abutments also show in CrownBiogenericDB and
                // BridgeCrownModal, and not in plain MarginThickness.
                case SiEConfigParameters.GENERAL_DEFAULT_MARGIN_THICKNESS_LAVA_BRIDGE_ABUTMENTS:
                    return parameterGroup == SiEParameterGroup.CrownBiogenericDB ||
                        parameterGroup == SiEParameterGroup.MarginThicknessPreOp ||
                        parameterGroup == SiEParameterGroup.MarginThicknessPostOp ||
                        parameterGroup == SiEParameterGroup.BridgeCrownModal;
                // ToothAxisSteepnessChageManual is the enum member as it is spelled.
                case SiEConfigParameters.BRIDGE_SUPPORT_ABUTMENTS_PONTIC_MIDLINE_ARCH_HEIGHT:
                    return parameterGroup == SiEParameterGroup.CrownCEREC ||
                        parameterGroup == SiEParameterGroup.ToothAxisSteepnessChageManual;
                // Draw and show connection list the same groups, except that
                // INSERTION_AXIS_SHOW_CONNECTION also includes BridgeCrown.
                case SiEConfigParameters.INSERTION_AXIS_DRAW_CONNECTION:
                    return parameterGroup == SiEParameterGroup.CrownMountingDB ||
                        parameterGroup == SiEParameterGroup.CrownParametersDB ||
                        parameterGroup == SiEParameterGroup.CrownBiogenericDB ||
                        parameterGroup == SiEParameterGroup.BridgeCrownAnatomic ||
                        parameterGroup == SiEParameterGroup.CrownCEREC ||
                        parameterGroup == SiEParameterGroup.CadViewOptions ||
                        parameterGroup == SiEParameterGroup.MarginThicknessesCEREC_Default ||
                        parameterGroup == SiEParameterGroup.BridgeCrownCREST ||
                        parameterGroup == SiEParameterGroup.CrownMounting;
                case SiEConfigParameters.INSERTION_AXIS_SHOW_CONNECTION:
                    return parameterGroup == SiEParameterGroup.CrownMountingDB ||
                        parameterGroup == SiEParameterGroup.CrownParametersDB ||
                        parameterGroup == SiEParameterGroup.CrownBiogenericDB ||
                        parameterGroup == SiEParameterGroup.BridgeCrownAnatomic ||
                        parameterGroup == SiEParameterGroup.CrownCEREC ||
                        parameterGroup == SiEParameterGroup.CadViewOptions ||
                        parameterGroup == SiEParameterGroup.MarginThicknessesCEREC_Default ||
                        parameterGroup == SiEParameterGroup.BridgeCrown ||
                        parameterGroup == SiEParameterGroup.BridgeCrownCREST ||
                        parameterGroup == SiEParameterGroup.CrownMounting;
                // Blank program selection shows in three groups: CadViewOptions,
                // MarginThicknessesCEREC_Default and BridgeCrown.
                case SiEConfigParameters.GENERAL_BLANK_PROGRAM_SELECTION:
                    return parameterGroup == SiEParameterGroup.CadViewOptions ||
                        parameterGroup == SiEParameterGroup.MarginThicknessesCEREC_Default ||
                        parameterGroup == SiEParameterGroup.BridgeCrown;
                // CEREC veneer and inlay defaults show in the crown database groups, the anatomic
                // bridge group, CrownCEREC and CrownMounting, with no isInConfig gate.
                case SiEConfigParameters.GENERAL_DEFAULT_MARGIN_THICKNESS_CEREC_VENEERS:
                case SiEConfigParameters.GENERAL_DEFAULT_MARGIN_THICKNESS_CEREC_INLAYS:
                    return parameterGroup == SiEParameterGroup.CrownMountingDB ||
                        parameterGroup == SiEParameterGroup.CrownParametersDB ||
                        parameterGroup == SiEParameterGroup.CrownBiogenericDB ||
                        parameterGroup == SiEParameterGroup.BridgeCrownAnatomic ||
                        parameterGroup == SiEParameterGroup.CrownCEREC ||
                        parameterGroup == SiEParameterGroup.CrownMounting;
                // The three dentine colors show in the denture CEREC group and its cervical-margin
                // group, spelled DenturesCerviacalMarginCEREC in the enum.
                case SiEConfigParameters.COLOR_DENTINE_009:
                case SiEConfigParameters.COLOR_DENTINE_024:
                case SiEConfigParameters.COLOR_DENTINE_040:
                    return parameterGroup == SiEParameterGroup.DenturesCEREC ||
                        parameterGroup == SiEParameterGroup.DenturesCerviacalMarginCEREC;
                // Minimum wall thickness appears only in the PreOp margin-thickness group.
                case SiEConfigParameters.RESTORATION_MINIMUM_WALL_THICKNESS:
                    return parameterGroup == SiEParameterGroup.MarginThicknessPreOp;
                // The die-space offsets and the base limit are CREST bridge-crown settings only.
                case SiEConfigParameters.RESTORATION_DIE_SPACE_BASE_OFFSET:
                case SiEConfigParameters.RESTORATION_DIE_SPACE_MIDDLE_OFFSET:
                case SiEConfigParameters.RESTORATION_DIE_SPACE_BASE_LIMIT_MIDDLE:
                    return parameterGroup == SiEParameterGroup.BridgeCrownCREST;
                // Product version, transfer activation and restoration output order share six
                // groups covering mounting, anatomic bridge, view options, tooth axis and margin
                // thickness.
                case SiEConfigParameters.GENERAL_PRODUCT_VERSION:
                case SiEConfigParameters.GENERAL_TRANSFER_ACTIVE:
                case SiEConfigParameters.TRANSFER_OUTPUT_ORDER_RESTORATIONS:
                    return parameterGroup == SiEParameterGroup.CrownMountingDB ||
                        parameterGroup == SiEParameterGroup.BridgeCrownAnatomic ||
                        parameterGroup == SiEParameterGroup.CadViewOptions ||
                        parameterGroup == SiEParameterGroup.ToothAxis ||
                        parameterGroup == SiEParameterGroup.MarginThickness ||
                        parameterGroup == SiEParameterGroup.ToothAxisConfigurationModal;
                // Both pretilt entries, plain and modal, show in the tooth-axis group and its two
                // steepness-change groups.
                case SiEConfigParameters.ABUTMENT_ANGLE_COMPENSATION_PRETILT:
                case SiEConfigParameters.ABUTMENT_ANGLE_COMPENSATION_PRETILT_MODAL:
                    return parameterGroup == SiEParameterGroup.ToothAxis ||
                        parameterGroup == SiEParameterGroup.ToothAxisSteepnessChange ||
                        parameterGroup == SiEParameterGroup.ToothAxisSteepnessChageManual;
                // Both anatomic-contour bonding-gap outputs show in the bonding spacing,
                // finalizing instructions and expert bridge output groups.
                case SiEConfigParameters.FINALIZING_BONDINGGAP_OUTPUT_ANATOMIC_CONTOUR:
                case SiEConfigParameters.FINALIZING_BONDINGGAP_OUTPUT_ANATOMIC_CONTOUR_APPROXIMAL_OVERRIDE:
                    return parameterGroup == SiEParameterGroup.BondingSpacing ||
                        parameterGroup == SiEParameterGroup.FinalizingInstructions ||
                        parameterGroup == SiEParameterGroup.BridgeOutputExpert;
                // Biogeneric taper shows only among the default CEREC margin thicknesses.
                case SiEConfigParameters.TOOTH_AXIS_BIOGENERIC_TAPER:
                    return parameterGroup == SiEParameterGroup.MarginThicknessesCEREC_Default;
                // All eleven restoration spacing and bonding-gap values belong to the single
                // BonddingSpaceCEREC group, named as the enum spells it.
                case SiEConfigParameters.RESTORATION_END_MILLING_DISTANCE:
                case SiEConfigParameters.RESTORATION_ADDITIONAL_CEMENT_GAP_INTERNAL:
                case SiEConfigParameters.RESTORATION_OPEN_ABUTMENT_TOP_CLOSED:
                case SiEConfigParameters.RESTORATION_MAXIMUM_DIE_SPACE:
                case SiEConfigParameters.RESTORATION_SOLID_BONDING_GAP:
                case SiEConfigParameters.RESTORATION_ORANGE_BONDING_GAP:
                case SiEConfigParameters.RESTORATION_ADDITIONAL_CEMENT_GAP_MARGIN_LINE:
                case SiEConfigParameters.RESTORATION_AREA_MINIMUM_WALL_THICKNESS:
                case SiEConfigParameters.RESTORATION_AREA_BONDINGGAP_X:
                case SiEConfigParameters.RESTORATION_AREA_BONDINGGAP_Y:
                case SiEConfigParameters.RESTORATION_AREA_BONDINGGAP_Z:
                    return parameterGroup == SiEParameterGroup.BonddingSpaceCEREC;
                // Excavation and cap export options appear only in the biogeneric crown database
                // group.
                case SiEConfigParameters.MODEL_CONFIGURATION_EXCAVATION_AREA_OVERRIDE:
                case SiEConfigParameters.MODEL_CONFIGURATION_EXCAVATION_FOR_PONTIC_ABUTMENTS:
                case SiEConfigParameters.MODEL_CONFIGURATION_EXPORT_CAP_CREST:
                    return parameterGroup == SiEParameterGroup.CrownBiogenericDB;
                // The eight pontic colors all map to BridgeColorsPonticDB.
                case SiEConfigParameters.COLOR_BRIDGE_PONTIC_1:
                case SiEConfigParameters.COLOR_BRIDGE_PONTIC_2:
                case SiEConfigParameters.COLOR_BRIDGE_PONTIC_3:
                case SiEConfigParameters.COLOR_BRIDGE_PONTIC_4:
                case SiEConfigParameters.COLOR_BRIDGE_PONTIC_5:
                case SiEConfigParameters.COLOR_BRIDGE_PONTIC_6:
                case SiEConfigParameters.COLOR_BRIDGE_PONTIC_7:
                case SiEConfigParameters.COLOR_BRIDGE_PONTIC_8:
                    return parameterGroup == SiEParameterGroup.BridgeColorsPonticDB;
                // The seven denture colors all map to DenturesColorsCEREC.
                case SiEConfigParameters.COLOR_DENTURES_1:
                case SiEConfigParameters.COLOR_DENTURES_2:
                case SiEConfigParameters.COLOR_DENTURES_3:
                case SiEConfigParameters.COLOR_DENTURES_4:
                case SiEConfigParameters.COLOR_DENTURES_5:
                case SiEConfigParameters.COLOR_DENTURES_6:
                case SiEConfigParameters.COLOR_DENTURES_7:
                    return parameterGroup == SiEParameterGroup.DenturesColorsCEREC;
                // CREST clearance, nail and bonding-gap values show only in CrownCREST.
                case SiEConfigParameters.RESTORATION_CLEARANCE_CREST:
                case SiEConfigParameters.RESTORATION_NAIL_HEIGHT:
                case SiEConfigParameters.RESTORATION_NAIL_END_SURFACE_OFFSET:
                case SiEConfigParameters.RESTORATION_AREA_BONDINGGAP_X_CREST:
                case SiEConfigParameters.RESTORATION_AREA_BONDINGGAP_Y_CREST:
                    return parameterGroup == SiEParameterGroup.CrownCREST;
                // The group test comes first, then the jaw test: in configuration the palate
                // thickness shows in either group, and outside it only when the compact parameters
                // manager reports the upper jaw. Because && and || short-circuit, the singleton is
                // read only when the group matches and isInConfig is false. Example: Dentures,
                // isInConfig false, IsOnUpperJaw false gives false.
                case SiEConfigParameters.DENTURES_PALATE_THICKNESS:
                    return ( parameterGroup == SiEParameterGroup.Dentures ||
                        parameterGroup == SiEParameterGroup.BridgeCrownCREST ) &&
                        ( isInConfig || SiCCompactParametersManager.Instance.IsOnUpperJaw );
                // Base thickness and margin offset show in the Dentures group with no further
                // condition.
                case SiEConfigParameters.DENTURES_BASE_THICKNESS:
                case SiEConfigParameters.DENTURES_BASE_MARGIN_OFFSET:
                    return parameterGroup == SiEParameterGroup.Dentures;
                // Arch width and height need the Dentures group and, outside configuration,
                // HasDentureBiogenericParameters from the manager; in configuration the manager is
                // not read.
                case SiEConfigParameters.DENTURES_BIOGENERIC_ARCH_WIDTH:
                case SiEConfigParameters.DENTURES_BIOGENERIC_ARCH_HEIGHT:
                    return parameterGroup == SiEParameterGroup.Dentures &&
                        ( isInConfig || SiCCompactParametersManager.Instance.HasDentureBiogenericParameters );
                // Same pattern as the biogeneric arch entries, but gated on
                // HasDentureDatabaseParameters.
                case SiEConfigParameters.DENTURES_DATABASE_TOOTH_LINE:
                case SiEConfigParameters.DENTURES_DATABASE_TOOTH_SIZE:
                    return parameterGroup == SiEParameterGroup.Dentures &&
                        ( isInConfig || SiCCompactParametersManager.Instance.HasDentureDatabaseParameters );
                // Any parameter not listed above, including enum members added later, is hidden in
                // every group.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns true unconditionally, so InLab always uses compact parameters.
        /// </summary>
        public override bool CanUseCompactParameters()
        {
            return true;
        }
    }
}
