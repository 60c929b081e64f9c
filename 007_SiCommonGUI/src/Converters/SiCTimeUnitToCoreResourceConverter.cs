/*
 * Maps a time unit value from the archive tile configuration control to its translated name
 * through SiCLanguageManager, for display in XAML.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using SiCommonGUI.Controls.SelectionList;
using FenraNo.Manager;

namespace SiCommonGUI.Converters
{
  public class SiCTimeUnitToCoreResourceConverter : MarkupExtension, IValueConverter
  {
    #region IValueConverter interface 
    public object FallbackValue
    {
      get;
      set;
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      string result = String.Empty;
      SiCTilePresenterConfigArchiveControl.TimeUnit unitValue;
      // The value is parsed from its ToString text, so either the enum or its name works. When
      // parsing fails or the value is null, unitValue stays at the enum's zero value, and the
      // switch picks whichever case, if any, has that value.
      Enum.TryParse<SiCTilePresenterConfigArchiveControl.TimeUnit>(value?.ToString(), out unitValue);

      switch (unitValue)
      {
        case SiCTilePresenterConfigArchiveControl.TimeUnit.Days:
          result = SiCLanguageManager.TranslateString("4487"); // IDS_Days
          break;
        case SiCTilePresenterConfigArchiveControl.TimeUnit.Weeks:
          result = SiCLanguageManager.TranslateString("4488"); // IDS_Weeks
          break;
        case SiCTilePresenterConfigArchiveControl.TimeUnit.Months:
          result = SiCLanguageManager.TranslateString("4489"); // IDS_Months
          break;
        case SiCTilePresenterConfigArchiveControl.TimeUnit.Years:
          result = SiCLanguageManager.TranslateString("4490"); // IDS_Years
          break;
      }

      // Units with no case return an empty string, not UnsetValue.
      return result;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
    #endregion

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return this;
    }
  }
}
