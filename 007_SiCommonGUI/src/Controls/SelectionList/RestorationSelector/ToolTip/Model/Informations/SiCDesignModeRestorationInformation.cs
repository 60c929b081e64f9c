/*
 * Gives the tooltip one entry for the design mode that applies to all tooth assignments. It stores
 * design mode, restoration type and their combined enum in WPF dependency properties.
 * DesignModeText builds the shown label: a set combination is mapped to a translated text group,
 * and anything else falls back to a description built from DesignMode and RestorationType by
 * SiCToolAidAdminItemInfoAdapterViewModel. The entry ranks by a fixed priority only, and Update
 * copies all three values from another entry of this class.
 */
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations {
    public class SiCDesignModeRestorationInformation : SiCRestorationInformationBase {
        /// <summary>
        /// Konstruktionstyp für alle Zahnzuweisungen
        /// </summary>
        public static readonly DependencyProperty DesignModeProperty = DependencyProperty.Register("DesignMode", typeof(EInterfaceRestorationDesignMode), typeof(SiCDesignModeRestorationInformation), new FrameworkPropertyMetadata(EInterfaceRestorationDesignMode.Invalid));
        public EInterfaceRestorationDesignMode DesignMode {
            get {
                return (EInterfaceRestorationDesignMode)GetValue(DesignModeProperty);
            }

            set {
                SetValue(DesignModeProperty, value);
            }
        }

        /// <summary>
        /// Zuweisungstyp für alle Zähne
        /// </summary>
        public static readonly DependencyProperty RestorationTypeProperty = DependencyProperty.Register("RestorationType", typeof(EInterfaceRestorationType), typeof(SiCDesignModeRestorationInformation), new FrameworkPropertyMetadata(EInterfaceRestorationType.HYBRID));
        /// <summary>
        /// Defaults to HYBRID rather than Invalid, so an unset entry still passes a concrete type
        /// to the fallback description.
        /// </summary>
        public EInterfaceRestorationType RestorationType {
            get {
                return (EInterfaceRestorationType)GetValue(RestorationTypeProperty);
            }

            set {
                SetValue(RestorationTypeProperty, value);
            }
        }

        /// <summary>
        /// Konstruktionstyp für alle Zahnzuweisungen
        /// </summary>
        public static readonly DependencyProperty RestorationTypeDesignModeCombinationProperty = DependencyProperty.Register("RestorationTypeDesignModeCombination", typeof(SiERestorationTypeDesignModeCombination), typeof(SiCDesignModeRestorationInformation), new FrameworkPropertyMetadata(SiERestorationTypeDesignModeCombination.Invalid));
        public SiERestorationTypeDesignModeCombination RestorationTypeDesignModeCombination {
            get {
                return (SiERestorationTypeDesignModeCombination)GetValue(RestorationTypeDesignModeCombinationProperty);
            }

            set {
                SetValue(RestorationTypeDesignModeCombinationProperty, value);
            }
        }

        /// <summary>
        /// Computed on each read, not stored, so it reflects the three properties at the moment a
        /// caller reads it.
        /// </summary>
        public string DesignModeText {
            get {
                // Invalid, the default of the combination, means no combination was set; then
                // DesignMode and RestorationType alone decide the text.
                if(RestorationTypeDesignModeCombination != SiERestorationTypeDesignModeCombination.Invalid) return GetDesignTextFromRTDM(RestorationTypeDesignModeCombination);
                return SiCToolAidAdminItemInfoAdapterViewModel.GetDesignModeDescription(DesignMode, RestorationType);
            }
        }

        /// <summary>
        /// Maps a combination to a label through four groups of cases, each returning one
        /// translated key. Every other value, including Invalid and the TempStuff group, ends in
        /// the same description fallback that DesignModeText uses.
        /// </summary>
        private string GetDesignTextFromRTDM(SiERestorationTypeDesignModeCombination mode) {
            string ret_str;
            switch(mode) {
                // Never reached from DesignModeText, which filters Invalid out first; it breaks to
                // the fallback below.
                case SiERestorationTypeDesignModeCombination.Invalid:
                    break;
                // Case labels stack, so each of these five combinations returns the
                // IDS_CD_Anatomic translation.
                case SiERestorationTypeDesignModeCombination.IS_Partial_Cast_IS_GConstruct:
                case SiERestorationTypeDesignModeCombination.IS_Inlay_GConstruct:
                case SiERestorationTypeDesignModeCombination.IS_Onlay_GConstruct:
                case SiERestorationTypeDesignModeCombination.IS_Partial_Cast_GConstruct:
                case SiERestorationTypeDesignModeCombination.IS_ANA_FI_SS_DeM_ZR:

                    ret_str = SiCLanguageManager.TranslateString("IDS_CD_Anatomic", "");
                    return ret_str;
                // These five map to the IDS_CD_Copy text.
                case SiERestorationTypeDesignModeCombination.IS_Anatomic_Copy:
                case SiERestorationTypeDesignModeCombination.CR_CR_Inlay_Copy:
                case SiERestorationTypeDesignModeCombination.CR_CR_Onlay_Copy:
                case SiERestorationTypeDesignModeCombination.CR_CR_GConstruct:
                case SiERestorationTypeDesignModeCombination.IS_Copy_OFUS:

                    ret_str = SiCLanguageManager.TranslateString("IDS_CD_Copy", "");
                    return ret_str;
                // These five share the IDS_CD_Copy_and_Mirror text.
                case SiERestorationTypeDesignModeCombination.IS_Copy_Mirror:
                case SiERestorationTypeDesignModeCombination.CR_CR_Inlay_Copy_Mirror:
                case SiERestorationTypeDesignModeCombination.CR_CR_Onlay_Copy_Mirror:
                case SiERestorationTypeDesignModeCombination.CR_CR_GConstruct_Copy_Mirror:
                case SiERestorationTypeDesignModeCombination.IS_Copy_Mirror_FI_SS_DeM_ZR:

                    ret_str = SiCLanguageManager.TranslateString("IDS_CD_Copy_and_Mirror", "");
                    return ret_str;
                // These five share IDS_CD_OneToOneCopy.
                case SiERestorationTypeDesignModeCombination.IS_AllOnRu_Prosthesis:
                case SiERestorationTypeDesignModeCombination.CR_CR_Inlay_OneToOne_Copy:
                case SiERestorationTypeDesignModeCombination.CR_CR_Onlay_OneToOne_Copy:
                case SiERestorationTypeDesignModeCombination.CR_CR_GConstruct_OneToOne_Copy:
                case SiERestorationTypeDesignModeCombination.IS_Copy_OFUS_FI_SS_DeM_ZR:
                    ret_str = SiCLanguageManager.TranslateString("IDS_CD_OneToOneCopy", "");
                    return ret_str;
                // No translation of its own: break leaves the switch and the fallback below runs.
                case SiERestorationTypeDesignModeCombination.CR_CR_TempStuff:
                case SiERestorationTypeDesignModeCombination.IS_TempStuff:
                case SiERestorationTypeDesignModeCombination.RC_RC_TempStuff:

                    break;
                // Returns the fallback directly, giving the same text as break would, since the
                // code after the switch calls the same method with the same arguments.
                case SiERestorationTypeDesignModeCombination.CR_CR_Inlay_Anatomic:
                case SiERestorationTypeDesignModeCombination.IS_Bar:
                case SiERestorationTypeDesignModeCombination.IS_Base:
                case SiERestorationTypeDesignModeCombination.IS_Crown_GConstruct:
                case SiERestorationTypeDesignModeCombination.IS_Crown_FI_SS_DeM_ZR:
                case SiERestorationTypeDesignModeCombination.IS_Inlay_GConstruct_FI_SS_DeM_ZR:
                case SiERestorationTypeDesignModeCombination.IS_Onlay_GConstruct_FI_SS_DeM_ZR:
                case SiERestorationTypeDesignModeCombination.IS_Partial_Cast_IS_GConstruct_FI_SS_DeM_ZR:
                case SiERestorationTypeDesignModeCombination.IS_Partial_Cast_GConstruct_FI_SS_DeM_ZR:
                case SiERestorationTypeDesignModeCombination.CR_CR_Inlay_Anatomic_FI_SS_DeM_ZR:
                case SiERestorationTypeDesignModeCombination.CR_CR_Onlay_Anatomic_FI_SS_DeM_ZR:
                case SiERestorationTypeDesignModeCombination.CR_CR_GConstruct_Anatomic_FI_SS_DeM_ZR:
                case SiERestorationTypeDesignModeCombination.IS_Implant_GConstruct_FI_SS_DeM_ZR:
                case SiERestorationTypeDesignModeCombination.IS_Implant_Anatomic_FI_SS_DeM_ZR:
                    return SiCToolAidAdminItemInfoAdapterViewModel.GetDesignModeDescription(DesignMode, RestorationType);
                default:
                    break;
            }

            // Reached by Invalid, the TempStuff group and default. For example, IS_TempStuff with
            // DesignMode Invalid and RestorationType HYBRID gives whatever
            // GetDesignModeDescription returns for that pair.
            ret_str = SiCToolAidAdminItemInfoAdapterViewModel.GetDesignModeDescription(DesignMode, RestorationType);

            return ret_str;

        }

        /// <summary>
        /// Rank 210 is above the tooth-bound (10), notification (20) and progress (30) entries and
        /// below material (300).
        /// </summary>
        public override int SortPriority {
            get {
                return 210;
            }
        }
        /// <summary>
        /// Orders by priority alone and ignores tooth data; a null or
        /// non-SiCRestorationInformationBase obj throws on the cast or read. Against a material
        /// entry: 210 - 300 = -90.
        /// </summary>
        public override int CompareTo(object obj) {
            int o_sort_prio = ((SiCRestorationInformationBase)obj).SortPriority;
            return SortPriority - o_sort_prio;
        }
        #region Updates
        /// <summary>
        /// Copies design mode, restoration type and the combination.
        /// </summary>
        public override void Update(SiCRestorationInformationBase info) {
            base.Update(info);
            // as gives null for any other class, so such a source changes only what the base
            // update copies. For a match, all three values are copied unconditionally, Invalid
            // included.
            SiCDesignModeRestorationInformation design_info = info as SiCDesignModeRestorationInformation;
            if(design_info != null) {
                DesignMode = design_info.DesignMode;
                RestorationType = design_info.RestorationType;
                RestorationTypeDesignModeCombination = design_info.RestorationTypeDesignModeCombination;
            }
        }
        #endregion
    }
}
