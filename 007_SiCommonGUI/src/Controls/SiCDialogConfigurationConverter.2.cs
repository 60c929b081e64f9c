/*
 * Maps a SiSDialogInfo to a new configuration object chosen by its dialog type, and maps a
 * configuration back to the info it carries, as a WPF value converter.
 */
namespace SiCommonGUI.Controls
{
	using System;
	using System.Windows.Data;
	using VelleVan.Consts;

	public class SiCDialogConfigurationConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			SiSDialogInfo info = value as SiSDialogInfo;
			SiCDialogConfiguration config = null;

			if (info != null)
			{
				// TEXT_INPUT and FIRST_START get their own configuration types; every other type
				// gets the base class. A value that is not a SiSDialogInfo yields null.
				switch (info.m_eDialogType)
				{
					case SiEDialogType.TEXT_INPUT:
						config = new SiCDialogTextInputConfiguration();
						break;
					case SiEDialogType.FIRST_START:
						config = new SiCDialogFirstStartConfiguration();
						break;
					default:
						config = new SiCDialogConfiguration();
						break;
				}
			}

			return config;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			SiCDialogConfiguration configuration = value as SiCDialogConfiguration;
			SiSDialogInfo info = null;

			// A value that is not a SiCDialogConfiguration yields null.
			if (configuration != null)
			{
				info = configuration.ItemInfo;
			}

			return info;
		}
	}
}
