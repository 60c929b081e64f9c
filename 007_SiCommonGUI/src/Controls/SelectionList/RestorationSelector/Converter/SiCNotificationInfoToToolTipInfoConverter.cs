/*
 * Converts a user notification view model into a notification tooltip entry for a restoration
 * element, one way only. It serves as its own markup extension, so XAML can create it inline, and
 * any other input gives DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using FenraNo.Manager;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    /// <summary>
    /// Turns a notification of a restoration element into its tooltip entry; the notification's
    /// target is the element, its ID the text of the entry.
    /// </summary>
    public class SiCNotificationInfoToToolTipInfoConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Returns the instance itself, so XAML using the extension gets the converter without a
        /// declared resource.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var notification = value as SiCUserNotificationDataViewModel;
            // Null or any other type yields UnsetValue, so the binding falls back to its
            // FallbackValue or default.
            if (notification == null)
            {
                return DependencyProperty.UnsetValue;
            }
            // The notification ID is a language manager key, so the entry shows its translated
            // text.
            return new SiCNotificationRestorationInformation
            {
                RestorationElementId = notification.TargetID,
                NotificationState = notification.Type,
                Subsystem = notification.Subsystem,
                NotificationDescription = SiCLanguageManager.TranslateString(notification.NotificationID)
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
