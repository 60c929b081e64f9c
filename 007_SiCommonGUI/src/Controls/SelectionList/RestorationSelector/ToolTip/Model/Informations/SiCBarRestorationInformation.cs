/*
 * Models a bar spanning a tooth range in the restoration tooltip, with the range and a design mode
 * combination held as WPF dependency properties. CompareTo places it among the tooltip entries by
 * SortPriority and then by tooth position. Update copies the range from another bar entry once the
 * base class update is done.
 */
using System.Windows;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations {
    public class SiCBarRestorationInformation : SiCRestorationInformationBase, SiIIntermediateInformation {
        /// <summary>
        /// Konstruktionstyp wie Zahnmodus
        /// </summary>
        public static readonly DependencyProperty RestorationTypeDesignModeCombinationProperty = DependencyProperty.Register("RestorationTypeDesignModeCombination", typeof(SiERestorationTypeDesignModeCombination), typeof(SiCBarRestorationInformation), new FrameworkPropertyMetadata(SiERestorationTypeDesignModeCombination.Invalid));
        public SiERestorationTypeDesignModeCombination RestorationTypeDesignModeCombination {
            get {
                return (SiERestorationTypeDesignModeCombination)GetValue(RestorationTypeDesignModeCombinationProperty);
            }

            set {
                SetValue(RestorationTypeDesignModeCombinationProperty, value);
            }
        }

        /// <summary>
        /// Start Zahn
        /// </summary>
        public static readonly DependencyProperty StartToothProperty = DependencyProperty.Register("StartTooth", typeof(int), typeof(SiCBarRestorationInformation), new FrameworkPropertyMetadata(0));
        public int StartTooth {
            get {
                return (int)GetValue(StartToothProperty);
            }
            set {
                SetValue(StartToothProperty, value);
            }
        }

        /// <summary>
        /// End Zahn
        /// </summary>
        public static readonly DependencyProperty StopToothProperty = DependencyProperty.Register("StopTooth", typeof(int), typeof(SiCBarRestorationInformation), new FrameworkPropertyMetadata(0));
        public int StopTooth {
            get {
                return (int)GetValue(StopToothProperty);
            }
            set {
                SetValue(StopToothProperty, value);
            }
        }
        /// <summary>
        /// Returns 10, like element, attachment and connector entries; for equal ranks the
        /// difference is 0 and the tooth comparison decides.
        /// </summary>
        public override int SortPriority {
            get {
                return 10;
            }
        }
        public override int CompareTo(object obj) {
            int tooth_addon = 0;
            // Zahnabhängige  Infos (Info möglichst links im Tooltip)
            if(obj is SiIToothElementInformation) {
                // The range becomes one key, StartTooth * 100 + StopTooth; a bar from 23 to 26
                // yields 2326, which is set against the other side's ToothNumber as is.
                int east = StartTooth * 100 + StopTooth;
                int west = ((SiIToothElementInformation)obj).ToothNumber;
                tooth_addon = SmartiesComparer.Compare(east, west);
            }
            // Because this test follows the tooth test, it overrides it when obj implements both
            // interfaces.
            if(obj is SiIIntermediateInformation) {
                int east = StartTooth * 100 + StopTooth;
                int west = ((SiIIntermediateInformation)obj).StartTooth * 100 + ((SiIIntermediateInformation)obj).StopTooth;
                tooth_addon = SmartiesComparer.Compare(east, west);
            }

            // Throws when obj is null or not a SiCRestorationInformationBase. Example: against a
            // material entry at 300 the result is 10 - 300 = -290 plus the tooth result, which
            // stays 0 there.
            int o_sort_prio = ((SiCRestorationInformationBase)obj).SortPriority;
            return SortPriority - o_sort_prio + tooth_addon;
        }

        #region
        public override void Update(SiCRestorationInformationBase info) {
            base.Update(info);
            // A source of another type leaves StartTooth and StopTooth untouched.
            SiCBarRestorationInformation intermediate_info = info as SiCBarRestorationInformation;
            if(intermediate_info != null) {
                StartTooth = intermediate_info.StartTooth;
                StopTooth = intermediate_info.StopTooth;
            }
        }
        #endregion
    }
}
