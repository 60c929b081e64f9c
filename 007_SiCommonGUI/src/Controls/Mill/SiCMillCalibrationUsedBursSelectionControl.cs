/*
 * Calibration form of the used-burs selection control. It takes its selection data through the
 * constructor and subscribes to Unloaded there, once per instance. It uses a default style keyed
 * by its own type. When the template is applied, it wires the click events of two check box parts
 * to the inherited OnBurClicked handler.
 */
using VelleVan.Consts;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.Mill
{
    [TemplatePart(Name = TemplatePartNameBur1, Type = typeof(CheckBox))]
    [TemplatePart(Name = TemplatePartNameBur2, Type = typeof(CheckBox))]
    public class SiCMillCalibrationUsedBursSelectionControl : SiCMillUsedBursSelectionControl
    {
        #region Constructor
        public SiCMillCalibrationUsedBursSelectionControl(SiSMessageGUINewMillSelectionListData data)
        {
            SelectionData = data;
            // Subscribing here, rather than in OnApplyTemplate, means the subscription does not
            // depend on the template being applied.
            Unloaded += OnUnloaded;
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
        static SiCMillCalibrationUsedBursSelectionControl()
        {
            // A theme style keyed by this type is looked up instead of the base class's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMillCalibrationUsedBursSelectionControl), new FrameworkPropertyMetadata(typeof(SiCMillCalibrationUsedBursSelectionControl)));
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
            // A missing part, or one that is not a CheckBox, becomes null and is skipped.
            _bur1 = GetTemplateChild(TemplatePartNameBur1) as CheckBox;
            if (_bur1 != null)
            {
                _bur1.Click += OnBurClicked;
            }
            _bur2 = GetTemplateChild(TemplatePartNameBur2) as CheckBox;
            if (_bur2 != null)
            {
                _bur2.Click += OnBurClicked;
            }
        }
    }
}
