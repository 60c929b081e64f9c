/*
 * Builds a used-burs selection control from the core's mill selection list data. The constructor
 * stores the data and hooks Unloaded. Once the template is applied, the two bur check boxes, where
 * the template has them, send their clicks to the shared OnBurClicked handler.
 */
using VelleVan.Consts;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.Mill
{
    /// <summary>
    /// Selection of the used burs whose instruments are changed (selection target
    /// BurUsedSelection); like the calibration selection, one check box per bur.
    /// </summary>
    [TemplatePart(Name = TemplatePartNameBur1, Type = typeof(CheckBox))]
    [TemplatePart(Name = TemplatePartNameBur2, Type = typeof(CheckBox))]
    public class SiCMillInstrumentsChangeUsedBursSelectionControl : SiCMillUsedBursSelectionControl
    {
        /// <summary>
        /// These names must match the check box names in the control's template; the TemplatePart
        /// attributes above reuse the same constants.
        /// </summary>
        private const string TemplatePartNameBur1 = "PART_Bur1";
        private const string TemplatePartNameBur2 = "PART_Bur2";

        private CheckBox _bur1;
        private CheckBox _bur2;

        public SiCMillInstrumentsChangeUsedBursSelectionControl(SiSMessageGUINewMillSelectionListData data)
        {
            SelectionData = data;
            Unloaded += OnUnloaded;
        }

        static SiCMillInstrumentsChangeUsedBursSelectionControl()
        {
            // Lets a theme style keyed by this type supply the template that holds the bur check
            // boxes.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMillInstrumentsChangeUsedBursSelectionControl), new FrameworkPropertyMetadata(typeof(SiCMillInstrumentsChangeUsedBursSelectionControl)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // A template without this part gives null here, and that bur is then left without a
            // click handler.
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
