/*
 * Renders a legend for a generated model. For each legend info it builds a fresh Data object with
 * translated captions and the info's text values, then adds four jaw images looked up by GUID. The
 * base SiCLegendControl drives the process through the overridden hooks. These supply the XAML
 * template resource name, the render step and the match of an info to its view model by external
 * ID. They also give the default file name, which is the legend's ID.
 */
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.Controls.SelectionList.Model
{
    public class SiCModelGenLegendControl : SiCommonGUI.Controls.SelectionList.Model.SiCLegendControl<SiSModelGenLegendInfo, Data, SiCModelGenLegendInfoViewModel>
    {
        
        /// <summary>
        /// Points the default style key at this type, so the theme style defined for this control
        /// is applied instead of the base control's style.
        /// </summary>
        static SiCModelGenLegendControl() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCModelGenLegendControl), new FrameworkPropertyMetadata(typeof(SiCModelGenLegendControl)));
        }

        void GetStaticData(SiSModelGenLegendInfo legend)
        {
            Data data = new Data();
            data.HeaderTitle = SiCLanguageManager.TranslateString("IDS_LegendHeaderTitle", "");
            // Each caption gets a colon appended, so a translation "Patient" shows as "Patient:".
            data.LabelId = string.Format("{0}:", SiCLanguageManager.TranslateString("IDS_PatientcardID", ""));
            data.LabelPatient = string.Format("{0}:", SiCLanguageManager.TranslateString("IDS_LegendPatient", ""));
            data.LabelDentist = string.Format("{0}:", SiCLanguageManager.TranslateString("IDS_LegendDentist", ""));
            data.LabelTechnician = string.Format("{0}:", SiCLanguageManager.TranslateString("IDS_LegendTechnician", ""));
            data.LabelScanDate = string.Format("{0}:", SiCLanguageManager.TranslateString("IDS_LegendLabelDate", ""));

            // Every value passes through RemoveIgnoreString before it is stored.
            data.Id = RemoveIgnoreString(legend.m_sExtId);
            data.Patient = RemoveIgnoreString(legend.m_sPatient);
            data.Dentist = RemoveIgnoreString(legend.m_sDentist);
            data.Technician = RemoveIgnoreString(legend.m_sTechnician);
            data.ScanDate = RemoveIgnoreString(legend.m_sScanDate);

            CurrentData = data;
        }

        protected override string GetXmlResourceString()
        {
            return "SiCommonGUI.Themes.Default.SelectionList.Model.SiRXpsModelGenLegendTemplate.xaml";
        }
        
        protected override void OnRender(SiSModelGenLegendInfo legend)
        {
            // Must run first: it replaces CurrentData with a new object, so images set before this
            // call would land on the discarded one.
            GetStaticData(legend);

            CurrentData.FullUpperJaw = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(legend.m_sGUIDFullUpperJaw);
            CurrentData.FullLowerJaw = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(legend.m_sGUIDFullLowerJaw);
            CurrentData.SegmentedUpperJaw = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(legend.m_sGUIDSegmentedUpperJaw);
            CurrentData.SegmentedLowerJaw = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(legend.m_sGUIDSegmentedLowerJaw);
        }

        protected override bool CompareInfoAndModel(SiSModelGenLegendInfo info, SiCModelGenLegendInfoViewModel modelGenLegendInfoVM)
        {
            bool retVal = false;
            // Matches only on the external ID; throws if info.m_sExtId is null.
            if (info.m_sExtId.Equals(modelGenLegendInfoVM.ExtId))
            {
                retVal = true;
            }
            return retVal;
        }

        protected override string GetDefaultFilename()
        {
            string retVal = string.Empty;
            // Falls back to an empty string when no legend has been rendered yet or the rendered
            // one has no ID.
            if (CurrentData != null && CurrentData.Id != null)
            {
                retVal = CurrentData.Id;
            }
            return retVal;
        }
    }
}
