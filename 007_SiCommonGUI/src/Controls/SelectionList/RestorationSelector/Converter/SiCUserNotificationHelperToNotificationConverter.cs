/*
 * Maps a user notification helper to the NotificationStates value shown by the restoration
 * selector controls. The result is UnsetValue when the bound value is null, is not a
 * SiCUserNotificationHelper, has no active notification, or has a notification type missing from
 * the switch. Returning UnsetValue lets the target property fall back to its default or a
 * FallbackValue rather than receive a stale state. ProvideValue returns the instance, so the
 * converter can be used inline as a markup extension, and ConvertBack throws, so it supports only
 * one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controls;
using SiCommonGUI.Helpers;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    public class SiCUserNotificationHelperToNotificationConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            SiCUserNotificationHelper notification = value as SiCUserNotificationHelper;

            if(notification == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // An inactive helper yields no state even though CurrentNotificationType may still
            // hold an old type.
            if (!notification.IsCurrentNotificationActive)
            {
                return DependencyProperty.UnsetValue;
            }

            // The names differ in two places: UNT_Information maps to Asterisk and UNT_Warning
            // maps to Exclamation.
            switch (notification.CurrentNotificationType)
            {
                case EUserNotificationType.UNT_Error:
                    return NotificationStates.Error;
                case EUserNotificationType.UNT_Question:
                    return NotificationStates.Question;
                case EUserNotificationType.UNT_Information:
                    return NotificationStates.Asterisk;
                case EUserNotificationType.UNT_Warning:
                    return NotificationStates.Exclamation;
                case EUserNotificationType.UNT_Ok:
                    return NotificationStates.Ok;
            }

            // Reached only for a notification type that none of the five cases covers.
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion IValueConverter Members
    }
}
