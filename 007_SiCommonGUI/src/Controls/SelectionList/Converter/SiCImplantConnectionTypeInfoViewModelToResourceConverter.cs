/*
 * Maps an implant connection type view model to an image or a display text, building every key
 * from the connection type's enum name. A name N gives IDI_N80 for images and IDS_N for text.
 * Other values or target types yield DependencyProperty.UnsetValue.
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
	/// Converter class, which will convert an <see cref="SiCImplantConnectionTypeInfoViewModel" /> to an resource defined in
	/// the
	/// tile resource dictionary.
	/// </summary>
	public class SiCImplantConnectionTypeInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
	{
		#region Methods

		/// <inheritdoc />
		public override object Convert(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			if (value == null)
			{
				return DependencyProperty.UnsetValue;
			}

			var connectionInfo = value as SiCImplantConnectionTypeInfoViewModel;
			if (connectionInfo == null)
			{
				return DependencyProperty.UnsetValue;
			}

			EImplantConnection connectionType = connectionInfo.ImplantConnectionType;

			if (targetType == typeof(Brush))
			{
				return FindImageBrush("IDI_" + connectionType + "80");
			}

			if (targetType == typeof(ImageSource))
			{
				return FindImageSource("IDI_" + connectionType + "80");
			}

			if (targetType == typeof(string))
			{
				object text = SiCLanguageManager.TranslateString("IDS_" + connectionType);
				if (text != null)
				{
					return text.ToString();
				}

				// When the translation is null, the enum value itself is returned, not its name as
				// a string.
				return connectionType;
			}

			return DependencyProperty.UnsetValue;
		}

		#endregion
	}
}
