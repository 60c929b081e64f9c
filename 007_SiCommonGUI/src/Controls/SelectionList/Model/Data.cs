/*
 * Plain holder for what the model-generation legend shows: caption texts, the matching values, and
 * four jaw images, with no logic of its own.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Model {
    
    public class Data {
        public string HeaderTitle { get; set; }

        /// <summary>
        /// Captions; SiCModelGenLegendControl fills these with translated text ending in a colon.
        /// </summary>
        public string LabelId { get; set; }
        public string LabelPatient { get; set; }
        public string LabelDentist { get; set; }
        public string LabelTechnician { get; set; }
        public string LabelScanDate { get; set; }

        public string Id { get; set; }
        public string Patient { get; set; }
        public string Dentist { get; set; }
        public string Technician { get; set; }
        public string ScanDate { get; set; }

        /// <summary>
        /// Set from GUIDs in SiCModelGenLegendControl.OnRender, after the text fields are filled.
        /// </summary>
        public ImageSource FullUpperJaw { get; set; }
        public ImageSource FullLowerJaw { get; set; }
        public ImageSource SegmentedUpperJaw { get; set; }
        public ImageSource SegmentedLowerJaw { get; set; }
    }
}
