/*
 * Maps an implant info view model to the implant item image or a text. Images come from fixed
 * IDI_ImplantItem keys, and for image sources the Small parameter selects the 45-size key. A
 * string target gets the implant name, or for AutomationID, "Implant_ID" followed by the implant
 * ID. Other values, other target types and a null name yield DependencyProperty.UnsetValue.
 */
using System;
using SiCommonGUI.ViewModel.Data;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
	/// <summary>
	/// Converter class, which will convert an <see cref="SiCImplantInfoViewModel" /> to an resource defined in the
	/// tile resource dictionary.
	/// </summary>
	public class SiCImplantInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
	{
		#region Methods

		/// <inheritdoc />
		public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			object converterResult = DependencyProperty.UnsetValue;

			if (value != null)
			{
				var implantInfo = value as SiCImplantInfoViewModel;
				if (implantInfo == null)
				{
					return converterResult;
				}
				if (targetType == typeof(Brush))
				{
					converterResult = FindImageBrush("IDI_ImplantItem80");
				}
				else if (targetType == typeof(ImageSource))
				{
					if (parameter != null && parameter.Equals("Small"))
					{
						// The brush resource is tried first and its ImageSource reused; only when
						// no brush exists is an image source looked up under the same key.
						ImageBrush imageBrush = FindImageBrush("IDI_ImplantItem45");
						if (imageBrush != null)
						{
							converterResult = imageBrush.ImageSource;
						}
						else
						{
							converterResult = FindImageSource("IDI_ImplantItem45");
						}
					}
					else
					{
						ImageBrush imageBrush = FindImageBrush("IDI_ImplantItem80");
						if (imageBrush != null)
						{
							converterResult = imageBrush.ImageSource;
						}
						else
						{
							converterResult = FindImageSource("IDI_ImplantItem80");
						}
					}
				}
				else if (targetType == typeof(string))
				{
					if (parameter != null && parameter.Equals("AutomationID"))
					{
						// For an ID of 7 this gives "Implant_ID7".
						converterResult = string.Format("Implant_ID{0}", implantInfo.ImplantID);
					}
					else if (implantInfo.ImplantName != null)
					{
						converterResult = implantInfo.ImplantName;
					}
				}
			}

			return converterResult;
		}
		#endregion
	}
}
