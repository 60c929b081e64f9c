/*
 * Translates a dock bar element status into the notification state that the selector shows, with
 * one case per status. Some states are renamed on the way: info becomes Question, warning becomes
 * Exclamation, updated becomes Asterisk and okay becomes Ok. The class is used inline from XAML as
 * a markup extension that returns itself, and it supports one-way binding only.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controls;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    public class SiCElementStatusToNotificationConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a SiEDockBarElementStatus, including null, is treated as
            // inactive. No case lists inactive, so it ends in the default branch and gives None.
            var status = value is SiEDockBarElementStatus ? (SiEDockBarElementStatus)value : SiEDockBarElementStatus.eDBES_Inactive;
            switch (status)
            {
                case SiEDockBarElementStatus.eDBES_None:
                    {
                        return NotificationStates.None;
                    }
                case SiEDockBarElementStatus.eDBES_Info:
                    {
                        return NotificationStates.Question;
                    }
                case SiEDockBarElementStatus.eDBES_Error:
                    {
                        return NotificationStates.Error;
                    }
                case SiEDockBarElementStatus.eDBES_Warning:
                    {
                        return NotificationStates.Exclamation;
                    }
                case SiEDockBarElementStatus.eDBES_Updated:
                    {
                        return NotificationStates.Asterisk;
                    }
                case SiEDockBarElementStatus.eDBES_Todo:
                    {
                        return NotificationStates.Todo;
                    }
                case SiEDockBarElementStatus.eDBES_Okay:
                    {
                        return NotificationStates.Ok;
                    }
                // Inactive, and any status value without its own case, such as an undefined
                // integer cast to the enum, map to None, the same as eDBES_None.
                default:
                    {
                        return NotificationStates.None;
                    }
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
