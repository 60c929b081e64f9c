/*
 * Produces the text for an odontogram label from a multi-binding. The inputs are an
 * odontogram-type value and a number, in either of the first two slots, plus an optional third
 * slot. A text field returns its description at once. A number that is a tooth becomes the tooth
 * number for the current odontogram. Otherwise, certain restoration types in the third slot give a
 * translated denture or jaw caption, and everything else yields UnsetValue.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Model;
using SiCommonGUI.Managers;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    public class SiCOdontogramMultiConverterExtension : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length < 2)
            {
                return DependencyProperty.UnsetValue;
            }
            uint testc = 0;

            // A text-field view model in the third slot returns its description before any tooth
            // lookup.
            if (values.Length > 2 && values[2] is SiCRestorationElementSelectorInfoComparableViewModel)
            {
                var item = values[2] as SiCRestorationElementSelectorInfoComparableViewModel;
                if (item.Type == EInterfaceRestorationType.eIRT_TextField)
                {
                    return item.Description;
                }
            }

            // The number is read from whichever slot does not hold the odontogram type. If parsing
            // fails, for example on a negative or non-numeric value, or if neither slot holds the
            // type, testc stays 0.
            if (values[0] is SiEOdontogramType)
            {
                uint.TryParse(String.Format("{0}", values[1]), out testc);
            }
            if (values[1] is SiEOdontogramType)
            {
                uint.TryParse(String.Format("{0}", values[0]), out testc);
            }

            if (SiCOdontogramManager.IsTooth((int)testc))
            {
                return SiCOdontogramManager.Instance.GetToothNoForActualOdontogram(testc).ToString();
            }
            else if (values.Length == 3 && values[2] is EInterfaceRestorationType)
            {
                var restorationType = (EInterfaceRestorationType)values[2];
                switch (restorationType)
                {
                    case EInterfaceRestorationType.eIRT_DentureTryIn:
                        return SiCLanguageManager.TranslateString("IDS_ExportPhase_eIRT_DentureTryIn", "");

                    case EInterfaceRestorationType.eIRT_PartialDenture:
                    case EInterfaceRestorationType.eIRT_PartialFrame:
                    case EInterfaceRestorationType.eIRT_DentureTeethLine:
                    case EInterfaceRestorationType.eIRT_DentureShade:
                        // Non-tooth numbers select the jaw caption: 0 gives the Upper key, and any
                        // other value, such as 1, gives the Lower key.
                        uint jaw = Math.Max(0, testc);
                        return SiCLanguageManager.TranslateString(string.Format("IDS_SidePanel_eSPIT_Display{0}Jaw", jaw == 0 ? "Upper" : "Lower"), "");
                }
            }
            return DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
