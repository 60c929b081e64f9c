/*
 * Chooses, per configuration parameter, which compact editor view model shows it and whether the
 * parameter can be locked. Both decisions are fixed switch tables that a derived configuration
 * replaces by overriding the virtual methods.
 */
using System.Windows;
using System.Windows.Controls;
using VelleVan.Consts;
using VelleVan;
using SiCommonGUI.ViewModel;
using System.Xml.Serialization;

namespace SiCommonGUI.Configuration
{
    public partial class SiCParameterConfigurationDefault : SiIParameterConfiguration
    {
        /// <summary>
        /// Picks the editor by parameter ID: the eight listed IDs get a checkbox view model, and
        /// every other ID, including any enum value added later, falls to the slider view model, so
        /// a new on/off parameter shows as a slider until it is listed here.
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
        /// Only the seven listed parameters report as lockable; any other value returns false.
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
    }
}
