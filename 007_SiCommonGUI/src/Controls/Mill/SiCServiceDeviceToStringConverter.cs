/*
 * Turns a device type enum value into a translated display name for WPF bindings, and acts as its
 * own markup extension so XAML can use it inline without declaring a resource. Convert maps each
 * handled enum member to a language key and passes it to the language manager; some members share
 * one key.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using VelleVan.Consts;
using FenraNo.Manager;


namespace SiCommonGUI.Controls.Mill;

public class SiCServiceDeviceToStringConverter: MarkupExtension, IValueConverter
{
      #region MarkupExtension

      public override object ProvideValue(IServiceProvider serviceProvider)
      { // We don't have resources, so return this object.
         return this;
      }

      #endregion


      #region IValueConverter

      public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         // Starting from UnsetValue means a non-enum value or an unlisted member gives the binding
         // no value, so it falls back instead of showing text.
         object _result = DependencyProperty.UnsetValue;

         if (value is SiEDeviceType)
         {
            switch ((SiEDeviceType) value)
            {
               // These three variants all show the same name.
               case SiEDeviceType.MCXLPremium:
               case SiEDeviceType.InLabMCXL:
               case SiEDeviceType.MCXL:
               _result = SiCLanguageManager.TranslateString("IDS_MCXL");
               break;
               case SiEDeviceType.MCXLHE:
               _result = SiCLanguageManager.TranslateString("IDS_MCXL_HE");
               break;
               case SiEDeviceType.MCXLVA:
               _result = SiCLanguageManager.TranslateString("IDS_MCXL_VA");
               break;
               case SiEDeviceType.MCXLVX:
               _result = SiCLanguageManager.TranslateString("IDS_MCXL_VX");
               break;
               case SiEDeviceType.MC_XL2:
               _result = SiCLanguageManager.TranslateString("IDS_MC_XL2");
               break;
               case SiEDeviceType.MCXLVE:
               _result = SiCLanguageManager.TranslateString("IDS_DMU");
               break;
               case SiEDeviceType.HMC:
               _result = SiCLanguageManager.TranslateString("IDS_HTC_Rocket");
               break;
            }
         }
         return _result;
      }

      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
      {
         // Returning UnsetValue means edits on the target are never written back to the source.
         object result = DependencyProperty.UnsetValue;


         return result;
      }

      #endregion
}
