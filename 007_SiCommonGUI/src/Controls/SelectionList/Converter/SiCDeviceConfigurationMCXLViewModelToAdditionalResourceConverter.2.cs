/*
 * Maps a device configuration view model to tile resources. The status icon picks an add-on image,
 * returned as a brush or an image source, and also sets the download and busy visibility flags.
 * The device status and info text become a translated string. The string result and the status
 * bubble's visibility both come from GetReturnText. Any value that is not this view model, and any
 * target type or parameter that is not handled, yields DependencyProperty.UnsetValue.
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
	/// Converter class, which will convert an <see cref="SiCDeviceConfigurationMCXLViewModel" /> to an additional resource defined in the
	/// tile resource dictionary.
	/// </summary>
	public class SiCDeviceConfigurationMCXLViewModelToAdditionalResourceConverter : SiCViewModelTileResourceConverterBase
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

			SiEDeviceStatusIcon status = deviceInfo.StatusIcon;

			if (targetType == typeof(Brush))
			{
				ImageBrush findImageBursh = null;

				// The enum's integer value is shifted by one, so case 1 is the status with value
				// 0; a status of value 1 lands in case 2 and gets IDI_Addon_OK420. Cases without a
				// key, and values outside 0 to 8 after the shift, leave the brush null.
				switch ((int)status + 1)
				{
					case 0:
						break;
					case 1:
						findImageBursh = FindImageBrush("IDI_Addon_Question420");
						break;
					case 2:
						findImageBursh = FindImageBrush("IDI_Addon_OK420");
						break;
					case 3:
						findImageBursh = FindImageBrush("IDI_Addon_ExclamnationYellow420");
						break;
					case 4:
						findImageBursh = FindImageBrush("IDI_Addon_ExclamnationRed420");
						break;
					case 5:
						break;
					case 6:
						break;
					case 7:
						return null;
					case 8:
						findImageBursh = FindImageBrush("IDI_Addon_Busy420");
						break;
				}

				return findImageBursh;
			}

			if (targetType == typeof(ImageSource))
			{
				ImageSource findImageSource = null;

				// Uses the same shifted mapping and keys as the brush switch above, so the two
				// switches must be changed together.
				switch ((int)status + 1)
				{
					case 0:
						break;
					case 1:
						findImageSource = FindImageSource("IDI_Addon_Question420");
						break;
					case 2:
						findImageSource = FindImageSource("IDI_Addon_OK420");
						break;
					case 3:
						findImageSource = FindImageSource("IDI_Addon_ExclamnationYellow420");
						break;
					case 4:
						findImageSource = FindImageSource("IDI_Addon_ExclamnationRed420");
						break;
					case 5:
						break;
					case 6:
						break;
					case 7:
						return null;
					case 8:
						findImageSource = FindImageSource("IDI_Addon_Busy420");
						break;
				}

				return findImageSource;
			}

			// A null or unrecognised parameter falls out of this block and, since the target is
			// not string, ends in UnsetValue.
			if (targetType == typeof(Visibility))
			{
				if (parameter != null)
				{
					if (parameter.Equals("Download"))
					{
						if (status.Equals(SiEDeviceStatusIcon.Download))
						{
							return Visibility.Visible;
						}

						return Visibility.Collapsed;
					}
				}

				if (parameter != null)
				{
					if (parameter.Equals("WorkindicatorState"))
					{
						if (status.Equals(SiEDeviceStatusIcon.Busy))
						{
							return Visibility.Visible;
						}

						return Visibility.Collapsed;
					}
				}

				if (parameter != null)
				{
					if (parameter.Equals("StatusBubble"))
					{
						// An empty text gives Hidden. With an empty translation and info text "x",
						// the text is " x" with length 2, which gives Visible.
						return GetReturnText(deviceInfo).Length > 1 ? Visibility.Visible : Visibility.Hidden;
					}
				}
			}

			if (targetType == typeof(string))
			{
				return GetReturnText(deviceInfo);
			}

			return DependencyProperty.UnsetValue;
		}

		/// <summary>
		/// For NoFaults the translation key gets a family-specific prefix. For Invalid no key is
		/// looked up and the text stays empty. Any other status uses IDS_ plus its name.
		/// </summary>
		private string GetReturnText(SiCDeviceConfigurationMCXLViewModel item)
		{
			SiEDeviceStatus deviceStatus = item.DeviceStatus;
			string infoText = item.InfoText;
			var returnText = string.Empty;

			SiEDeviceFamily family = item.DeviceFamily;

			if (deviceStatus.Equals(SiEDeviceStatus.NoFaults))
			{
				// Family value 0 hits case 1, so family value 1 with NoFaults builds
				// IDS_Aquire_NoFaults.
				switch ((int)family + 1)
				{
					case 1:
						returnText = SiCLanguageManager.TranslateString("IDS_Mill_" + deviceStatus);
						break;
					case 2:
						returnText = SiCLanguageManager.TranslateString("IDS_Aquire_" + deviceStatus);
						break;
					case 3:
						returnText = SiCLanguageManager.TranslateString("IDS_Furnace_" + deviceStatus);
						break;
					default:
						returnText = SiCLanguageManager.TranslateString("IDS_" + deviceStatus);
						break;
				}
			}
			else if (!deviceStatus.Equals(SiEDeviceStatus.Invalid))
			{
				returnText = SiCLanguageManager.TranslateString("IDS_" + deviceStatus);
			}

			// A null translation becomes empty so that the format below and the caller's Length
			// check always get a string.
			returnText = returnText ?? string.Empty;
			if (!SiSStringTemplates.IsIgnore(infoText))
			{
				returnText = string.Format("{0}{1}{2}", returnText, " ", infoText);
			}

			return returnText;
		}
		#endregion
	}
}
