/*
 * Turns the five bound values of a dentine configuration entry into the display string for the
 * selected view, as a one-way multi-binding converter. The first value chooses the case. The other
 * four are the labial colour text and then range info for cervical colour, incisal colour and
 * incisal edge, in that order. Any unexpected input yields an empty string.
 */
using VelleVan.Consts;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCDentineConfigSelectionValueConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
            {
                return string.Empty;
            }

            // The binding must supply exactly five values with a ViewSelection first, or the
            // result is empty. The as casts leave a slot null when its value has a different type.
            if (values.Length == 5 && values[0] is SiCDentineCoreControl.ViewSelection)
            {
                SiCDentineCoreControl.ViewSelection viewSelection = (SiCDentineCoreControl.ViewSelection)values[0];
                string labialColor = values[1] as string;
                SiSRangeInfo cervicalColor = values[2] as SiSRangeInfo;
                SiSRangeInfo incisalColor = values[3] as SiSRangeInfo;
                SiSRangeInfo incisalEdge = values[4] as SiSRangeInfo;

                switch (viewSelection)
                {
                    case SiCDentineCoreControl.ViewSelection.IncisalEdge:
                        if (incisalEdge != null && incisalEdge.IsValid())
                        {
                            // The unit is appended to both bounds unless it is flagged as ignored;
                            // minimum 1, maximum 3 and unit mm format as 1mm - 3mm.
                            string text = !SiSStringTemplates.IsIgnore(incisalEdge.m_sUnit) ? incisalEdge.m_sUnit : string.Empty;

                            return string.Format(
                                "{0}{1}{2}{3}{4}",
                                incisalEdge.m_dMinimum,
                                text,
                                " - ",
                                incisalEdge.m_dMaximum,
                                text);
                        }
                        break;

                    case SiCDentineCoreControl.ViewSelection.IncisalColor:
                        if (incisalColor != null && incisalColor.IsValid())
                        {
                            // The stored value is truncated to an integer and read as a colour
                            // deviation, so 2.7 becomes 2. Numbers with no enum member give no
                            // text, and defined ones are translated with the key IDS_ followed by
                            // the member name.
                            SiEColorDeviation colorDeviation = (SiEColorDeviation)(int)incisalColor.m_dValue;

                            if (Enum.IsDefined(typeof(SiEColorDeviation), colorDeviation))
                            {
                                return SiCLanguageManager.TranslateString("IDS_" + colorDeviation, "");
                            }
                        }
                        break;

                    case SiCDentineCoreControl.ViewSelection.LabialColor:
                        // Labial colour is shown as plain text without translation, provided it is
                        // non-empty and not flagged as ignored.
                        if (!SiSStringTemplates.IsIgnore(labialColor) && !string.IsNullOrEmpty(labialColor))
                        {
                            return labialColor;
                        }
                        break;

                    case SiCDentineCoreControl.ViewSelection.CervicalColor:
                        if (cervicalColor != null && cervicalColor.IsValid())
                        {
                            SiEColorDeviation colorDeviation = (SiEColorDeviation)(int)cervicalColor.m_dValue;

                            if (Enum.IsDefined(typeof(SiEColorDeviation), colorDeviation))
                            {
                                return SiCLanguageManager.TranslateString("IDS_" + colorDeviation, "");
                            }
                        }
                        break;
                }
            }

            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
