/*
 * A calibration variant of the bur-set selection control. It keeps the selection data passed to
 * it. Once its template is applied, it sends clicks on up to two named checkboxes to the base
 * class's bur-set click handler.
 */
using VelleVan.Consts;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.Mill
{
    /// <summary>
    /// Interaction logic for SiCMillCalibrationBurSetSelectionControl.xaml
    /// </summary>
    [TemplatePart(Name = TemplatePartNameBur1, Type = typeof (CheckBox))]
    [TemplatePart(Name = TemplatePartNameBur2, Type = typeof (CheckBox))]
    public class SiCMillCalibrationBurSetSelectionControl : SiCMillBurSetSelectionControl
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
        public SiCMillCalibrationBurSetSelectionControl(SiSMessageGUINewMillSelectionListData data)
        {
            SelectionData = data;
        }
        
        static SiCMillCalibrationBurSetSelectionControl()
        {
            // Makes WPF look up the default style keyed to this type, so the template that
            // supplies PART_Bur1 and PART_Bur2 is applied.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMillCalibrationBurSetSelectionControl), new FrameworkPropertyMetadata(typeof(SiCMillCalibrationBurSetSelectionControl)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            
            // If the part is missing from the template, or is not a CheckBox, this yields null and
            // that bur gets no handler.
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

            // Unloaded is subscribed here, so it is hooked only after a template has been applied,
            // and once for each application.
            Unloaded += OnUnloaded;
        }
        #endregion
    }
}
