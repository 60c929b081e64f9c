/*
 * Shows the material of a restoration in the tooltip as company, name and type strings held in WPF
 * dependency properties, each defaulting to an empty string. It has the highest fixed rank among
 * the entries here and sorts by rank alone. Update merges strings from another material entry
 * while keeping current values the source does not supply.
 */
using System.Windows;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations {
    public class SiCMaterialRestorationInformation : SiCRestorationInformationBase {
        /// <summary>
        /// Firma des Materials
        /// </summary>
        public static readonly DependencyProperty MaterialCompanyProperty = DependencyProperty.Register("MaterialCompany", typeof(string), typeof(SiCMaterialRestorationInformation), new FrameworkPropertyMetadata(string.Empty));
        public string MaterialCompany {
            get {
                return (string)GetValue(MaterialCompanyProperty);
            }
            set {
                SetValue(MaterialCompanyProperty, value);
            }
        }

        /// <summary>
        /// Name des Materials
        /// </summary>
        public static readonly DependencyProperty MaterialNameProperty = DependencyProperty.Register("MaterialName", typeof(string), typeof(SiCMaterialRestorationInformation), new FrameworkPropertyMetadata(string.Empty));
        public string MaterialName {
            get {
                return (string)GetValue(MaterialNameProperty);
            }
            set {
                SetValue(MaterialNameProperty, value);
            }
        }

        /// <summary>
        /// Materialtyp
        /// </summary>
        public static readonly DependencyProperty MaterialTypeProperty = DependencyProperty.Register("MaterialType", typeof(string), typeof(SiCMaterialRestorationInformation), new FrameworkPropertyMetadata(string.Empty));
        public string MaterialType {
            get {
                return (string)GetValue(MaterialTypeProperty);
            }
            set {
                SetValue(MaterialTypeProperty, value);
            }
        }


        /// <summary>
        /// 300 is above every other fixed rank here, with the design mode entry's 210 next.
        /// </summary>
        public override int SortPriority {
            get {
                return 300;
            }
        }
        /// <summary>
        /// No tooth term: against a notification entry at 20 this gives 300 - 20 = 280. A null or
        /// foreign obj throws on the cast or read.
        /// </summary>
        public override int CompareTo(object obj) {
            int o_sort_prio = ((SiCRestorationInformationBase)obj).SortPriority;
            return SortPriority - o_sort_prio;
        }

        #region Updates
        public override void Update(SiCRestorationInformationBase info) {
            base.Update(info);
            // A source of another class leaves the strings as they are after the base update.
            SiCMaterialRestorationInformation material_info = info as SiCMaterialRestorationInformation;
            if(material_info != null) {
                // Null values, or strings flagged by SiSStringTemplates.IsIgnore, are skipped
                // field by field, so one field can change while the others keep their text.
                if(material_info.MaterialCompany != null && !SiSStringTemplates.IsIgnore(material_info.MaterialCompany)) MaterialCompany = material_info.MaterialCompany;
                if(material_info.MaterialName != null && !SiSStringTemplates.IsIgnore(material_info.MaterialName)) MaterialName = material_info.MaterialName;
                if(material_info.MaterialType != null && !SiSStringTemplates.IsIgnore(material_info.MaterialType)) MaterialType = material_info.MaterialType;
            }
        }
        #endregion
    }
}
