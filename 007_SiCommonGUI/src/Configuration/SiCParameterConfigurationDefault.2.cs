using System.Windows;
using System.Windows.Controls;
using VelleVan.Consts;
using VelleVan;
using SiCommonGUI.ViewModel;
using System.Xml.Serialization;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Per-parameter presentation rules for the parameter editors; each method is virtual so a
    /// product can change one rule and keep the others.
    /// </summary>
    public class SiCParameterConfigurationDefault : SiIParameterConfiguration
    {
        /// <summary>
        /// A new key is built on each read; ComponentResourceKey compares by type and resource id,
        /// so a fresh instance still finds the same style.
        /// </summary>
        public virtual ComponentResourceKey CrownAnatomic_MarginThickness_StyleResourceKey => new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginThickness);

        public virtual ComponentResourceKey Inlay_BlockUndercut_StyleResourceKey => new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayRemoveUndercuts);

        public virtual ComponentResourceKey Inlay_MarginThickness_StyleResourceKey => new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayMarginThickness);

        public virtual ComponentResourceKey Veneer_MarginThickness_StyleResourceKey => new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerMarginThickness);

        /// <summary>
        /// Only the listed on/off parameters get a check box; every other ID, including any newly
        /// added one, falls through to a slider, so a new boolean parameter must be added to this
        /// list.
        /// </summary>
        public virtual SiCParameterEditorCompactItemViewModel GetParameterViewModel(SiSParameterValueCompactInfo parameter)
        {
            switch (parameter.m_eParameterID)
            {
                case SiEConfigParameters.PARAMETER_USE_TURBO_MODE:
                case SiEConfigParameters.PARAMETER_CHANGE_RESTORATION_COLOR:
                case SiEConfigParameters.PARAMETER_GINGIVAL_COLORING:
                case SiEConfigParameters.PARAMETER_MEDICAMENT_AFFECTS_COLOR:
                case SiEConfigParameters.PARAMETER_AUTO_POSITIONING:
                case SiEConfigParameters.PARAMETER_ASK_IMPLANT_SANDBLASTING_PALPITATION:
                case SiEConfigParameters.PARAMETER_DYE_PENETRATION_VISIBLE:
                case SiEConfigParameters.PARAMETER_CORRELATE_REPLICADENT:
                    {
                        return new SiCParameterEditorCompactItemCheckBoxViewModel(parameter);
                    }

                default:
                    return new SiCParameterEditorCompactItemSliderViewModel(parameter);
            }
        }

        /// <summary>
        /// Listed parameters map to STEP_UP or MILLIMETER_DOUBLE_MODIFIED_COLOR; all others,
        /// including new IDs, are MILLIMETER_DOUBLE. C# rejects a case label used twice, so move a
        /// parameter between lists rather than copying it.
        /// </summary>
        public virtual SiEParameterUnit GetUnit(SiEConfigParameters parameter)
        {
            switch (parameter)
            {
                case SiEConfigParameters.PARAMETER_RADIAL_SPACER:
                case SiEConfigParameters.PARAMETER_RED_GINGIVAL_COLORING_POINT1:
                case SiEConfigParameters.PARAMETER_OCCLUSAL_SPACER:
                case SiEConfigParameters.PARAMETER_RED_GINGIVAL_COLORING_POINT6:
                case SiEConfigParameters.PARAMETER_MINIMUM_OCCLUSAL_THICKNESS:
                case SiEConfigParameters.PARAMETER_MINIMUM_WALL_THICKNESS_TOP:
                case SiEConfigParameters.PARAMETER_PANG_GINGIVAL_COLORING_POINT1:
                case SiEConfigParameters.PARAMETER_REMOVE_UNDERCUTS_DISTANCE:
                case SiEConfigParameters.PARAMETER_MINIMUM_WALL_THICKNESS_OUTSIDE:
                case SiEConfigParameters.PARAMETER_MINIMUM_MARGIN_THICKNESS:
                case SiEConfigParameters.PARAMETER_DISTANCE_TO_OPPOSING_TOOTH:
                case SiEConfigParameters.PARAMETER_MAXIMUM_ALLOWED_FLANK_ANGLE:
                case SiEConfigParameters.PARAMETER_VEIN_INSTRUMENT_DRIVE:
                case SiEConfigParameters.PARAMETER_TRIM_LINE_SEMI_OPEN_DISTANCE_SMALL:
                case SiEConfigParameters.PARAMETER_TRIM_LINE_SEMI_OPEN2_DISTANCE:
                case SiEConfigParameters.PARAMETER_OCCLUSAL_CONTACT_THICKNESS:
                    {
                        return SiEParameterUnit.STEP_UP;
                    }

                case SiEConfigParameters.PARAMETER_TRIM_LINE_DISTANCE:
                case SiEConfigParameters.PARAMETER_TRIM_LINE_SEMI_OPEN_DISTANCE:
                case SiEConfigParameters.PARAMETER_EMERGENCE_PROFILE_EXPOSURE:
                case SiEConfigParameters.PARAMETER_SMOOTHING_FACTOR_WHOLE_TOOTH:
                case SiEConfigParameters.PARAMETER_SMOOTHING_FACTOR_PARTIAL:
                case SiEConfigParameters.PARAMETER_REMOVE_CEMENT_GAP_WIDTH:
                case SiEConfigParameters.PARAMETER_DISTANCE_SUPPORTING_POINTS:
                case SiEConfigParameters.PARAMETER_OCCLUSAL_LIFT:
                case SiEConfigParameters.PARAMETER_OCCLUSAL_REMOVAL:
                case SiEConfigParameters.PARAMETER_CEREC_GUIDE_OPENING_TOLERANCE:
                case SiEConfigParameters.PARAMETER_CEREC_GUIDE_ALIGNMENT_DISTANCE:
                case SiEConfigParameters.PARAMETER_CEREC_GUIDE_ALIGNMENT_PENETRATION_DEPTH:
                case SiEConfigParameters.PARAMETER_CEREC_GUIDE_ALIGNMENT_TOLERANCE:
                    {
                        return SiEParameterUnit.MILLIMETER_DOUBLE_MODIFIED_COLOR;
                    }

                default:
                    return SiEParameterUnit.MILLIMETER_DOUBLE;
            }
        }

        /// <summary>
        /// Number of digits after the decimal point: 1 or 2 for the listed parameters, 0 for all
        /// others. With 2, a value shows hundredths such as 0.05; with 0, only whole numbers.
        /// </summary>
        public virtual int GetPrecision(SiEConfigParameters parameter)
        {
            switch (parameter)
            {
                case SiEConfigParameters.PARAMETER_EMERGENCE_PROFILE_EXPOSURE:
                case SiEConfigParameters.PARAMETER_REMOVE_CEMENT_GAP_WIDTH:
                case SiEConfigParameters.PARAMETER_DISTANCE_SUPPORTING_POINTS:
                case SiEConfigParameters.PARAMETER_OCCLUSAL_LIFT:
                case SiEConfigParameters.PARAMETER_CEREC_GUIDE_OPENING_TOLERANCE:
                case SiEConfigParameters.PARAMETER_CEREC_GUIDE_ALIGNMENT_DISTANCE:
                    {
                        return 1;
                    }

                case SiEConfigParameters.PARAMETER_IMPLANT_SCREW_HOLE_DEPTH:
                case SiEConfigParameters.PARAMETER_SMOOTHING_FACTOR_WHOLE_TOOTH:
                case SiEConfigParameters.PARAMETER_SMOOTHING_FACTOR_PARTIAL:
                case SiEConfigParameters.PARAMETER_OCCLUSAL_REMOVAL:
                case SiEConfigParameters.PARAMETER_CEREC_GUIDE_ALIGNMENT_PENETRATION_DEPTH:
                case SiEConfigParameters.PARAMETER_CEREC_GUIDE_ALIGNMENT_TOLERANCE:
                case SiEConfigParameters.PARAMETER_REPLICADENT_FACTOR:
                case SiEConfigParameters.PARAMETER_REPLICADENT_FACTOR_BRIDGE:
                case SiEConfigParameters.PARAMETER_REPLICADENT_FACTOR_VENEER:
                    {
                        return 2;
                    }

                default:
                    {
                        return 0; //no digits after the dot
                    }
            }
        }

        /// <summary>
        /// Only the listed parameters can be locked; every other parameter returns false.
        /// </summary>
        public virtual bool GetIsLockable(SiEConfigParameters parameter)
        {
            switch (parameter)
            {
                case SiEConfigParameters.PARAMETER_MINIMUM_WALL_THICKNESS_INSIDE:
                case SiEConfigParameters.PARAMETER_STATIC_RESTORATION_OPACITY:
                case SiEConfigParameters.PARAMETER_CONTRAST:
                case SiEConfigParameters.PARAMETER_RED_GINGIVAL_COLORING_POINT4:
                case SiEConfigParameters.PARAMETER_FLYING_TIME_ALLOWED:
                case SiEConfigParameters.PARAMETER_BRIGHTNESS:
                case SiEConfigParameters.PARAMETER_MARGIN_LINE_OFFSET:
                    {
                        return true;
                    }

                default:
                    return false;
            }
        }

        /// <summary>
        /// Every parameter steps by 0.001, finer than the at most two decimals GetPrecision allows,
        /// so the slider step never limits the shown precision.
        /// </summary>
        public virtual double GetTickFrequency(SiEConfigParameters parameter)
        {
            return 0.001;
        }

        /// <summary>
        /// Everything is visible in the default; the group, config, license and split arguments are
        /// ignored here and exist for overrides.
        /// </summary>
        public virtual bool GetIsVisible(SiEConfigParameters parameter, SiEParameterGroup parameterGroup, bool isInConfig, bool hasExtendedLicense, bool isSplitted)
        {
            return true;
        }

        /// <summary>
        /// Every parameter gets index 0, so the default imposes no order of its own.
        /// </summary>
        public virtual int GetSortingIndex(SiEConfigParameters parameter)
        {
                return 0;
        }

        /// <summary>
        /// Compact parameters are off by default; a derived configuration returns true to enable
        /// them.
        /// </summary>
        public virtual bool CanUseCompactParameters()
        {
            return false;
        }
    }
}
