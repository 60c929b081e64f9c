/*
 * Extends the single-tooth entry with one layer's data for the tooltip: design mode, restoration
 * type, blank type, material company, name and type, and the current layer index, all WPF
 * dependency properties. Its rank is the current layer number instead of a fixed value. Ordering
 * reuses the element comparison, which reads that rank through the override. Update chains to the
 * element update, which copies tooth number and combination, then adds the layer fields. It keeps
 * the previous material strings when the source gives null or a value that
 * SiSStringTemplates.IsIgnore accepts.
 */
using System.Windows;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations {
    public class SiCLayerRestorationInformation : SiCElementRestorationInformation {
        /// <summary>
        /// Konstruktionstyp für alle Zahnzuweisungen
        /// </summary>
        public static readonly DependencyProperty DesignModeProperty = DependencyProperty.Register("DesignMode", typeof(EInterfaceRestorationDesignMode), typeof(SiCLayerRestorationInformation), new FrameworkPropertyMetadata(EInterfaceRestorationDesignMode.Invalid));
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
        public static readonly DependencyProperty RestorationTypeProperty = DependencyProperty.Register("RestorationType", typeof(EInterfaceRestorationType), typeof(SiCLayerRestorationInformation), new FrameworkPropertyMetadata(EInterfaceRestorationType.HYBRID));
        public EInterfaceRestorationType RestorationType {
            get {
                return (EInterfaceRestorationType)GetValue(RestorationTypeProperty);
            }

            set {
                SetValue(RestorationTypeProperty, value);
            }
        }

        /// <summary>
        /// Blanktyp für alle Zähne
        /// </summary>
        public static readonly DependencyProperty BlankTypeProperty = DependencyProperty.Register("BlankType", typeof(EBlankType), typeof(SiCLayerRestorationInformation), new FrameworkPropertyMetadata(EBlankType.Invalid));
        public EBlankType BlankType {
            get {
                return (EBlankType)GetValue(BlankTypeProperty);
            }

            set {
                SetValue(BlankTypeProperty, value);
            }
        }

        /// <summary>
        /// Firma des Materials
        /// </summary>
        public static readonly DependencyProperty MaterialCompanyProperty = DependencyProperty.Register("MaterialCompany", typeof(string), typeof(SiCLayerRestorationInformation), new FrameworkPropertyMetadata(string.Empty));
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
        public static readonly DependencyProperty MaterialNameProperty = DependencyProperty.Register("MaterialName", typeof(string), typeof(SiCLayerRestorationInformation), new FrameworkPropertyMetadata(string.Empty));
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
        public static readonly DependencyProperty MaterialTypeProperty = DependencyProperty.Register("MaterialType", typeof(string), typeof(SiCLayerRestorationInformation), new FrameworkPropertyMetadata(string.Empty));
        public string MaterialType {
            get {
                return (string)GetValue(MaterialTypeProperty);
            }
            set {
                SetValue(MaterialTypeProperty, value);
            }
        }

        /// <summary>
        /// Aktuell gewählte Schicht
        /// </summary>
        public static readonly DependencyProperty CurrentLayerProperty = DependencyProperty.Register("CurrentLayer", typeof(int), typeof(SiCLayerRestorationInformation), new FrameworkPropertyMetadata(0));
        /// <summary>
        /// Default 0 also makes the rank 0 until a layer is set.
        /// </summary>
        public int CurrentLayer {
            get {
                return (int)GetValue(CurrentLayerProperty);
            }
            set {
                SetValue(CurrentLayerProperty, value);
            }
        }

        /// <summary>
        /// Rank follows CurrentLayer, so layer 3 ranks 3, ahead of the bridge and model entries at
        /// 5 and the element entries at 10.
        /// </summary>
        public override int SortPriority {
            get {
                return CurrentLayer;
            }
        }
        /// <summary>
        /// Delegates to the element comparison, whose SortPriority read resolves to CurrentLayer
        /// here. Layer 2 against a plain element entry gives 2 - 10 plus the tooth result.
        /// </summary>
        public override int CompareTo(object obj) {
            return base.CompareTo(obj);
        }

        #region Updates
        public override void Update(SiCRestorationInformationBase info) {
            // Runs the element update, which in turn runs the base update, so tooth number and
            // combination are copied before the layer fields.
            base.Update(info);
            SiCLayerRestorationInformation layer_info = info as SiCLayerRestorationInformation;
            if(layer_info != null) {
                DesignMode = layer_info.DesignMode;
                RestorationType = layer_info.RestorationType;
                BlankType = layer_info.BlankType;
                // Each material string is copied only when it is non-null and not rejected by
                // SiSStringTemplates.IsIgnore; otherwise the current text stays. The enums above,
                // by contrast, are always overwritten.
                if(layer_info.MaterialCompany != null && !SiSStringTemplates.IsIgnore(layer_info.MaterialCompany)) MaterialCompany = layer_info.MaterialCompany;
                if(layer_info.MaterialName != null && !SiSStringTemplates.IsIgnore(layer_info.MaterialName)) MaterialName = layer_info.MaterialName;
                if(layer_info.MaterialType != null && !SiSStringTemplates.IsIgnore(layer_info.MaterialType)) MaterialType = layer_info.MaterialType;
                // CurrentLayer is copied too, which also moves this entry's rank.
                CurrentLayer = layer_info.CurrentLayer;
            }
        }
        #endregion
    }
}
