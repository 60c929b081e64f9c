/*
 * Turns a job status into an image resource looked up in the application resources. The value may
 * be the enum or anything whose ToString names a status. Unparseable values give UnsetValue,
 * NO_STATUS and statuses without a case give null so no image shows, and each listed status has
 * its own resource key. It converts one way only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    public class SiCJobStatusToImageSourceConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            object result = DependencyProperty.UnsetValue;

            SiEJobStatus jobStatus;
            // Enum.TryParse also accepts numeric text, so an int value parses to whichever member
            // has that number.
            if (Enum.TryParse(value.ToString(), out jobStatus))
            {
                switch (jobStatus)
                {
                    case SiEJobStatus.MILLED:
                        // TryFindResource returns null instead of throwing when the key is
                        // missing, so a missing image simply shows nothing.
                        result = Application.Current.TryFindResource("IDI_JobStatusMilled");
                        break;
                    case SiEJobStatus.SELECTED_FOR_MILLING:
                        result = Application.Current.TryFindResource("IDI_JobStatusSelected"); 
                        break;
                    case SiEJobStatus.STATUS_ERROR:
                        result = Application.Current.TryFindResource("IDI_JobStatusWarning");
                        break;
                    case SiEJobStatus.PARTLY_FITS:
                        result = Application.Current.TryFindResource("IDI_JobStatusPartlyFits");
                        break;
                    case SiEJobStatus.NO_STATUS:
                        result = null;
                        break;
                    default:
                        result = null;
                        break;
                }
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
