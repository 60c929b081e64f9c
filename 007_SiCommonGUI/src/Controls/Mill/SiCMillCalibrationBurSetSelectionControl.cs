/*
 * Calibration form of the bur-set selection control. It takes its selection data through the
 * constructor and uses a default style keyed by its own type. When the template is applied, it
 * wires the click events of two check box parts to the inherited OnBurSetClicked handler and
 * subscribes to Unloaded.
 */
using VelleVan.Consts;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.Mill
{
    /// <summary>
    /// These attributes declare two expected check box parts, named by the private constants
    /// further down.
    /// </summary>
    [TemplatePart(Name = TemplatePartNameBur1, Type = typeof(CheckBox))]
    [TemplatePart(Name = TemplatePartNameBur2, Type = typeof(CheckBox))]
    public class SiCMillCalibrationBurSetSelectionControl : SiCMillBurSetSelectionControl
    {
        #region Constructor
        public SiCMillCalibrationBurSetSelectionControl(SiSMessageGUINewMillSelectionListData data)
        {
            SelectionData = data;
        }
        #endregion

        #region DependencyProperties

        #endregion

        #region RoutedEvents

        #endregion

        #region Events

        #endregion

        #region Properties

        #endregion

        #region Overrides
        static SiCMillCalibrationBurSetSelectionControl()
        {
            // WPF looks up a theme style keyed by this type instead of the base class's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMillCalibrationBurSetSelectionControl), new FrameworkPropertyMetadata(typeof(SiCMillCalibrationBurSetSelectionControl)));
        }

        #endregion

        #region Event Handlers

        #endregion

        #region Methods

        #endregion
        private const string TemplatePartNameBur1 = "PART_Bur1";
        private const string TemplatePartNameBur2 = "PART_Bur2";

        private CheckBox _bur1;
        private CheckBox _bur2;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The 'as' cast yields null when the part is missing or is not a CheckBox, so each
            // handler is attached only when its part exists.
            _bur1 = GetTemplateChild(TemplatePartNameBur1) as CheckBox;
            if (_bur1 != null)
            {
                _bur1.Click += OnBurSetClicked;
            }
            _bur2 = GetTemplateChild(TemplatePartNameBur2) as CheckBox;
            if (_bur2 != null)
            {
                _bur2.Click += OnBurSetClicked;
            }
            Unloaded += OnUnloaded;

        }

    }
}
