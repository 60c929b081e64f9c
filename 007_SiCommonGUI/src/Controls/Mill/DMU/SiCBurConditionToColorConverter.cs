using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace SiCommonGUI.Controls.Mill.DMU
{
	/// <summary>
	/// Converter um die Wertigkeit des übergebenen 'SiEBurCondition' in eine Farbe umzuwandeln
	/// </summary>
	public class SiCBurConditionToColorConverter : System.Windows.Markup.MarkupExtension, IValueConverter
	{
		#region MarkupExtension
		/// <summary>
		/// Beim Einbinden des Converters in eine XAML-Datei wird eine Instanz dieses Konverters erzeugt.
		///</summary>
		/// <param name="serviceProvider"></param>
		/// <returns></returns>
		public override object ProvideValue( IServiceProvider serviceProvider )
		{
			// The instance created in XAML is used directly as the converter, so each use in
			// markup gets its own instance.
			return this;
		}
		#endregion

		#region IValueConverter
		/// <summary>
		/// Konvertierung des 'SiEBurCondition' in Farbe.
		/// </summary>
		/// <param name="value">Der Wert vom Typ 'SiEBurCondition' welcher in Farbe umgewandelt werden soll.</param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
		{
			// ------------------------------
			// Init
			var color = new SolidColorBrush( Colors.White );
			// ------------------------------
			if(value == null)
			{
				// A null value yields UnsetValue, not white, so the binding falls back to its
				// FallbackValue or the property default.
				return DependencyProperty.UnsetValue;
			}

			// Values that are not a defined member of the enum skip the switch and stay white.
			if(Enum.IsDefined(typeof(VelleVan.Consts.SiEBurCondition), value))
			{
				var burCondition = (VelleVan.Consts.SiEBurCondition)value;
				switch( burCondition )
				{
					// The broken states and the undetermined state all show red. Any member not
					// listed here stays white.
					case VelleVan.Consts.SiEBurCondition.burCoSoftCuspOrSlagBroken:
					case VelleVan.Consts.SiEBurCondition.burCoBadCuspOrSlagBroken:
					case VelleVan.Consts.SiEBurCondition.burCoMaxRuggOrBroached:
					case VelleVan.Consts.SiEBurCondition.burCoUndetermined:
						color = new SolidColorBrush( Colors.Red );
						break;
					case VelleVan.Consts.SiEBurCondition.burCoOKToNew:
						color = new SolidColorBrush( Colors.Yellow );
						break;
				}
			}
			// ------------------------------
			return ( color );
		}
		// ------------------------------
		/// <summary>
		/// ConvertBack ist nicht implementiert
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
		{
            // Conversion is one way only, so bindings using this converter must be OneWay.
            throw new NotSupportedException();
		}
		#endregion
	}
}
