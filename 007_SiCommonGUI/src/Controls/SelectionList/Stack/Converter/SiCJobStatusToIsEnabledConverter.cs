/*
 * Decides from a job status whether the add or the remove button of a job entry is enabled. The
 * ConverterParameter picks the button and must be the text ADDBUTTON or REMOVEBUTTON, matching the
 * nested enum's member names. For a parseable status, those two parameters always get opposite
 * results. SELECTED_FOR_MILLING, STATUS_ERROR and PARTLY_FITS enable only remove, while NO_STATUS
 * and every other status, including MILLED, enable only add. Null or unparseable input disables
 * the button.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    public class SiCJobStatusToIsEnabledConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return false;
            }

            // This default stays false when the status or the parameter does not parse, or when
            // the parameter matches neither button.
            bool isEnabled = false;

            SiEJobStatus jobStatus;
            if (Enum.TryParse(value.ToString(), out jobStatus))
            {
                Buttontype type;
                // Parsing is case-sensitive, so "AddButton" fails and yields false. A
                // ConverterParameter is required, since ToString is called on it.
                if (Enum.TryParse(parameter.ToString(), out type))
                {
                    switch (jobStatus)
                    {
                        case SiEJobStatus.SELECTED_FOR_MILLING:
                            {
                                if (type == Buttontype.ADDBUTTON)
                                {
                                    isEnabled = false;
                                }

                                if (type == Buttontype.REMOVEBUTTON)
                                {
                                    isEnabled = true;
                                }

                                break;
                            }

                        case SiEJobStatus.NO_STATUS:
                            {
                                if (type == Buttontype.ADDBUTTON)
                                {
                                    isEnabled = true;
                                }

                                if (type == Buttontype.REMOVEBUTTON)
                                {
                                    isEnabled = false;
                                }

                                break;
                            }

                        case SiEJobStatus.STATUS_ERROR:
                            {
                                if (type == Buttontype.ADDBUTTON)
                                {
                                    isEnabled = false;
                                }

                                if (type == Buttontype.REMOVEBUTTON)
                                {
                                    isEnabled = true;
                                }

                                break;
                            }

                        case SiEJobStatus.PARTLY_FITS:
                            {
                                if (type == Buttontype.ADDBUTTON)
                                    isEnabled = false;
                                if (type == Buttontype.REMOVEBUTTON)
                                    isEnabled = true;
                                break;
                            }

                        // Every status not listed above, such as MILLED, follows the NO_STATUS
                        // pattern: add is enabled and remove is disabled.
                        default:
                            {
                                if (type == Buttontype.ADDBUTTON)
                                {
                                    isEnabled = true;
                                }

                                if (type == Buttontype.REMOVEBUTTON)
                                {
                                    isEnabled = false;
                                }

                                break;
                            }
                    }
                }
            }

            return isEnabled;
        }

        /// <summary>
        /// This enum is private, so XAML cannot name it as a type; bindings pass its member names
        /// as strings.
        /// </summary>
        private enum Buttontype
        {
            ADDBUTTON,
            REMOVEBUTTON
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
