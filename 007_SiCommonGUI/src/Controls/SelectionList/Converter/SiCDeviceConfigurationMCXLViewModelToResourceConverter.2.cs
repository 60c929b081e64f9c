/*
 * Maps a device configuration view model's device type to tile resources. For a brush or image
 * source it returns a device image looked up by a fixed key per type. For a string it returns a
 * translated type name, the raw type for automation IDs, or the serial number. For a Visibility
 * target it shows the element only for the VA and VX types. Unlisted types, unknown parameters and
 * other target types end in DependencyProperty.UnsetValue.
 */
using System;
using System.Windows;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
	/// <summary>
	/// Converter class, which will convert an <see cref="SiCDeviceConfigurationMCXLViewModel" /> to an resource defined in the
	/// tile resource dictionary.
	/// </summary>
	public class SiCDeviceConfigurationMCXLViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
	{
		#region Methods

		/// <inheritdoc />
		public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
			{
				return DependencyProperty.UnsetValue;
			}

			var deviceInfo = value as SiCDeviceConfigurationMCXLViewModel;
			if (deviceInfo == null)
			{
				return DependencyProperty.UnsetValue;
			}

			SiEDeviceType deviceType = deviceInfo.MCXLType;

			if (targetType == typeof(Brush))
			{
				// A type with no case here falls through the following checks, none of which match
				// a Brush target, and ends in UnsetValue.
				switch (deviceType)
				{
					case SiEDeviceType.MCXLCS:
						return FindImageBrush("IDI_MCXLCS");
					case SiEDeviceType.MCXL_HE:
						return FindImageBrush("IDI_MC_XL_HE420");
					case SiEDeviceType.MCXLLS:
						return FindImageBrush("IDI_MCXLLS");
					case SiEDeviceType.MCXL_LAB15:
						return FindImageBrush("IDI_MC_XL_LAB15420");
					case SiEDeviceType.MCXL_VA:
						return FindImageBrush("IDI_MC_XL_VA420");
					case SiEDeviceType.MCXL_VX:
						return FindImageBrush("IDI_MC_XL_VX420");
					case SiEDeviceType.DMU:
						return FindImageBrush("IDI_MC_D12420");
					case SiEDeviceType.HTC_Rocket:
						return FindImageBrush("IDI_HTC_Rocket420");
					case SiEDeviceType.MCXL2:
						return FindImageBrush("IDI_MC_XL2_420");
					case SiEDeviceType.PC_P17:
						return FindImageBrush("IDI_PC_P17_420");
				}
			}
			if (targetType == typeof(ImageSource))
			{
				switch (deviceType)
				{
					case SiEDeviceType.MCXLCS:
						return FindImageSource("IDI_MCXLCS");
					case SiEDeviceType.MCXL_HE:
						return FindImageSource("IDI_MC_XL_HE420");
					case SiEDeviceType.MCXLLS:
						return FindImageSource("IDI_MCXLLS");
					case SiEDeviceType.MCXL_LAB15:
						return FindImageSource("IDI_MC_XL_LAB15420");
					case SiEDeviceType.MCXL_VA:
						return FindImageSource("IDI_MC_XL_VA420");
					case SiEDeviceType.MCXL_VX:
						return FindImageSource("IDI_MC_XL_VX420");
					case SiEDeviceType.DMU:
						return FindImageSource("IDI_MC_D12420");
					case SiEDeviceType.HTC_Rocket:
						return FindImageSource("IDI_HTC_Rocket420");
					case SiEDeviceType.MCXL2:
						return FindImageSource("IDI_MC_XL2_420");
					case SiEDeviceType.PC_P17:
						return FindImageSource("IDI_PC_P17_420");
				}
			}

			if (targetType == typeof(string))
			{
				if (parameter != null)
				{
					if (parameter.Equals("AutomationID"))
					{
						// This returns the enum value itself, not a string.
						return deviceType;
					}
				}

				if (parameter != null)
				{
					if (parameter.Equals("MCXLType"))
					{
						string returnValue;
						// Several types share one key: MCXLCS, MCXLLS and MCXL_LAB15 all use
						// IDS_MCXL. Types without a case, MCXL2 among them, get an empty string,
						// and that empty string is returned.
						switch (deviceType)
						{
							case SiEDeviceType.MCXLCS:
							case SiEDeviceType.MCXLLS:
							case SiEDeviceType.MCXL_LAB15:
								returnValue = SiCLanguageManager.TranslateString("IDS_MCXL");
								break;
							case SiEDeviceType.MCXL_HE:
								returnValue = SiCLanguageManager.TranslateString("IDS_MCXL_HE");
								break;
							case SiEDeviceType.MCXL_VA:
								returnValue = SiCLanguageManager.TranslateString("IDS_MCXL_VA");
								break;
							case SiEDeviceType.MCXL_VX:
								returnValue = SiCLanguageManager.TranslateString("IDS_MCXL_VX");
								break;
							case SiEDeviceType.DMU:
								returnValue = SiCLanguageManager.TranslateString("IDS_DMU");
								break;
							case SiEDeviceType.HTC_Rocket:
								returnValue = SiCLanguageManager.TranslateString("IDS_HTC_Rocket");
								break;
							case SiEDeviceType.PC_P17:
								returnValue = SiCLanguageManager.TranslateString("IDS_PC_P17");
								break;
							default:
								returnValue = string.Empty;
								break;
						}

						// If the translation is null, the code goes on to the SerialNumber check,
						// which cannot match this parameter, and returns UnsetValue.
						if (returnValue != null)
						{
							return returnValue;
						}
					}

					if (parameter.Equals("SerialNumber"))
					{
						string serialNumber = deviceInfo.SerialNumber;

						// A null serial number gives UnsetValue, not null.
						if (serialNumber != null)
						{
							return serialNumber;
						}
					}
				}
			}
			else if (targetType == typeof(Visibility))
			{
				// The parameter is ignored here, and only MCXL_VA and MCXL_VX give Visible.
				if (deviceType.Equals(SiEDeviceType.MCXL_VA) || deviceType.Equals(SiEDeviceType.MCXL_VX))
				{
					return Visibility.Visible;
				}

				return Visibility.Collapsed;
			}

			return DependencyProperty.UnsetValue;
		}
		#endregion
	}
}
