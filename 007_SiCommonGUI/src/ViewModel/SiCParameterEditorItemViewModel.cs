/*
 * Adapts one configuration parameter record (SiSConfigParametersInfo) into an item of a
 * master-detail parameter editor. The constructor fixes the banner icons and copies the initial
 * expand and read-only flags. Each OnUpdate call applies only the fields the update actually
 * carries. On a new-data update it also picks a style key from the parameter group and parameter,
 * and sets the translated header. OnUpdateOriginalValue merges the same kind of partial updates
 * into OriginalValue. When the item becomes selected, OnIsSelectedChanged sends a deep copy of
 * that merged OriginalValue to the selection list manager as a single-click message.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Managers;
using SiCommonGUI.Resources;
using FenraNo;
using FenraNo.CustomControls;
using FenraNo.Manager;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SiCommonGUI.ViewModel
{
    /// <summary>
    /// Item view model bound to SiSConfigParametersInfo. The base type holds OriginalValue, the
    /// banner, header, description and selection state. This class decides how a parameter record
    /// maps onto those properties and which style key it gets.
    /// </summary>
    public class SiCParameterEditorItemViewModel : SiCMasterDetailControlItemViewModel<SiSConfigParametersInfo>
    {
        #region Members
        /// <summary>
        /// Warning icon, fetched once per instance in the constructor. It is assigned to both
        /// banner geometries, so the banner's main icon looks the same whether the banner is
        /// checked or not.
        /// </summary>
        private Geometry _attentionGeometry;
        /// <summary>
        /// Lock icon, assigned to BannerFlagGeometry in the constructor. It is the flag shown while
        /// the banner is not checked.
        /// </summary>
        private Geometry _lockFlagGeometry;
        /// <summary>
        /// Unlock icon, assigned to BannerCheckedFlagGeometry. Together with the lock icon it makes
        /// the flag the only part of the banner that changes when IsBannerChecked toggles.
        /// </summary>
        private Geometry _unlockFlagGeometry;
        #endregion

        #region Properties

        /// <summary>
        /// Hidden from property grids by Browsable(false). It is a plain dependency property
        /// defaulting to false, and nothing in this class reads or writes it, so its value comes
        /// only from bindings or outside callers.
        /// </summary>
        [Browsable(false)]
        public bool IsValueUnkown
        {
            // The cast cannot fail, because the property is registered with typeof(bool) and a
            // bool default.
            get { return (bool)GetValue(IsValueUnkownProperty); }
            set { SetValue(IsValueUnkownProperty, value); }
        }
        /// <summary>
        /// Registered against this class with FrameworkPropertyMetadata carrying only a default.
        /// There is no change callback and no coercion, so any bool a binding writes is stored as
        /// is.
        /// </summary>
        public static readonly DependencyProperty IsValueUnkownProperty = DependencyProperty.Register("IsValueUnkown", typeof(bool),
            typeof(SiCParameterEditorItemViewModel), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Shown in property grids under the given category with the description text. OnUpdate
        /// keeps it in step with the parameter id of incoming updates.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Parameter Typ")]
        public SiEConfigParameters ParameterType
        {
            // The cast matches the registered type SiEConfigParameters, so it always succeeds for
            // values set through this property.
            get { return (SiEConfigParameters)GetValue(ParameterTypeProperty); }
            set { SetValue(ParameterTypeProperty, value); }
        }
        /// <summary>
        /// Starts at ENUM_NONE. OnUpdate only overwrites it when an update carries a parameter id
        /// other than default(SiEConfigParameters), so an update without an id never resets it.
        /// </summary>
        public static readonly DependencyProperty ParameterTypeProperty = DependencyProperty.Register("ParameterType", typeof(SiEConfigParameters),
            typeof(SiCParameterEditorItemViewModel), new FrameworkPropertyMetadata(SiEConfigParameters.ENUM_NONE));

        #endregion

        #region Constructor

        /// <summary>
        /// Passes the record to the base as OriginalValue, then prepares the banner icons. The
        /// nullable flags in the record are applied only when they have a value; otherwise the base
        /// defaults stay. The record must not be null, because its fields are read here directly.
        /// </summary>
        public SiCParameterEditorItemViewModel(SiSConfigParametersInfo originalValue) : base(originalValue)
        {
            // The three geometries are looked up here, once per item, and cached in fields. Later
            // property changes then only switch between the cached objects.
            _attentionGeometry = SiCFlatIconsExtensions.GetGeometry(SiEFlatIcons.FLAT_Attention);
            _lockFlagGeometry = SiCFlatIconsExtensions.GetGeometry(SiEFlatIcons.FLAT_Lock);
            _unlockFlagGeometry = SiCFlatIconsExtensions.GetGeometry(SiEFlatIcons.FLAT_Unlock);

            // Both banner states get the same warning geometry, and only the flag pair below
            // differs. For example, unchecked shows warning plus lock, and checked shows warning
            // plus unlock.
            BannerGeometry = _attentionGeometry;
            BannerCheckedGeometry = _attentionGeometry;
            BannerFlagGeometry = _lockFlagGeometry;
            BannerCheckedFlagGeometry = _unlockFlagGeometry;
            // A null m_bCanBannerFullExpanded leaves the base default alone. The cast runs only
            // after HasValue has been checked, so it cannot throw here.
            if (originalValue.m_bCanBannerFullExpanded.HasValue)
                CanBannerFullExpanded = (bool)originalValue.m_bCanBannerFullExpanded;
            // The read-only flag is copied in either direction at construction. OnUpdate later
            // applies only a true value.
            if (originalValue.m_tsIsReadOnly.HasValue)
                IsReadOnly = (bool)originalValue.m_tsIsReadOnly;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Two-level lookup that sets StyleResourceKey from the parameter group and then the
        /// parameter id. Almost every key is a ComponentResourceKey of this type plus a
        /// SiEParameterGroupType id. A matching resource must be declared with an equal key, and
        /// equality compares both the type and the id. Every path assigns a key: unknown groups and
        /// unlisted parameters get the Unknown id. A few margin-thickness and undercut cases take
        /// their key from the configuration manager instead. It is called only from OnUpdate, on
        /// new-data updates.
        /// </summary>
        private void SetParameterDetails(SiEParameterGroup group, SiEConfigParameters parameter)
        {
            // Groups that share a mapping are stacked as fall-through labels. Adding a group means
            // adding a case here; otherwise its parameters fall to the outer default and get
            // Unknown.
            switch (group)
            {
                // The anatomic crown group and its bottom-layer variant share one table. For
                // example, GP_SPACER in either group yields CrownSpacer.
                case SiEParameterGroup.PARAMETER_GROUP_CROWN_ANATOMIC:
                case SiEParameterGroup.PARAMETER_GROUP_CROWN_ANATOMIC_BOTTOMLAYER:
                    switch (parameter)
                    {
                        // In the crown-anatomic table the spacer variants map to generic Crown*
                        // ids. The framework, telescope, top-layer and bottom-layer groups map the
                        // same parameter ids to their own Crown*Spacer* ids.
                        case SiEConfigParameters.GP_SPACER_RADIAL:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownSpacerRadial);
                            break;
                        case SiEConfigParameters.GP_SPACER_OCCLUSAL:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownSpacerOcclusal);
                            break;
                        // The three contact-strength parameters keep the shared Crown* contact
                        // ids. The framework, telescope, implant-abutment framework and pontic
                        // framework groups reuse these same ids.
                        case SiEConfigParameters.GP_WBS_APPROX_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownAproximalContactStrength);
                            break;
                        // GP_MIN_OCCL_THICKNESS here and GP_WBS_OCCL_MINIMAL_THICKNESS further
                        // down both resolve to CrownMinimalOcclusalThickness, so both parameters
                        // get one style.
                        case SiEConfigParameters.GP_MIN_OCCL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMinimalOcclusalThickness);
                            break;
                        // GP_MIN_WALL_THICKNESS and GP_WBS_WALL_MINIMAL_THICKNESS further down
                        // both resolve to CrownMinimalRadialThickness.
                        case SiEConfigParameters.GP_MIN_WALL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMinimalRadialThickness);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownOcclusalContactStrength);
                            break;
                        case SiEConfigParameters.GP_WBS_DYN_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownDynamicContactStrength);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_OFFSET:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownOcclusalOffset);
                            break;
                        case SiEConfigParameters.GP_SPACER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownSpacer);
                            break;
                        // The key comes from the configuration singleton, read when the update
                        // arrives. The configuration must therefore be available before the first
                        // new-data update for this parameter. Whatever key object it holds is used
                        // as is, and it need not be a ComponentResourceKey of this type.
                        case SiEConfigParameters.GP_MARGIN_THICKNESS:
                            StyleResourceKey = SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.CrownAnatomic_MarginThickness_StyleResourceKey;
                            break;
                        // The anterior and posterior preselection parameters map to the Biogeneric
                        // ids. The implant-abutment, pontic and crown top-layer tables also use
                        // these ids.
                        case SiEConfigParameters.GP_PRESEL_AP:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BiogenericPreselectionAnterior);
                            break;
                        case SiEConfigParameters.GP_PRESEL_PA:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BiogenericPreselectionPosterior);
                            break;
                        case SiEConfigParameters.GP_MILLING_OFFSET:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownRegardInstrumentGeometrie);
                            break;
                        // GP_DELETE_UNDERCUT and GP_BLOCK_UNDERCUT both resolve to
                        // CrownRemoveUndercuts in this table, so either parameter shows the same
                        // style.
                        case SiEConfigParameters.GP_DELETE_UNDERCUT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownRemoveUndercuts);
                            break;
                        // These three parameter ids also appear in the bar-structure table with
                        // the same three ids. A crown-anatomic item and a bar-structure item for
                        // them therefore share styles.
                        case SiEConfigParameters.GP_CROWN_RADIUS_MIN:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrossSectionDiameter);
                            break;
                        case SiEConfigParameters.GP_CROWN_HORIZONTAL_CONNECTOR:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.UseHorizontalConnector);
                            break;
                        case SiEConfigParameters.GP_CROWN_DISTANCE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.RestorationDistance);
                            break;
                        // The margin-ramp angle and thickness use CrownMarginRamp* ids. In this
                        // table the plain GP_MARGIN_RAMP_THICKNESS id is listed, not the
                        // _FRAMEWORK variant.
                        case SiEConfigParameters.GP_MARGIN_RAMP_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampAngle);
                            break;
                        case SiEConfigParameters.GP_MARGIN_RAMP_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampThickness);
                            break;
                        case SiEConfigParameters.GP_BLOCK_UNDERCUT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownRemoveUndercuts);
                            break;
                        case SiEConfigParameters.GP_WBS_WALL_MINIMAL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMinimalRadialThickness);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_MINIMAL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMinimalOcclusalThickness);
                            break;
                        // Any other parameter in these groups gets Unknown, so StyleResourceKey is
                        // never left holding a key from an earlier update.
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The framework table reuses the crown contact, occlusal-offset and ramp-angle
                // ids. Thickness, spacer, margin, milling and undercut parameters get
                // CrownFramework* ids.
                case SiEParameterGroup.PARAMETER_GROUP_CROWN_FRAMEWORK:
                    switch (parameter)
                    {
                        case SiEConfigParameters.GP_WBS_APPROX_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownAproximalContactStrength);
                            break;
                        case SiEConfigParameters.GP_MIN_OCCL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownFrameworkMinimalThicknessOcclusal);
                            break;
                        case SiEConfigParameters.GP_MIN_WALL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownFrameworkMinimalThicknessRadial);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownOcclusalContactStrength);
                            break;
                        case SiEConfigParameters.GP_WBS_DYN_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownDynamicContactStrength);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_OFFSET:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownOcclusalOffset);
                            break;
                        case SiEConfigParameters.GP_SPACER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownFrameworkSpacer);
                            break;
                        case SiEConfigParameters.GP_SPACER_OCCLUSAL:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownFrameworkSpacerOcclusal);
                            break;
                        case SiEConfigParameters.GP_SPACER_RADIAL:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownFrameworkSpacerRadial);
                            break;
                        case SiEConfigParameters.GP_MARGIN_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownFrameworkMarginThickness);
                            break;
                        case SiEConfigParameters.GP_DELETE_UNDERCUT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownFrameworkRemoveUndercuts);
                            break;
                        case SiEConfigParameters.GP_MILLING_OFFSET:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownFrameworkRegardInstrumentGeometrie);
                            break;
                        case SiEConfigParameters.GP_MARGIN_RAMP_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampAngle);
                            break;
                        // Here only GP_MARGIN_RAMP_THICKNESS_FRAMEWORK is listed, and it maps to
                        // the same CrownMarginRampThickness id used in the anatomic table. Plain
                        // GP_MARGIN_RAMP_THICKNESS reaches the default and gets Unknown.
                        case SiEConfigParameters.GP_MARGIN_RAMP_THICKNESS_FRAMEWORK:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampThickness);
                            break;
                        case SiEConfigParameters.GP_BLOCK_UNDERCUT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownFrameworkRemoveUndercuts);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The telescope table shares the crown contact and offset ids. It has
                // CrownTelescope* ids for thickness, spacer, margin, milling and undercut, plus
                // four GP_CWBS_* entries that no other crown table lists.
                case SiEParameterGroup.PARAMETER_GROUP_CROWN_TELESCOPE:
                    switch (parameter)
                    {
                        case SiEConfigParameters.GP_WBS_APPROX_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownAproximalContactStrength);
                            break;
                        case SiEConfigParameters.GP_MIN_OCCL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeMinimalThicknessOcclusal);
                            break;
                        case SiEConfigParameters.GP_MIN_WALL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeMinimalThicknessRadial);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownOcclusalContactStrength);
                            break;
                        case SiEConfigParameters.GP_WBS_DYN_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownDynamicContactStrength);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_OFFSET:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownOcclusalOffset);
                            break;
                        case SiEConfigParameters.GP_SPACER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeSpacer);
                            break;
                        case SiEConfigParameters.GP_SPACER_OCCLUSAL:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeSpacerOcclusal);
                            break;
                        case SiEConfigParameters.GP_SPACER_RADIAL:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeSpacerRadial);
                            break;
                        case SiEConfigParameters.GP_MARGIN_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeMarginThickness);
                            break;
                        // The GP_CWBS_* parameters map to telescope-specific ids. Angle, neck
                        // width, height and occlusal shoulder width each get their own id.
                        case SiEConfigParameters.GP_CWBS_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeAngle);
                            break;
                        case SiEConfigParameters.GP_CWBS_NECK_WIDTH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeCervicalShoulderWidth);
                            break;
                        case SiEConfigParameters.GP_CWBS_HEIGHT_CEMENTATION_GAP:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeHeight);
                            break;
                        case SiEConfigParameters.GP_CWBS_OCCLUSAL_SHOULDER_WIDTH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeOcclusalShoulderWidth);
                            break;
                        case SiEConfigParameters.GP_MILLING_OFFSET:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeRegardInstrumentGeometrie);
                            break;
                        case SiEConfigParameters.GP_DELETE_UNDERCUT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeRemoveUndercuts);
                            break;
                        case SiEConfigParameters.GP_MARGIN_RAMP_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampAngle);
                            break;
                        // As in the framework table, only the _FRAMEWORK ramp-thickness id is
                        // mapped here. The plain id falls to Unknown.
                        case SiEConfigParameters.GP_MARGIN_RAMP_THICKNESS_FRAMEWORK:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampThickness);
                            break;
                        case SiEConfigParameters.GP_BLOCK_UNDERCUT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeRemoveUndercuts);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // Implant abutment: unlike the crown tables, the contact strengths map to
                // AbutmentAnatomic* ids. Occlusal and wall thickness use the GP_WBS_*_THICKNESS
                // ids, not GP_MIN_*.
                case SiEParameterGroup.PARAMETER_GROUP_IMPLANTABUTMENT:
                    switch (parameter)
                    {
                        case SiEConfigParameters.GP_WBS_APPROX_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicAproximalContactStrength);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicOcclusalContactStrength);
                            break;
                        case SiEConfigParameters.GP_WBS_DYN_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicDynamicContactStrength);
                            break;
                        case SiEConfigParameters.GP_PRESEL_AP:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BiogenericPreselectionAnterior);
                            break;
                        case SiEConfigParameters.GP_PRESEL_PA:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BiogenericPreselectionPosterior);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_OFFSET:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicOcclusalMillingOffset);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicMinimalThicknessOcclusal);
                            break;
                        case SiEConfigParameters.GP_WBS_WALL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicMinimalThicknessRadial);
                            break;
                        // The width tolerance parameter resolves to the GingivalPlacementPressure
                        // id. The layer and framework abutment tables do the same with their own
                        // prefixes.
                        case SiEConfigParameters.GP_WBS_WIDTH_TOLERANCE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicGingivalPlacementPressure);
                            break;
                        // The insertion depth maps to the shared GingivalDepth id, which the
                        // bar-abutment and both abutment framework tables also use.
                        case SiEConfigParameters.ABUTMENT_IMPLANT_INSERTION_DEPTH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivalDepth);
                            break;
                        case SiEConfigParameters.GP_ANNIFORM_SPACER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentImplantSpacer);
                            break;
                        case SiEConfigParameters.GP_ADHESIVE_CAP_MARGIN_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAdhesiveCapMarginThickness);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The bottom and top abutment layers share one table keyed by the *_LAYER and
                // *_MINIMAL_THICKNESS parameter ids. They resolve to the same ids as the non-layer
                // parameters, for example GP_ANNIFORM_SPACER_LAYER to AbutmentImplantSpacer. The
                // shoulder width and angle layer ids reuse the AbutmentFramework* ids.
                case SiEParameterGroup.PARAMETER_GROUP_IMPLANTABUTMENT_BOTTOMLAYER:
                case SiEParameterGroup.PARAMETER_GROUP_IMPLANTABUTMENT_TOPLAYER:
                    switch (parameter)
                    {
                        case SiEConfigParameters.GP_WBS_OCCL_MINIMAL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicMinimalThicknessOcclusal);
                            break;
                        case SiEConfigParameters.GP_WBS_WALL_MINIMAL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicMinimalThicknessRadial);
                            break;
                        case SiEConfigParameters.GP_WBS_WIDTH_TOLERANCE_LAYER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicGingivalPlacementPressure);
                            break;
                        case SiEConfigParameters.ABUTMENT_IMPLANT_INSERTION_DEPTH_LAYER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivalDepth);
                            break;
                        case SiEConfigParameters.GP_ANNIFORM_SPACER_LAYER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentImplantSpacer);
                            break;
                        case SiEConfigParameters.GP_ADHESIVE_CAP_MARGIN_THICKNESS_LAYER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAdhesiveCapMarginThickness);
                            break;
                        case SiEConfigParameters.GP_CWBS_SHOULDER_WIDTH_LAYER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkShoulderWidth);
                            break;
                        case SiEConfigParameters.GP_CWBS_ANGLE_LAYER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkTelescopeAngle);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The bar-abutment table uses BAR_ABUTMENT_* parameter ids with BarAbutment* style
                // ids. The insertion depth goes to the shared GingivalDepth id.
                case SiEParameterGroup.PARAMETER_GROUP_BAR_ABUTMENTANATOMIC:
                    switch (parameter)
                    {
                        case SiEConfigParameters.BAR_ABUTMENT_OCCL_MINIMAL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarAbutmentAnatomicMinimalThicknessOcclusal);
                            break;
                        case SiEConfigParameters.BAR_ABUTMENT_WALL_MINIMAL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarAbutmentAnatomicMinimalThicknessRadial);
                            break;
                        case SiEConfigParameters.BAR_ABUTMENT_WIDTH_TOLERANCE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarAbutmentAnatomicGingivalPlacementPressure);
                            break;
                        case SiEConfigParameters.BAR_ABUTMENT_INSERTION_DEPTH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivalDepth);
                            break;
                        case SiEConfigParameters.BAR_ABUTMENT_CWBS_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarAbutmentAbutmentFrameworkTelescopeAngle);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The implant-abutment framework table maps contacts to the generic Crown* ids,
                // not to the AbutmentAnatomic* ids used by the plain abutment group.
                case SiEParameterGroup.PARAMETER_GROUP_IMPLANTABUTMENT_FRAMEWORK:
                    switch (parameter)
                    {
                        case SiEConfigParameters.GP_WBS_APPROX_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownAproximalContactStrength);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownOcclusalContactStrength);
                            break;
                        case SiEConfigParameters.GP_WBS_DYN_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownDynamicContactStrength);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkMinimalThicknessOcclusal);
                            break;
                        case SiEConfigParameters.GP_WBS_WALL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkMinimalThicknessRadial);
                            break;
                        case SiEConfigParameters.GP_WBS_WIDTH_TOLERANCE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkGingivalPlacementPressure);
                            break;
                        case SiEConfigParameters.GP_CWBS_SHOULDER_WIDTH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkShoulderWidth);
                            break;
                        case SiEConfigParameters.GP_CWBS_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkTelescopeAngle);
                            break;
                        case SiEConfigParameters.ABUTMENT_IMPLANT_INSERTION_DEPTH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivalDepth);
                            break;
                        case SiEConfigParameters.GP_CWBS_HEIGHT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkHeight);
                            break;
                        // Both eversion-widening parameters resolve to
                        // AbutmentFrameworkReducedToothGeo, so the bulge variant shares its style.
                        case SiEConfigParameters.GP_WIDTENING_CAUSED_BY_EVERSION:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkReducedToothGeo);
                            break;
                        case SiEConfigParameters.GP_WIDTENING_CAUSED_BY_EVERSION_BULGE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkReducedToothGeo);
                            break;
                        case SiEConfigParameters.GP_ANNIFORM_SPACER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentImplantSpacer);
                            break;
                        case SiEConfigParameters.GP_ADHESIVE_CAP_MARGIN_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAdhesiveCapMarginThickness);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The bottom-layer framework table mirrors the framework table with
                // AbutmentBottomLayer* ids. It lists only GP_WIDTENING_CAUSED_BY_EVERSION, so the
                // _BULGE variant gets Unknown here.
                case SiEParameterGroup.PARAMETER_GROUP_IMPLANTABUTMENT_BOTTOMLAYER_FRAMEWORK:
                    switch (parameter)
                    {
                        case SiEConfigParameters.GP_WBS_APPROX_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownAproximalContactStrength);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownOcclusalContactStrength);
                            break;
                        case SiEConfigParameters.GP_WBS_DYN_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownDynamicContactStrength);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentBottomLayerMinimalThicknessOcclusal);
                            break;
                        case SiEConfigParameters.GP_WBS_WALL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentBottomLayerMinimalThicknessRadial);
                            break;
                        case SiEConfigParameters.GP_WBS_WIDTH_TOLERANCE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentBottomLayerGingivalPlacementPressure);
                            break;
                        case SiEConfigParameters.GP_CWBS_SHOULDER_WIDTH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentBottomLayerShoulderWidth);
                            break;
                        case SiEConfigParameters.GP_CWBS_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentBottomLayerTelescopeAngle);
                            break;
                        case SiEConfigParameters.ABUTMENT_IMPLANT_INSERTION_DEPTH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivalDepth);
                            break;
                        case SiEConfigParameters.GP_CWBS_HEIGHT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentBottomLayerHeight);
                            break;
                        case SiEConfigParameters.GP_WIDTENING_CAUSED_BY_EVERSION:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentBottomLayerReducedToothGeo);
                            break;
                        case SiEConfigParameters.GP_ANNIFORM_SPACER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentImplantSpacer);
                            break;
                        case SiEConfigParameters.GP_ADHESIVE_CAP_MARGIN_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAdhesiveCapMarginThickness);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The anatomic pontic table uses PonticAnatomic* ids for contacts, gingival
                // spacing and the lingual angle, and the Biogeneric ids for preselection.
                case SiEParameterGroup.PARAMETER_GROUP_PONTIC:
                    switch (parameter)
                    {
                        case SiEConfigParameters.GP_PRESEL_AP:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BiogenericPreselectionAnterior);
                            break;
                        case SiEConfigParameters.GP_PRESEL_PA:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BiogenericPreselectionPosterior);
                            break;
                        case SiEConfigParameters.GP_WBS_APPROX_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticAnatomicApproxContact);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticAnatomicOcclusalContact);
                            break;
                        case SiEConfigParameters.GP_WBS_DYN_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticAnatomicDynamicContact);
                            break;
                        case SiEConfigParameters.GP_PONTIC_GINGIVAL_SPACE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticAnatomicGingivalSpacing);
                            break;
                        case SiEConfigParameters.GP_CWBS_ANGLE_SIDE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticAnatomicLingualOpeningAngle);
                            break;
                        // PushOffOutsideBaseline is shared by the pontic, pontic framework and
                        // pontic bottom-layer tables for the offset-baseline parameter.
                        case SiEConfigParameters.GP_PONTIC_OFFSET_BASELINE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PushOffOutsideBaseline);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The pontic framework table maps contacts to the generic Crown* ids and spacing
                // and angle to PonticFramework* ids.
                case SiEParameterGroup.PARAMETER_GROUP_PONTIC_FRAMEWORK:
                    switch (parameter)
                    {
                        case SiEConfigParameters.GP_WBS_APPROX_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownAproximalContactStrength);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownOcclusalContactStrength);
                            break;
                        case SiEConfigParameters.GP_WBS_DYN_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownDynamicContactStrength);
                            break;
                        case SiEConfigParameters.GP_PONTIC_GINGIVAL_SPACE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticFrameworkGingivalSpacing);
                            break;
                        case SiEConfigParameters.GP_CWBS_ANGLE_SIDE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticFrameworkLingualOpeningAngle);
                            break;
                        case SiEConfigParameters.GP_PONTIC_OFFSET_BASELINE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PushOffOutsideBaseline);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The bar-structure table covers only the connector, radius and distance
                // parameters, with the same ids as the crown-anatomic table.
                case SiEParameterGroup.PARAMETER_GROUP_BAR_STRUCTURE:
                    switch (parameter)
                    {
                        case SiEConfigParameters.GP_CROWN_HORIZONTAL_CONNECTOR:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.UseHorizontalConnector);
                            break;
                        case SiEConfigParameters.GP_CROWN_RADIUS_MIN:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrossSectionDiameter);
                            break;
                        case SiEConfigParameters.GP_CROWN_DISTANCE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.RestorationDistance);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // Both conbarbase groups share the base-plate and printing-support table. Each
                // parameter maps one-to-one to its own id.
                case SiEParameterGroup.PARAMETER_GROUP_BAR_CONBARBASE_STANDARD:
                case SiEParameterGroup.PARAMETER_GROUP_BAR_CONBARBASE_CONNECTINGBARBASE_ETC:
                    switch (parameter)
                    {
                        case SiEConfigParameters.BASEPLATE_HEIGHT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BasePlateHeight);
                            break;
                        case SiEConfigParameters.BASEPLATE_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BasePlateAngle);
                            break;
                        case SiEConfigParameters.BASEPLATE_DIAMETER_EXPANSION:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BasePlateDiameterExpansion);
                            break;
                        case SiEConfigParameters.SUPPORT_THICKNESS_MAXIMUM:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PrintingSupportMaximumThickness);
                            break;
                        case SiEConfigParameters.SUPPORT_THICKNESS_MINIMUM:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PrintingSupportMinimumThickness);
                            break;
                        case SiEConfigParameters.SUPPORT_QUALITYTHRESHOLD:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SupportQualityThreshold);
                            break;
                        case SiEConfigParameters.SUPPORT_DISTANCE_TO_RESTORATION:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SupportToRestoration);
                            break;
                        case SiEConfigParameters.SUPPORT_MINIMUM_PYRAMID_LENGTH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SupportPillarPyramidLength);
                            break;
                        case SiEConfigParameters.SUPPORT_MINIMUM_OVERHANGING_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SupportPillarMinimumOverhangAngle);
                            break;
                        case SiEConfigParameters.SUPPORT_MINIMUM_PILLAR_LENGTH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SupportPillarMinimumHeight);
                            break;
                        case SiEConfigParameters.PRINTING_DRAIN_CHANNEL_DIAMETER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PrintingDrainChannelDiameter);
                            break;
                        case SiEConfigParameters.PRINTING_CREATE_SUPPORTS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PrintingsCreateSupportsAlgorithm);
                            break;
                        case SiEConfigParameters.PRINTING_AUTO_ORIENTATION_STRATEGY:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PrintingAutoOrientationStrategy);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // Inlay: the contact strengths and the thickness, offset, spacer, milling and
                // undercut parameters get Inlay* ids. The margin ramp uses the Crown* ramp ids.
                case SiEParameterGroup.PARAMETER_GROUP_INLAY:
                    switch (parameter)
                    {
                        case SiEConfigParameters.GP_INLAY_INLAY_GAP:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayAdhesiveGap);
                            break;
                        case SiEConfigParameters.GP_WBS_APPROX_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayContactStrengthApproximal);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayContactStrengthOcclusal);
                            break;
                        case SiEConfigParameters.GP_WBS_DYN_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayContactStrengthDynamic);
                            break;
                        case SiEConfigParameters.GP_MIN_WALL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayMinimalRadialThickness);
                            break;
                        case SiEConfigParameters.GP_MIN_OCCL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayMinimalOcclusalThickness);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_OFFSET:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayOcclusalOffset);
                            break;
                        case SiEConfigParameters.GP_SPACER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlaySpacer);
                            break;
                        // As in the crown table, the margin-thickness key is read from
                        // configuration at update time, here from the inlay entry.
                        case SiEConfigParameters.GP_MARGIN_THICKNESS:
                            StyleResourceKey = SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.Inlay_MarginThickness_StyleResourceKey;
                            break;
                        case SiEConfigParameters.GP_MILLING_OFFSET:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayRegardInstrumentGeometrie);
                            break;
                        case SiEConfigParameters.GP_DELETE_UNDERCUT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayRemoveUndercuts);
                            break;
                        case SiEConfigParameters.GP_INLAY_RAMP_BLOCK_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayWallRampThickness);
                            break;
                        case SiEConfigParameters.GP_INLAY_RAMP_BLOCK_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayMinimalWallRampAngle);
                            break;
                        case SiEConfigParameters.GP_MARGIN_RAMP_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampAngle);
                            break;
                        case SiEConfigParameters.GP_MARGIN_RAMP_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampThickness);
                            break;
                        // Block undercut is also configuration-driven. The inlay-base group reads
                        // the same Inlay_BlockUndercut entry, so both resolve to one key.
                        case SiEConfigParameters.GP_BLOCK_UNDERCUT:
                            StyleResourceKey = SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.Inlay_BlockUndercut_StyleResourceKey;
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The inlay base has a single styled parameter, so it uses an if/else instead of a
                // switch. Every other id gets Unknown.
                case SiEParameterGroup.PARAMETER_GROUP_INLAY_BASE:
                    if (parameter == SiEConfigParameters.GP_INLAY_BASE_BLOCK_UNDERCUT)
                        StyleResourceKey = SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.Inlay_BlockUndercut_StyleResourceKey;
                    else
                        StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                    break;
                // The standard attachment parameters map one-to-one to Attachment* ids.
                case SiEParameterGroup.PARAMETER_GROUP_STANDARD_ATTACHMENT:
                    switch (parameter)
                    {
                        case SiEConfigParameters.STANDARDATTACHMENT_DIAMETER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AttachmentDiameter);
                            break;
                        case SiEConfigParameters.STANDARDATTACHMENT_BRIDGE_LENGTH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AttachmentBridgeLength);
                            break;
                        case SiEConfigParameters.STANDARDATTACHMENT_BRIDGE_WIDTH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AttachmentBridgeWidth);
                            break;
                        case SiEConfigParameters.STANDARDATTACHMENT_GINGIVA_DISTANCE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AttachmentGingivaDistance);
                            break;
                        case SiEConfigParameters.STANDARDATTACHMENT_HEIGHT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AttachmentHeight);
                            break;
                        case SiEConfigParameters.STANDARDATTACHMENT_SHOULDER_OFFSET:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AttachmentShoulderOffset);
                            break;
                        case SiEConfigParameters.STANDARDATTACHMENT_SPACER_VALUE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AttachmentSpacerValue);
                            break;
                        case SiEConfigParameters.STANDARDATTACHMENT_SHOULDER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AttachmentShoulder);
                            break;
                        case SiEConfigParameters.STANDARDATTACHMENT_GINGIVA_ADAPTION:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AttachmentGingivaAdaption);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // Veneer: the margin thickness comes from configuration. GP_MARGIN_RAMP_THICKNESS
                // maps to VeneerMarginRampWidth, and both undercut parameters share
                // VeneerRemoveUndercuts.
                case SiEParameterGroup.PARAMETER_GROUP_VENEER:
                    switch (parameter)
                    {
                        case SiEConfigParameters.GP_VENEER_MIN_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerMinimalThickness);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_OFFSET:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerOcclusalOffset);
                            break;
                        case SiEConfigParameters.GP_SPACER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerSpacer);
                            break;
                        case SiEConfigParameters.GP_MARGIN_THICKNESS:
                            StyleResourceKey = SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.Veneer_MarginThickness_StyleResourceKey;
                            break;
                        case SiEConfigParameters.GP_MILLING_OFFSET:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerRegardInstrumentGeometrie);
                            break;
                        case SiEConfigParameters.GP_DELETE_UNDERCUT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerRemoveUndercuts);
                            break;
                        case SiEConfigParameters.GP_MARGIN_RAMP_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerMarginRampWidth);
                            break;
                        case SiEConfigParameters.GP_MARGIN_RAMP_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerMarginRampAngle);
                            break;
                        case SiEConfigParameters.GP_BLOCK_UNDERCUT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerRemoveUndercuts);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The bar shape parameters map to Bar* ids. Note that BARSHAPE_CONTOUR becomes
                // BarSmoothing and BARSHAPE_END_CONTOUR becomes BarAdaptEnds.
                case SiEParameterGroup.PARAMETER_GROUP_BAR_SHAPE:
                    switch (parameter)
                    { 
                        case SiEConfigParameters.BARSHAPE_HEIGHT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarHeight);
                            break;
                        case SiEConfigParameters.BARSHAPE_WIDTH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarWidth);
                            break;
                        case SiEConfigParameters.BARSHAPE_INTERDENTAL:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarInterdentalSpace);
                            break;
                        case SiEConfigParameters.BARSHAPE_CONTOUR:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarSmoothing);
                            break;
                        case SiEConfigParameters.BARSHAPE_CONEANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarConeAngle);
                            break;
                        case SiEConfigParameters.BARSHAPE_STRAIGHTSEGMENT_LENGTH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarStraightSegment);
                            break;
                        case SiEConfigParameters.BARSHAPE_END_CONTOUR:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarAdaptEnds);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The pontic bottom layer includes a telescope angle, GP_CWBS_ANGLE, which the
                // other pontic tables do not list.
                case SiEParameterGroup.PARAMETER_GROUP_PONTIC_BOTTOMLAYER:
                    switch (parameter)
                    {
                        case SiEConfigParameters.GP_CWBS_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticBottomLayerTelescopeAngle);
                            break;
                        case SiEConfigParameters.GP_PONTIC_GINGIVAL_SPACE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticBottomLayerGingivalSpacing);
                            break;
                        case SiEConfigParameters.GP_CWBS_ANGLE_SIDE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticBottomLayerLingualOpeningAngle);
                            break;
                        case SiEConfigParameters.GP_PONTIC_OFFSET_BASELINE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PushOffOutsideBaseline);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The crown top layer uses CrownTopLayer* ids for its own parameters and the
                // Biogeneric ids for preselection. Both undercut parameters share
                // CrownTopLayerRemoveUndercuts.
                case SiEParameterGroup.PARAMETER_GROUP_CROWN_TOP_LAYER:
                    switch (parameter)
                    {
                        case SiEConfigParameters.GP_MIN_OCCL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerMinimalOcclusalThickness);
                            break;
                        case SiEConfigParameters.GP_MIN_WALL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerMinimalRadialThickness);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_OFFSET:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerOcclusalOffset);
                            break;
                        case SiEConfigParameters.GP_SPACER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerSpacer);
                            break;
                        case SiEConfigParameters.GP_SPACER_OCCLUSAL:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerSpacerOcclusal);
                            break;
                        case SiEConfigParameters.GP_SPACER_RADIAL:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerSpacerRadial);
                            break;
                        case SiEConfigParameters.GP_DELETE_UNDERCUT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerRemoveUndercuts);
                            break;
                        case SiEConfigParameters.GP_MILLING_OFFSET:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerRegardInstrumentGeometrie);
                            break;
                        case SiEConfigParameters.GP_WBS_APPROX_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerAproximalContactStrength);
                            break;
                        case SiEConfigParameters.GP_WBS_OCCL_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerOcclusalContactStrength);
                            break;
                        case SiEConfigParameters.GP_WBS_DYN_CONTACT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerDynamicContactStrength);
                            break;
                        case SiEConfigParameters.GP_PRESEL_AP:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BiogenericPreselectionAnterior);
                            break;
                        case SiEConfigParameters.GP_PRESEL_PA:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BiogenericPreselectionPosterior);
                            break;
                        case SiEConfigParameters.GP_BLOCK_UNDERCUT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerRemoveUndercuts);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The crown bottom layer uses CrownBottomLayer* ids, including a telescope angle.
                // The margin ramp uses the shared Crown* ramp ids.
                case SiEParameterGroup.PARAMETER_GROUP_CROWN_BOTTOM_LAYER:
                    switch (parameter)
                    {
                        case SiEConfigParameters.GP_MIN_OCCL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerMinimalThicknessOcclusal);
                            break;
                        case SiEConfigParameters.GP_MIN_WALL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerMinimalThicknessRadial);
                            break;
                        case SiEConfigParameters.GP_CWBS_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerTelescopeAngle);
                            break;
                        case SiEConfigParameters.GP_SPACER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerSpacer);
                            break;
                        case SiEConfigParameters.GP_SPACER_OCCLUSAL:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerSpacerOcclusal);
                            break;
                        case SiEConfigParameters.GP_SPACER_RADIAL:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerSpacerRadial);
                            break;
                        case SiEConfigParameters.GP_DELETE_UNDERCUT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerRemoveUndercuts);
                            break;
                        case SiEConfigParameters.GP_MILLING_OFFSET:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerRegardInstrumentGeometrie);
                            break;
                        case SiEConfigParameters.GP_MARGIN_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerMarginThickness);
                            break;
                        case SiEConfigParameters.GP_MARGIN_RAMP_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampAngle);
                            break;
                        case SiEConfigParameters.GP_MARGIN_RAMP_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampThickness);
                            break;
                        case SiEConfigParameters.GP_BLOCK_UNDERCUT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerRemoveUndercuts);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // Model production maps each MODEL_* parameter to a Model* id with the same stem.
                // The only exception is noted below.
                case SiEParameterGroup.PARAMETER_GROUP_MODEL_PRODUCTION:
                    switch (parameter)
                    {
                        case SiEConfigParameters.MODEL_BASEPLATE_DISTANCE: 
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBaseplateDistance);
                            break;
                        case SiEConfigParameters.MODEL_BASEPLATE_PIN_DIAMETER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBaseplatePinDiameter);
                            break;
                        case SiEConfigParameters.MODEL_BASEPLATE_PIN_LENGTH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBaseplatePinLength);
                            break;
                        case SiEConfigParameters.MODEL_BASEPLATE_PIN_SPACING:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBaseplatePinSpacing);
                            break;
                        case SiEConfigParameters.MODEL_BOTTOM_LABEL_DEPTH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBottomLabelDepth);
                            break;
                        case SiEConfigParameters.MODEL_BOTTOM_LABEL_ENABLED:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBottomLabelEnabled);
                            break;
                        case SiEConfigParameters.MODEL_BOTTOM_LABEL_HEIGHT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBottomLabelHeight);
                            break;
                        case SiEConfigParameters.MODEL_BOTTOM_LABEL_SAFETY:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBottomLabelSafety);
                            break;
                        case SiEConfigParameters.MODEL_BRIDGE_LABEL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBridgeLabelThickness);
                            break;
                        case SiEConfigParameters.MODEL_DIMENSION_HEIGHT_MAX:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelDimensionHeightMax);
                            break;
                        case SiEConfigParameters.MODEL_DIMENSION_HEIGHT_MIN:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelDimensionHeightMin);
                            break;
                        case SiEConfigParameters.MODEL_DITCHING_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelDitchingAngle);
                            break;
                        case SiEConfigParameters.MODEL_LATERAL_SPACE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelLateralSpace);
                            break;
                        case SiEConfigParameters.MODEL_SIDE_LABEL_ENABLED:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelSideLabelEnabled);
                            break;
                        case SiEConfigParameters.MODEL_SIDE_LABEL_HEIGHT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelSideLabelHeight);
                            break;
                        case SiEConfigParameters.MODEL_SIDE_LABEL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelSideLabelThickness);
                            break;
                        case SiEConfigParameters.MODEL_BASEPLATE_PIN_SAFETY:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBaseplatePinSafety);
                            break;
                        case SiEConfigParameters.MODEL_BRIDGE_PIN_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBridgePinThickness);
                            break;
                        case SiEConfigParameters.MODEL_CAVE_ALLOW_FULL_JAWS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelCaveAllowFullJaws);
                            break;
                        case SiEConfigParameters.MODEL_STACKING_INTERSEGMENT_CLEARANCE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelStackingInterSegmentClearance);
                            break;
                        case SiEConfigParameters.MODEL_BASEPLATE_OCCLUSAL_SPACE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBaseplateOcclusalSpace);
                            break;
                        case SiEConfigParameters.MODEL_BRIDGE_DIVERGATION_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBridgeDivergationAngle);
                            break;
                        case SiEConfigParameters.MODEL_DIMENSION_WIDTH_MAX:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelDimensionWidthMax);
                            break;
                        case SiEConfigParameters.MODEL_STACKING_EXPORT_UNDITCHED:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelStackingExportUnditched);
                            break;
                        case SiEConfigParameters.MODEL_ASSERT_MINIMUM_BUILD_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelAssertMinimumBuildAngle);
                            break;
                        case SiEConfigParameters.MODEL_BRIDGE_FREE_LENGTH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBridgeFreeLength);
                            break;
                        case SiEConfigParameters.MODEL_CAVE_ENABLED:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelCaveEnabled);
                            break;
                        case SiEConfigParameters.MODEL_CAVE_LATERAL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelCaveLateralThickness);
                            break;
                        case SiEConfigParameters.MODEL_CAVE_OCCLUSAL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelCaveOcclusalThickness);
                            break;
                        case SiEConfigParameters.MODEL_MINIMUM_BUILD_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelMinimumBuildAngle);
                            break;
                        case SiEConfigParameters.MODEL_DITCHING_HEIGHT_MIN:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelDitchingHeightMin);
                            break;
                        // MODEL_DITCHING_HEIGHT_START resolves to the same ModelDitchingHeightMin
                        // id as MODEL_DITCHING_HEIGHT_MIN, so both parameters share one style.
                        case SiEConfigParameters.MODEL_DITCHING_HEIGHT_START:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelDitchingHeightMin);
                            break;
                        case SiEConfigParameters.MODEL_SEGMENTATION_CUT_WIDTH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelSegmentationCutWidth);
                            break;
                        case SiEConfigParameters.MODEL_STACKING_EXPORT_STACKED:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelStackingExportStacked);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The virtual articulator parameters map one-to-one to VirtualArticulator* ids,
                // with separate left and right ids for the sagittal and Bennett values.
                case SiEParameterGroup.PARAMETER_GROUP_VIRTUAL_ARTICULATOR:
                    switch (parameter)
                    {
                        case SiEConfigParameters.VIRTUAL_ARTICULATOR_ARMS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorArms);
                            break;
                        case SiEConfigParameters.VIRTUAL_ARTICULATOR_BASE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorBase);
                            break;
                        case SiEConfigParameters.VIRTUAL_ARTICULATOR_HEIGHT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorHeight);
                            break;
                        case SiEConfigParameters.VIRTUAL_ARTICULATOR_SAGITAL_RIGHT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorSagitalRight);
                            break;
                        case SiEConfigParameters.VIRTUAL_ARTICULATOR_SAGITAL_LEFT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorSagitalLeft);
                            break;
                        case SiEConfigParameters.VIRTUAL_ARTICULATOR_BENNET_RIGHT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorBennetRight);
                            break;
                        case SiEConfigParameters.VIRTUAL_ARTICULATOR_BENNET_LEFT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorBennetLeft);
                            break;
                        case SiEConfigParameters.VIRTUAL_ARTICULATOR_BENNET_SIDE_SHIFT_RIGHT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorBennetSideShiftRight);
                            break;
                        case SiEConfigParameters.VIRTUAL_ARTICULATOR_BENNET_SIDE_SHIFT_LEFT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorBennetSideShiftLeft);
                            break;
                        case SiEConfigParameters.VIRTUAL_ARTICULATOR_BALKWILL:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorBalkwill);
                            break;
                        case SiEConfigParameters.VIRTUAL_ARTICULATOR_INCLUDE_RESTORATIONS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorIncludeRestorations);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The model template, its bottom layer and the titanium base share this table of
                // MODEL_SPOOL_* parameters mapped to Template* ids.
                case SiEParameterGroup.PARAMETER_GROUP_MODEL_TEMPLATE:
                case SiEParameterGroup.PARAMETER_GROUP_MODEL_TEMPLATE_BOTTOMLAYER:
                case SiEParameterGroup.PARAMETER_GROUP_TITANIUMBASE:
                    switch (parameter)
                    {
                        case SiEConfigParameters.MODEL_SPOOL_SPACER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.TemplateSpacer);
                            break;
                        case SiEConfigParameters.MODEL_SPOOL_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.TemplateThickness);
                            break;
                        case SiEConfigParameters.MODEL_SPOOL_THICKNESS_MIN:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.TemplateThicknessMin);
                            break;
                        case SiEConfigParameters.MODEL_SPOOL_MILLED_BOTTOM:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.TemplateMilledBottom);
                            break;
                        case SiEConfigParameters.MODEL_SPOOL_TOOL_DIAMETER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.TemplateToolDiameter);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The nesting parameters map to Nesting* ids. The sinter support thickness belongs
                // to this group too.
                case SiEParameterGroup.PARAMETER_GROUP_MODEL_NESTING:
                    switch (parameter)
                    {
                        case SiEConfigParameters.MODEL_NESTING_RONDE_WALL:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.NestingRondeWall);
                            break;
                        case SiEConfigParameters.MODEL_NESTING_BLOCK_WALL_SIDE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.NestingBlockWallSide);
                            break;
                        case SiEConfigParameters.MODEL_NESTING_BLOCK_WALL_TOP:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.NestingBlockWallTop);
                            break;
                        case SiEConfigParameters.MODEL_NESTING_CONNECTORS_XY:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.NestingConnectorsXY);
                            break;
                        case SiEConfigParameters.MODEL_NESTING_SPIDER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.NestingSpider);
                            break;
                        case SiEConfigParameters.MODEL_NESTING_ROBUSTNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.NestingRobustness);
                            break;
                        case SiEConfigParameters.MODEL_SINTER_SUPPORT_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SinterSupportThickness);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The curing-tank group has one styled parameter, checked with an if/else. Every
                // other id gets Unknown.
                case SiEParameterGroup.PARAMETER_GROUP_CONTROLLED_CURING_TANK:
                    if (parameter == SiEConfigParameters.CCT_CAM_HEATER_FACILITY_TEMPERATURE)
                        StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CCTCamHeaterTemperature);
                    else
                        StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                    break;
                // Gingiva: the spacer, thickness, milling and undercut parameters map to Gingiva*
                // ids. GP_GINGIVA_COMBINE_TEETH resolves to GingivaSmoothPalatinum.
                case SiEParameterGroup.PARAMETER_GROUP_GINGIVA:
                    switch (parameter)
                    {
                        case SiEConfigParameters.GP_GINGIVA_SPACER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaCleaningSpacer);
                            break;
                        case SiEConfigParameters.GP_WBS_SPACER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaSpacer);
                            break;
                        case SiEConfigParameters.GP_WBS_SPACER_IMPLANT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaImplantSpacer);
                            break;
                        case SiEConfigParameters.GP_GINGIVA_MIN_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaMinimalThickness);
                            break;
                        case SiEConfigParameters.GP_GINGIVA_MARGIN_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaMarginThickness);
                            break;
                        case SiEConfigParameters.GP_MILLING_OFFSET:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaRegardInstrumentGeometrie);
                            break;
                        case SiEConfigParameters.GP_DELETE_UNDERCUT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaRemoveUndercuts);
                            break;
                        case SiEConfigParameters.GP_GINGIVA_COMBINE_TEETH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaSmoothPalatinum);
                            break;
                        case SiEConfigParameters.GP_BLOCK_UNDERCUT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaRemoveUndercuts);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The partial framework lists only the telescope angle and block undercut. Both
                // reuse Gingiva* ids.
                case SiEParameterGroup.PARAMETER_GROUP_PARTIAL_FRAMEWORK:
                    switch (parameter)
                    {
                        case SiEConfigParameters.GP_CWBS_ANGLE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaTelescopeAngle);
                            break;
                        case SiEConfigParameters.GP_BLOCK_UNDERCUT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaRemoveUndercuts);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The bar bushing table maps the use flag and the bushing dimensions.
                // BUSHING_CHANNEL_DIAMETER resolves to BushingInnerDiameter.
                case SiEParameterGroup.PARAMETER_GROUP_BAR_BUSHING:
                    switch (parameter)
                    {
                        case SiEConfigParameters.GP_BARSHAPE_USE_BUSHING:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.UseBushing);
                            break;
                        case SiEConfigParameters.BUSHING_SPOON_HEAD_DIAMETER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SpoonHeadDiameter);
                            break;
                        case SiEConfigParameters.BUSHING_GUIDE_THICKNESS:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingGuideThickness);
                            break;
                        case SiEConfigParameters.BUSHING_DIAMETER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingDiameter);
                            break;
                        case SiEConfigParameters.BUSHING_CHANNEL_DIAMETER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingInnerDiameter);
                            break;
                        case SiEConfigParameters.BUSHING_HEIGHT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingHeight);
                            break;
                        case SiEConfigParameters.BUSHING_SAFETY_DISTANCE_TO_GLUETO:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingGlueSafetyDistance);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The spoon-bushing conbarbase and temp-abutment groups share this table. The use
                // flag, spoon head diameter and glue safety distance reuse the same ids as the bar
                // bushing table.
                case SiEParameterGroup.PARAMETER_GROUP_BAR_CONBARBASE_SPOONBUSHING:
                case SiEParameterGroup.PARAMETER_GROUP_CONNECTINGBARBASE_TEMP_ABUTMENT:
                    switch (parameter)
                    {
                        case SiEConfigParameters.GP_BARSHAPE_USE_BUSHING:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.UseBushing);
                            break;
                        case SiEConfigParameters.BUSHING_LIP_DIAMETER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingLipDiameter);
                            break;
                        case SiEConfigParameters.BUSHING_LIP_HEIGHT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingLipHeight);
                            break;
                        case SiEConfigParameters.BUSHING_SAFETY_DISTANCE_TO_GLUETO:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingGlueSafetyDistance);
                            break;
                        case SiEConfigParameters.BUSHING_SPOON_FORWARD_DIAMETER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SpoonBushingDiameter);
                            break;
                        case SiEConfigParameters.BUSHING_SPOON_FORWARD_HEIGHT:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SpoonBushingHeight);
                            break;
                        case SiEConfigParameters.BUSHING_SPOON_HEAD_DIAMETER:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SpoonHeadDiameter);
                            break;
                        case SiEConfigParameters.BUSHING_HEAD_HEIGHT_SPOON:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SpoonHeadHeightManufacturer);
                            break;
                        case SiEConfigParameters.BUSHING_HEAD_HEIGHT_MILLING:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SpoonHeadHeightEvvovik);
                            break;
                        case SiEConfigParameters.BUSHING_DRILL_LENGTH:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.DrillLength);
                            break;
                        case SiEConfigParameters.BUSHING_TIP_TO_IMPLANT_TOP:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingTipToImplantTop);
                            break;
                        case SiEConfigParameters.BUSHING_TOP_TO_IMPLANT_TIP:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingTopToImplantTip);
                            break;
                        case SiEConfigParameters.BUSHING_USE_EVVOVIK_DRILL_KEY:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.UseEvvovikDrillKey);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The cavity check has two parameters, ideal and tolerance, each with its own id.
                case SiEParameterGroup.PARAMETER_GROUP_INTRAORAL_CAVITY_CHECK:
                    switch (parameter)
                    {
                        case SiEConfigParameters.INTRAORAL_CAVITY_IDEAL:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CavityIdeal);
                            break;
                        case SiEConfigParameters.INTRAORAL_CAVITY_TOLERANCE:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CavityTolerance);
                            break;
                        default:
                            StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // This case ignores the parameter and uses the SiEParameterGroup value itself as
                // the resource id. A matching resource must be keyed with that group value,
                // because a SiEParameterGroupType id is a different boxed type and never compares
                // equal.
                case SiEParameterGroup.PARAMETER_GROUP_BAR_STANDARD:
                    StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroup.PARAMETER_GROUP_BAR_STANDARD);
                    break;
                // Unlisted groups get Unknown, just like unlisted parameters inside a listed
                // group.
                default:
                    StyleResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                    break;
            }
        }

        protected override string OnGetAutomationId()
        {
            // Without an OriginalValue the id is an empty string, not null.
            string result = string.Empty;
            if (OriginalValue != null)
                result = OriginalValue.m_eParamterGroup.ToString() + "_" + OriginalValue.m_eParameters.ToString();
            return result;
        }

        /// <summary>
        /// Applies a partial update. The base runs first, and then each field is applied only when
        /// the update carries it: nullable flags need HasValue, and strings must not be the ignore
        /// template. Fields that are absent leave the current state untouched. A null update does
        /// nothing beyond the base call.
        /// </summary>
        protected override void OnUpdate(SiSConfigParametersInfo updateValue)
        {
            base.OnUpdate(updateValue);

            if (updateValue != null)
            {
                // Only new-data updates set the style key and the translated header. Later updates
                // for the same item leave both as they were.
                if (updateValue.eMsgAction == SiEMessageAction.E_NEW_DATA)
                {
                    // The translation key is "IDS_" plus the parameter's enum name, for example
                    // "IDS_GP_SPACER". If the lookup returns null, Header keeps its previous
                    // value.
                    object value = SiCLanguageManager.TranslateString("IDS_" + updateValue.m_eParameters, "");
                    // The style key is chosen from the update's group and parameter, not from
                    // OriginalValue. A new-data update therefore sets the key for whatever pair it
                    // carries.
                    SetParameterDetails(updateValue.m_eParamterGroup, updateValue.m_eParameters);
                    if (value != null)
                    {
                        Header = value.ToString();
                    }
                }

                if (!SiSStringTemplates.IsIgnore(updateValue.m_sDescription))
                {
                    object value = SiCLanguageManager.TranslateString("IDS_" + updateValue.m_eParameters + "_Description", "");
                    if (value != null)
                        Description = value.ToString();
                    else
                        Description = updateValue.m_sDescription;
                }

                // Whether the item can be unlocked drives banner visibility. A read-only update
                // further down can still force the banner hidden afterwards.
                if (updateValue.m_bIsUnlockable.HasValue)
                    IsBannerVisible = updateValue.m_bIsUnlockable.Value;

                // The unlocked flag drives the banner's checked state, which switches the flag
                // between the lock and unlock icons. This branch also reads
                // m_checkedInfo.isSelected as a bool, so an update carrying m_bIsUnlocked must
                // carry m_checkedInfo with isSelected set. Otherwise the access or the cast
                // throws.
                if (updateValue.m_bIsUnlocked.HasValue)
                {
                    IsBannerChecked = updateValue.m_bIsUnlocked.Value;
                    IsEnabled = (bool)updateValue.m_checkedInfo.isSelected;
                }
                // Whether the unlock toggle can be used is set independently of whether the item
                // is unlocked.
                if (updateValue.m_bIsUnlockEnabled.HasValue)
                    IsBannerEnabled = updateValue.m_bIsUnlockEnabled.Value;

                // Maps the visual level to the notification state. Any other level hits the empty
                // default and leaves Notification at its previous value.
                switch (updateValue.m_eParameterVisualValue)
                {
                    case SiEParameterVisualValue.ENUM_VISUAL_VALUE_LEVEL_NORMAL:
                        Notification = SiEMasterDetailControlItemNotification.Normal;
                        break;
                    case SiEParameterVisualValue.ENUM_VISUAL_VALUE_LEVEL_WARNING:
                        Notification = SiEMasterDetailControlItemNotification.Warning;
                        break;
                    case SiEParameterVisualValue.ENUM_VISUAL_VALUE_LEVEL_ERROR:
                        Notification = SiEMasterDetailControlItemNotification.Error;
                        break;
                    default:
                        break;
                }

                // The same description check guards the banner texts. Unlike Description above,
                // the banner texts take the raw m_sDescription without translation.
                if (!SiSStringTemplates.IsIgnore(updateValue.m_sDescription))
                {
                    BannerDescription = updateValue.m_sDescription;
                    BannerCheckedDescription = updateValue.m_sDescription;

                    // Only in the flat control style, and only when range info is present, is a
                    // value text written. It is the number followed by the unit: for example,
                    // m_dValue 0.5 with m_sUnit "mm" gives "0.5 mm". Formatting follows the
                    // current culture, so a German culture gives "0,5 mm".
                    if (SiCThemeSettings.CurrentControlStyle == EControlStyle.WPF_Controls_FenraNo_Style_Flat && updateValue.m_rangeInfo != null)
                    {
                        var valueText = updateValue.m_rangeInfo.m_dValue.ToString() + " " + updateValue.m_rangeInfo.m_sUnit;
                        // SetCurrentValue changes the effective value but keeps any binding on
                        // ValueTextProperty in place. A plain SetValue would replace a one-way
                        // binding.
                        SetCurrentValue(ValueTextProperty, valueText);
                    }
                }

                // A later update can change whether the banner may fully expand, in either
                // direction, whenever it carries the flag.
                if (updateValue.m_bCanBannerFullExpanded.HasValue)
                    CanBannerFullExpanded = updateValue.m_bCanBannerFullExpanded.Value;

                // Only a true read-only flag is applied here. It also hides the banner and
                // disables the item, overriding what the unlock fields set above. A false flag
                // changes nothing, so this method never makes an item editable again.
                if (updateValue.m_tsIsReadOnly.HasValue && updateValue.m_tsIsReadOnly.Value)
                {
                    IsReadOnly = (bool)updateValue.m_tsIsReadOnly;
                    IsBannerVisible = false;
                    IsEnabled = false;
                }

                // The default enum value is treated as "no parameter given". ParameterType
                // therefore keeps the last real parameter id.
                if (updateValue.m_eParameters != default(SiEConfigParameters))
                {
                    ParameterType = updateValue.m_eParameters;
                }
            }
        }

        /// <summary>
        /// Empty virtual hook. Nothing in this class calls it, so when it runs depends entirely on
        /// its callers.
        /// </summary>
        public virtual void OnAfterUpdate()
        {
        }

        /// <summary>
        /// Merges the fields an update carries into OriginalValue, after the base has done its own
        /// update. OriginalValue thus builds up the latest known values, and OnIsSelectedChanged
        /// copies it into outgoing messages. OriginalValue must not be null whenever a non-null
        /// update arrives, because its fields are written directly.
        /// </summary>
        protected override void OnUpdateOriginalValue(SiSConfigParametersInfo updateValue)
        {
            base.OnUpdateOriginalValue(updateValue);

            if (updateValue != null)
            {
                // Each nullable flag is copied only when present, so a partial update cannot reset
                // a flag to null.
                if (updateValue.m_bIsUnlockable.HasValue)
                    OriginalValue.m_bIsUnlockable = updateValue.m_bIsUnlockable;

                if (updateValue.m_bIsUnlocked.HasValue)
                    OriginalValue.m_bIsUnlocked = updateValue.m_bIsUnlocked;

                // isEnabled is merged here but not read anywhere in OnUpdate. In this class it
                // only travels with OriginalValue into outgoing messages.
                if (updateValue.isEnabled.HasValue)
                    OriginalValue.isEnabled = updateValue.isEnabled;

                if (updateValue.m_bCanBannerFullExpanded.HasValue)
                    OriginalValue.m_bCanBannerFullExpanded = updateValue.m_bCanBannerFullExpanded;

                // Strings are merged only when they are not the ignore template. The header, help
                // text and UUID follow the same rule below.
                if (!SiSStringTemplates.IsIgnore(updateValue.m_sDescription))
                    OriginalValue.m_sDescription = updateValue.m_sDescription;

                if (!SiSStringTemplates.IsIgnore(updateValue.m_sHeader))
                    OriginalValue.m_sHeader = updateValue.m_sHeader;

                if (!SiSStringTemplates.IsIgnore(updateValue.m_sHelpText))
                    OriginalValue.m_sHelpText = updateValue.m_sHelpText;

                // The UUID is checked with the same ignore-template test as the text fields, so an
                // update without one keeps the stored UUID.
                if (!SiSStringTemplates.IsIgnore(updateValue.m_UUID))
                    OriginalValue.m_UUID = updateValue.m_UUID;
            }
        }

        /// <summary>
        /// Publishes the selection to the selection list. It runs after the base handling, and only
        /// when the item has become selected outside an update.
        /// </summary>
        protected override void OnIsSelectedChanged(EventArgs e)
        {
            base.OnIsSelectedChanged(e);

            // In the flat style, instances of these two types return here and send no message from
            // this method.
            if (SiCThemeSettings.CurrentControlStyle == EControlStyle.WPF_Controls_FenraNo_Style_Flat
                && (this is SiCParameterEditorListViewModel || this is SiCParameterEditorItemSliderViewModel))
            {
                return; 
            }

            // Deselection sends nothing. Selection changes that happen while IsUpdating is true
            // are skipped, so applying an update does not produce an outgoing message.
            if (IsSelected && !IsUpdating)
            {
                SiSMessageWFASelectionListData msg = new SiSMessageWFASelectionListData();
                // The message targets the parameter editor's selection list as a single click.
                msg.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.PARAMETER_EDITOR);
                msg.selectionClickType = SiESelectionClickType.SINGLE_CLICK;
                // The record is deep-copied, so clearing fields on the message below never touches
                // OriginalValue. Later merges into OriginalValue also cannot change a message
                // already sent.
                msg.m_ParameterInfo = SiCDeepCopyHelper.DeepCopy(OriginalValue);

                // prevent usage of SiERangeManipulation enum type otherwise the selection list do not update the rangemanipulation value in the list
                if (msg.m_ParameterInfo.m_rangeInfo != null)
                    msg.m_ParameterInfo.m_rangeInfo.m_eRangeManipulation = SiERangeManipulation.UNDEFINED;
                // Likewise, the checked state is cleared only on the copy. The message then
                // carries no selection value for the checked info.
                if (msg.m_ParameterInfo.m_checkedInfo != null)
                    msg.m_ParameterInfo.m_checkedInfo.isSelected = null;
                // The manager singleton receives the finished message. Any handling beyond this
                // call happens outside this class.
                SiCSelectionListManager.Instance.Send(msg);
            }
        }
        #endregion
    }
}
