/*
 * A calibration variant of the used-burs selection control. It keeps the selection data passed to
 * it and hooks Unloaded in its constructor. After its template is applied, it sends clicks on up
 * to two named checkboxes to the base class's per-bur click handler.
 */
using VelleVan.Consts;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.Mill
{
    /// <summary>
    /// Interaction logic for SiCMillCalibrationUsedBursSelectionControl.xaml
    /// </summary>
    [TemplatePart(Name = TemplatePartNameBur1, Type = typeof(CheckBox))]
    [TemplatePart(Name = TemplatePartNameBur2, Type = typeof(CheckBox))]
    public class SiCMillCalibrationUsedBursSelectionControl : SiCMillUsedBursSelectionControl
    {
        #region TemplatePartNames
        private const string TemplatePartNameBur1 = "PART_Bur1";
        private const string TemplatePartNameBur2 = "PART_Bur2";
        #endregion

        #region TemplatedMembers
        private CheckBox _bur1;
        private CheckBox _bur2;
        #endregion

        #region eMCLBurSets eMCXLBurSets eMCM1BurSets eMCXL3BurSets selectable control
        public SiCMillCalibrationUsedBursSelectionControl(SiSMessageGUINewMillSelectionListData data)
        {
            SelectionData = data;

            // Subscribed once per instance here, unlike the bur-set variant, which subscribes in
            // OnApplyTemplate.
            Unloaded += OnUnloaded;
        }

        static SiCMillCalibrationUsedBursSelectionControl()
        {
            // Lets WPF find the default style keyed to this type, which must supply PART_Bur1 and
            // PART_Bur2.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMillCalibrationUsedBursSelectionControl), new FrameworkPropertyMetadata(typeof(SiCMillCalibrationUsedBursSelectionControl)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Null when the part is absent or is not a CheckBox; that bur then gets no click
            // handler.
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
        #endregion
    }
}
