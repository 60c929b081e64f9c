/*
 * Reports a running job in the tooltip through a progress value, an info text, and estimated and
 * elapsed time. All four are WPF dependency properties starting at 0 or an empty string. The entry
 * sorts by a fixed rank only, and Update copies all four values from another progress entry after
 * the base update.
 */
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations {
    public class SiCProgressRestorationInformation : SiCRestorationInformationBase {
        /// <summary>
        /// Fortschritt (in %)
        /// </summary>
        public static readonly DependencyProperty ProgressProperty = DependencyProperty.Register("Progress", typeof(double), typeof(SiCProgressRestorationInformation), new FrameworkPropertyMetadata(0.0));
        public double Progress {
            get {
                return (double)GetValue(ProgressProperty);
            }

            set {
                SetValue(ProgressProperty, value);
            }
        }

        /// <summary>
        /// Fortschrittsinformation
        /// </summary>
        public static readonly DependencyProperty ProgressInfoProperty = DependencyProperty.Register("ProgressInfo", typeof(string), typeof(SiCProgressRestorationInformation), new FrameworkPropertyMetadata(string.Empty));
        public string ProgressInfo {
            get {
                return (string)GetValue(ProgressInfoProperty);
            }
            set {
                SetValue(ProgressInfoProperty, value);
            }
        }

        /// <summary>
        /// Geschätzte Zeit
        /// </summary>
        public static readonly DependencyProperty EstimatedTimeProperty = DependencyProperty.Register("EstimatedTime", typeof(double), typeof(SiCProgressRestorationInformation), new FrameworkPropertyMetadata(0.0));
        public double EstimatedTime {
            get {
                return (double)GetValue(EstimatedTimeProperty);
            }

            set {
                SetValue(EstimatedTimeProperty, value);
            }
        }

        /// <summary>
        /// Verstrichene Zeit
        /// </summary>
        public static readonly DependencyProperty ElapsedTimeProperty = DependencyProperty.Register("ElapsedTime", typeof(double), typeof(SiCProgressRestorationInformation), new FrameworkPropertyMetadata(0.0));
        public double ElapsedTime {
            get {
                return (double)GetValue(ElapsedTimeProperty);
            }

            set {
                SetValue(ElapsedTimeProperty, value);
            }
        }

        /// <summary>
        /// Rank 30 follows notification entries at 20 and precedes the design mode entry at 210.
        /// </summary>
        public override int SortPriority {
            get {
                return 30;
            }
        }
        /// <summary>
        /// Priority difference only, e.g. 30 - 210 = -180 against the design mode entry. Throws for
        /// a null obj or one outside SiCRestorationInformationBase.
        /// </summary>
        public override int CompareTo(object obj) {
            int o_sort_prio = ((SiCRestorationInformationBase)obj).SortPriority;
            return SortPriority - o_sort_prio;
        }

        #region Updates
        public override void Update(SiCRestorationInformationBase info) {
            base.Update(info);
            // as yields null for other classes, and then nothing below runs.
            SiCProgressRestorationInformation progress_info = info as SiCProgressRestorationInformation;
            if(progress_info != null) {
                // All four values are copied as is, with no null or IsIgnore filter, so a null or
                // empty ProgressInfo in the source replaces the current text.
                Progress = progress_info.Progress;
                ProgressInfo = progress_info.ProgressInfo;
                EstimatedTime = progress_info.EstimatedTime;
                ElapsedTime = progress_info.ElapsedTime;
            }
        }
        #endregion
    }
}
