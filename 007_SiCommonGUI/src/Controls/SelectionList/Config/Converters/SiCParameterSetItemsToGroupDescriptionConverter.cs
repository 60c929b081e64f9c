/*
 * Turns a group value into a parameter-set group header: a string is used as the name itself,
 * otherwise the value is treated as a parameter-set list item and its m_ParamSetName is taken.
 * Names that are empty or flagged by SiSStringTemplates.IsIgnore, and a null value, give an empty
 * string; as a markup extension returning itself it can be used inline in XAML.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonGUI.Windows;
using FenraNo.Base;
using FenraNo.Diagnostics;
using FenraNo.FlowDocument;
using FenraNo.SelectionList;
using FenraNo.SelectionList.FlowDocument;
using FenraNo.SelectionList.List;

namespace SiCommonGUI.Controls.SelectionList.Config.Converters
{
	public class SiCParameterSetItemsToGroupDescriptionConverter : MarkupExtension, IValueConverter
	{
		/// <inheritdoc />
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
		{
			var item = value; 
			
			if (item != null)
			{
				string groupName;
				
				if (item is string)
				{
					groupName = (string) item;
				}
				else
				{
					// Any non-string value of another type makes this cast throw
					// InvalidCastException.
					var paramSetInfo =
						(SiSParameterSetDTOInfo) ((SiCSelectionListItemCtrlModel<SiSParameterSetDTOInfo, SiCIconPresenterButton>) item)
						.ItemControl.ItemInfo;

					groupName = paramSetInfo.m_ParamSetName;
				}

				if (!string.IsNullOrEmpty(groupName) &&
				    !SiSStringTemplates.IsIgnore(groupName))
				{
					return groupName;
				}
			}

			return string.Empty;
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
		{
			throw new System.NotImplementedException();
		}
	}
}
