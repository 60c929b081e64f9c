/*
 * Carries a user notification for the tooltip: its state, the affected subsystem and a
 * description. These are held in WPF dependency properties that default to Information,
 * RESTORATION and an empty string. Entries sort by fixed rank alone. Update copies state and
 * subsystem from another notification entry and takes the description only when the source gives a
 * usable one.
 */
using System.Windows;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations {
    public class SiCNotificationRestorationInformation : SiCRestorationInformationBase {
        /// <summary>
        /// Notification Zustand
        /// </summary>
        public static readonly DependencyProperty NotificationStateProperty = DependencyProperty.Register("NotificationState", typeof(EUserNotificationType), typeof(SiCNotificationRestorationInformation), new FrameworkPropertyMetadata(EUserNotificationType.Information));
        public EUserNotificationType NotificationState {
            get {
                return (EUserNotificationType)GetValue(NotificationStateProperty);
            }

            set {
                SetValue(NotificationStateProperty, value);
            }
        }

        /// <summary>
        /// Betroffenes Subsystem
        /// </summary>
        public static readonly DependencyProperty SubsystemProperty = DependencyProperty.Register("Subsystem", typeof(EUserNotificationSubsystem), typeof(SiCNotificationRestorationInformation), new FrameworkPropertyMetadata(EUserNotificationSubsystem.RESTORATION));
        public EUserNotificationSubsystem Subsystem {
            get {
                return (EUserNotificationSubsystem)GetValue(SubsystemProperty);
            }

            set {
                SetValue(SubsystemProperty, value);
            }
        }

        /// <summary>
        /// Notification Beschreibung
        /// </summary>
        public static readonly DependencyProperty NotificationDescriptionProperty = DependencyProperty.Register("NotificationDescription", typeof(string), typeof(SiCNotificationRestorationInformation), new FrameworkPropertyMetadata(string.Empty));
        public string NotificationDescription {
            get {
                return (string)GetValue(NotificationDescriptionProperty);
            }
            set {
                SetValue(NotificationDescriptionProperty, value);
            }
        }

        /// <summary>
        /// Rank 20 puts it after tooth-bound entries at 10 and before progress at 30.
        /// </summary>
        public override int SortPriority {
            get {
                return 20;
            }
        }
        /// <summary>
        /// No tooth term: 20 - 10 = 10 against an element entry. A null or foreign obj throws on
        /// the cast or read.
        /// </summary>
        public override int CompareTo(object obj) {
            int o_sort_prio = ((SiCRestorationInformationBase)obj).SortPriority;
            return SortPriority - o_sort_prio;
        }

        #region Updates
        public override void Update(SiCRestorationInformationBase info) {
            base.Update(info);
            // Null for other classes, leaving only the base update in effect.
            SiCNotificationRestorationInformation notification_info = info as SiCNotificationRestorationInformation;
            if(notification_info != null) {
                // State and subsystem are overwritten with whatever the source holds.
                NotificationState = notification_info.NotificationState;
                Subsystem = notification_info.Subsystem;
                // A null description, or one that SiSStringTemplates.IsIgnore accepts, keeps the
                // current text.
                if(notification_info.NotificationDescription != null && !SiSStringTemplates.IsIgnore(notification_info.NotificationDescription)) NotificationDescription = notification_info.NotificationDescription;
            }
        }
        #endregion
    }
}
