/*
 * Converts a bool into one of two application-level resources, the group separator for true and
 * the plain separator for false. The value must be a boxed bool, or the cast fails.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace SiCommonGUI.Controls.Dockbar
{
	public class SiCBoolToSeparatorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var visibility = (bool)value ? Application.Current.TryFindResource("IDI_Dockbar_DockBarSeparatorGroup") : Application.Current.TryFindResource("IDI_Dockbar_DockBarSeparator");
			// A resource lookup that finds nothing yields UnsetValue rather than null, so the
			// binding falls back to the target property's default.
			if(visibility == null)
			{
				visibility = DependencyProperty.UnsetValue;
			}
			return visibility;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
