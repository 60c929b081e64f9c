/*
 * Converts a device info view model to a device image or a display text. The image key is built
 * from the device type's enum name, so a type named X looks up IDI_X80. For a string target, the
 * AutomationID parameter gives "Device_ID" followed by the serial number, and any other parameter
 * gives the name. A null name, a null or foreign value, or another target type leaves UnsetValue.
 */
using System;
using SiCommonGUI.ViewModel.Data;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
	/// <summary>
	/// Converter class, which will convert an <see cref="SiCDeviceInfoViewModel" /> to an resource defined in the
	/// tile resource dictionary.
	/// </summary>
	public class SiCDeviceInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
	{
		#region Methods

		/// <inheritdoc />
		public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			object converterResult = DependencyProperty.UnsetValue;

			if (value != null)
			{
				var deviceInfo = value as SiCDeviceInfoViewModel;
				if (deviceInfo != null)
				{
					VelleVan.Consts.SiEDeviceType deviceType = deviceInfo.DeviceType;

					string name = deviceInfo.Name;

					if (targetType == typeof(Brush))
					{
						converterResult = FindImageBrush("IDI_" + deviceType + "80");
					}
					else if (targetType == typeof(ImageSource))
					{
						converterResult = FindImageSource("IDI_" + deviceType + "80");
					}
					else if (targetType == typeof(string))
					{
						if (name != null)
						{
							if (parameter != null)
							{
								if (parameter.Equals("AutomationID"))
								{
									converterResult = string.Format("Device_ID{0}", deviceInfo.SerialNumber);
								}
								else
								{
									converterResult = name.ToString();
								}
							}
							else
							{
								converterResult = name.ToString();
							}
						}
					}
				}
			}

			return converterResult;
		}
		#endregion
	}
}
