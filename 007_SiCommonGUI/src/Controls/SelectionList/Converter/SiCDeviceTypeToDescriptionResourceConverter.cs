/*
 * Supplies the captions and visibilities for a device type's configuration panel, with the
 * parameter naming the control. For a listed type, a string target gets a translated caption and a
 * Visibility target gets whether an optional control shows. An object target gets a checkbox or
 * radio button caption, or false for the second checkbox's visibility. Because the class derives
 * from MarkupExtension and ProvideValue returns the instance, XAML can use it inline without
 * declaring a resource. A type, target type or parameter with no match yields
 * DependencyProperty.UnsetValue, and ConvertBack is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
	/// <inheritdoc />
	public class SiCDeviceTypeToDescriptionResourceConverter : MarkupExtension, IValueConverter
	{
		#region Methods

		/// <inheritdoc />
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Only null is filtered here; a non-null value that is not a boxed SiEDeviceType makes
			// the cast below throw.
			if (value == null)
			{
				return DependencyProperty.UnsetValue;
			}

			var deviceType = (SiEDeviceType)value;

			// This is read on every call. Only the shade checkboxes of CCTCam and MCXLLS_HTC
			// depend on it.
			bool isSpeedFit = SiCApplicationInformationManager.Instance.Product == EProduct.SpeedFit;

			switch (deviceType)
			{
				case SiEDeviceType.BlueCam:
					// Within each case the parameter must be non-null, because Equals is called on
					// it directly. A parameter with no matching key falls through to the break and
					// returns UnsetValue.
					if (targetType == typeof(string))
					{
						if (parameter.Equals("Slidertext"))
						{
							return SiCLanguageManager.TranslateString("IDS_AcqMode");
						}

						if (parameter.Equals("Typetext"))
						{
							return SiCLanguageManager.TranslateString("IDS_BlueCam");
						}

						if (parameter.Equals("AdditionalCheckbox"))
						{
							return SiCLanguageManager.TranslateString("IDS_eMIF_ConfigBlueCamDeleteRejectedImages");
						}
					}
					else if (targetType == typeof(Visibility))
					{
						// For BlueCam only the additional checkbox is shown, and every other key
						// is collapsed.
						if (parameter.Equals("AdditionalCheckbox"))
						{
							return Visibility.Visible;
						}

						return Visibility.Collapsed;
					}
					else if (targetType == typeof(object))
					{
						if (parameter.Equals("AdditionalCheckbox"))
						{
							return SiCLanguageManager.TranslateString("IDS_eMIF_ConfigBlueCamDeleteRejectedImages");
						}

						if (parameter.Equals("AdditionalCheckbox2"))
						{
							// BlueCam has no second checkbox caption, so this returns null rather
							// than UnsetValue.
							return null;
						}

						if (parameter.Equals("AdditionalCheckbox2Visibility"))
						{
							// This is a boxed bool false, not a Visibility value.
							return false;
						}
					}

					break;
				case SiEDeviceType.CCTCam:
					if (targetType == typeof(string))
					{
						if (parameter.Equals("Slidertext"))
						{
							return SiCLanguageManager.TranslateString("IDS_VolumeHeader");
						}

						if (parameter.Equals("Typetext"))
						{
							return SiCLanguageManager.TranslateString("IDS_CCTCam");
						}

						if (parameter.Equals("ShadeDetectionCheckBox"))
						{
							return SiCLanguageManager.TranslateString("IDS_ShadeDetection");
						}

						if (parameter.Equals("ShadeGuideSelectionComboBox"))
						{
							return SiCLanguageManager.TranslateString("IDS_ShadeGuideSelection");
						}

						if (parameter.Equals("ShadeGuideNotificationCheckBox"))
						{
							return SiCLanguageManager.TranslateString("IDS_ColorCalibrationNotification");
						}

						if (parameter.Equals("AdditionalCheckbox"))
						{
							return SiCLanguageManager.TranslateString("IDS_SoundHeader");
						}

						if (parameter.Equals("AdditionalCheckbox2"))
						{
							return SiCLanguageManager.TranslateString("IDS_AcquisitionHintsHeader");
						}

						if (parameter.Equals("ShadeDetectionCheckBox"))
						{
							return SiCLanguageManager.TranslateString("IDS_ShadeDetection");
						}

						if (parameter.Equals("IsShadeDetectionAvailable"))
						{
							return SiCLanguageManager.TranslateString("IDS_ShadeDetectionAvailable");
						}

						if (parameter.Equals("IsCameraAutoStartEnabled"))
						{
							return SiCLanguageManager.TranslateString("IDS_CameraAutoStart");
						}
					}
					else if (targetType == typeof(Visibility))
					{
						if (parameter.Equals("AdditionalRadioButtons"))
						{
							return Visibility.Collapsed;
						}

						if (parameter.Equals("AdditionalCheckbox2"))
						{
							return Visibility.Collapsed;
						}

						if (parameter.Equals("ShadeDetectionCheckBox") || parameter.Equals("ShadeGuideNotificationCheckBox"))
						{
							// In the SpeedFit product these two checkboxes are Hidden and keep
							// their layout space; in other products they are Visible.
							return isSpeedFit ? Visibility.Hidden : Visibility.Visible;
						}

						// Any other key, such as ShadeGuideSelectionComboBox, is visible for this
						// type.
						return Visibility.Visible;
					}
					else if (targetType == typeof(object))
					{
						if (parameter.Equals("AdditionalCheckbox2Visibility"))
						{
							return false;
						}
					}

					break;
				// Uses the same keys and results as the CCTCam case; only the Typetext translation
				// differs.
				case SiEDeviceType.MCXLLS_HTC:
					if (targetType == typeof(string))
					{
						if (parameter.Equals("Slidertext"))
						{
							return SiCLanguageManager.TranslateString("IDS_VolumeHeader");
						}

						if (parameter.Equals("Typetext"))
						{
							return SiCLanguageManager.TranslateString("IDS_QCCCam");
						}

						if (parameter.Equals("ShadeDetectionCheckBox"))
						{
							return SiCLanguageManager.TranslateString("IDS_ShadeDetection");
						}

						if (parameter.Equals("ShadeGuideSelectionComboBox"))
						{
							return SiCLanguageManager.TranslateString("IDS_ShadeGuideSelection");
						}

						if (parameter.Equals("ShadeGuideNotificationCheckBox"))
						{
							return SiCLanguageManager.TranslateString("IDS_ColorCalibrationNotification");
						}

						if (parameter.Equals("AdditionalCheckbox"))
						{
							return SiCLanguageManager.TranslateString("IDS_SoundHeader");
						}

						if (parameter.Equals("AdditionalCheckbox2"))
						{
							return SiCLanguageManager.TranslateString("IDS_AcquisitionHintsHeader");
						}

						if (parameter.Equals("ShadeDetectionCheckBox"))
						{
							return SiCLanguageManager.TranslateString("IDS_ShadeDetection");
						}

						if (parameter.Equals("IsShadeDetectionAvailable"))
						{
							return SiCLanguageManager.TranslateString("IDS_ShadeDetectionAvailable");
						}

						if (parameter.Equals("IsCameraAutoStartEnabled"))
						{
							return SiCLanguageManager.TranslateString("IDS_CameraAutoStart");
						}
					}
					else if (targetType == typeof(Visibility))
					{
						if (parameter.Equals("AdditionalRadioButtons"))
						{
							return Visibility.Collapsed;
						}

						if (parameter.Equals("AdditionalCheckbox2"))
						{
							return Visibility.Collapsed;
						}

						if (parameter.Equals("ShadeDetectionCheckBox") || parameter.Equals("ShadeGuideNotificationCheckBox"))
						{
							return isSpeedFit ? Visibility.Hidden : Visibility.Visible;
						}

						return Visibility.Visible;
					}
					else if (targetType == typeof(object))
					{
						if (parameter.Equals("AdditionalCheckbox2Visibility"))
						{
							return false;
						}
					}

					break;
				case SiEDeviceType.InEos2:
					if (targetType == typeof(string))
					{
						if (parameter.Equals("Slidertext"))
						{
							return SiCLanguageManager.TranslateString("IDS_AcqMode");
						}

						if (parameter.Equals("Typetext"))
						{
							return SiCLanguageManager.TranslateString("IDS_InEos2");
						}

						if (parameter.Equals("RadioButtonDescription"))
						{
							return SiCLanguageManager.TranslateString("IDS_InEos2ReconstructionDescription");
						}
					}
					else if (targetType == typeof(Visibility))
					{
						// InEos2 shows only the additional radio buttons and collapses every other
						// key.
						if (parameter.Equals("AdditionalRadioButtons"))
						{
							return Visibility.Visible;
						}

						return Visibility.Collapsed;
					}
					else if (targetType == typeof(object))
					{
						// The two radio button captions are served through the object target.
						if (parameter.Equals("RadioButton1"))
						{
							return SiCLanguageManager.TranslateString("IDS_InEos2CompleteReconstruction");
						}

						if (parameter.Equals("RadioButton2"))
						{
							return SiCLanguageManager.TranslateString("IDS_InEos2ReducedReconstruction");
						}

						if (parameter.Equals("AdditionalCheckbox2Visibility"))
						{
							return false;
						}
					}

					break;
				case SiEDeviceType.InEos2M:
					if (targetType == typeof(string))
					{
						if (parameter.Equals("Slidertext"))
						{
							return SiCLanguageManager.TranslateString("IDS_AcqMode");
						}

						if (parameter.Equals("Typetext"))
						{
							return SiCLanguageManager.TranslateString("IDS_InEos2M");
						}
					}
					else if (targetType == typeof(Visibility))
					{
						// InEos2M collapses every optional control, whatever the parameter.
						return Visibility.Collapsed;
					}

					break;
				case SiEDeviceType.InEosBlue:
					if (targetType == typeof(string))
					{
						if (parameter.Equals("Slidertext"))
						{
							return SiCLanguageManager.TranslateString("IDS_AcqMode");
						}

						if (parameter.Equals("Typetext"))
						{
							return SiCLanguageManager.TranslateString("IDS_InEosBlue");
						}
					}
					else if (targetType == typeof(Visibility))
					{
						// InEosBlue also collapses every optional control, whatever the parameter.
						return Visibility.Collapsed;
					}
					else if (targetType == typeof(object))
					{
						if (parameter.Equals("AdditionalCheckbox2Visibility"))
						{
							return false;
						}
					}

					break;
			}

			// Reached by unlisted device types and by any parameter or target type that a case
			// does not handle.
			return DependencyProperty.UnsetValue;
		}

		/// <inheritdoc />
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The conversion is one-way, so a two-way binding throws here.
			throw new NotSupportedException();
		}

		/// <inheritdoc />
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			// Returning the instance makes the markup extension itself serve as the converter.
			return this;
		}
		#endregion
	}
}
