/*
 * Maps a device info view model to tile resources using the 80-sized add-on image keys. The status
 * icon selects the image and drives the download and busy visibility flags. For an object target,
 * the translated status and the info text are joined into one label. Target types or parameters
 * that are not handled yield DependencyProperty.UnsetValue.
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
	/// Converter class, which will convert an <see cref="SiCDeviceInfoViewModel" /> to an additional resource defined in the
	/// tile resource dictionary.
	/// </summary>
	public class SiCDeviceInfoViewModelToAdditionalResourceConverter : SiCViewModelTileResourceConverterBase
	{
		#region Methods

		/// <inheritdoc />
		public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
			{
				return DependencyProperty.UnsetValue;
			}

			var deviceInfo = value as SiCDeviceInfoViewModel;
			if (deviceInfo == null)
			{
				return DependencyProperty.UnsetValue;
			}
			SiEDeviceStatusIcon status = deviceInfo.StatusIcon;

			if (targetType == typeof(Brush))
			{
				ImageBrush findImageBursh = null;

				// The integer value is shifted by one, so the status with value 0 hits case 1 and
				// gets IDI_Addon_Question80. Cases without a key leave null.
				switch ((int)status + 1)
				{
					case 0:
						break;
					case 1:
						findImageBursh = FindImageBrush("IDI_Addon_Question80");
						break;
					case 2:
						findImageBursh = FindImageBrush("IDI_Addon_OK80");
						break;
					case 3:
						findImageBursh = FindImageBrush("IDI_Addon_ExclamnationYellow80");
						break;
					case 4:
						findImageBursh = FindImageBrush("IDI_Addon_ExclamnationRed80");
						break;
					case 5:
						break;
					case 6:
						break;
					case 7:
						return null;
					case 8:
						findImageBursh = FindImageBrush("IDI_Addon_Busy80");
						break;
				}

				return findImageBursh;
			}

			if (targetType == typeof(ImageSource))
			{
				ImageSource findImageSource = null;

				// Uses the same shifted mapping as the brush switch, with the same keys.
				switch ((int)status + 1)
				{
					case 0:
						break;
					case 1:
						findImageSource = FindImageSource("IDI_Addon_Question80");
						break;
					case 2:
						findImageSource = FindImageSource("IDI_Addon_OK80");
						break;
					case 3:
						findImageSource = FindImageSource("IDI_Addon_ExclamnationYellow80");
						break;
					case 4:
						findImageSource = FindImageSource("IDI_Addon_ExclamnationRed80");
						break;
					case 5:
						break;
					case 6:
						break;
					case 7:
						return null;
					case 8:
						findImageSource = FindImageSource("IDI_Addon_Busy80");
						break;
				}

				return findImageSource;
			}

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
			}

			// A translation "Ready" with info "42" gives "Ready (42)". Info that is null, empty or
			// a single space is left out.
			if (targetType == typeof(object))
			{
				SiEDeviceStatus deviceStatus = deviceInfo.Status;
				string deviceStatusText = SiCLanguageManager.TranslateString("IDS_" + deviceStatus);
				string infoText = deviceInfo.InfoText;
				if (deviceStatusText != null && deviceStatusText.Length > 0)
				{
					if (infoText != null && infoText != string.Empty && infoText != " ")
					{
						deviceStatusText = string.Format("{0} ({1})", deviceStatusText, infoText);
						return deviceStatusText;
					}

					return deviceStatusText;
				}

				// Without a translation the label is empty, even when info text exists.
				return string.Empty;
			}

			return DependencyProperty.UnsetValue;
		}
		#endregion
	}
}
