/*
 * Supplies a group header text for a set of configuration parameter list items by returning the
 * first usable group description among them. As a markup extension that returns itself, it can be
 * used inline in XAML as a converter without a resource entry; only the forward direction is
 * implemented.
 */
using System;
using System.Collections.Generic;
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
	public class SiCParameterItemsToGroupDescriptionConverter : MarkupExtension, IValueConverter
	{
		/// <inheritdoc />
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
		{
			// The direct cast throws for a non-null value that is not a sequence of objects, and
			// each element below is cast to the config-parameter item model, so other element
			// types throw too; a null value gives the empty string.
			IEnumerable<object> items = (IEnumerable<object>) value;

			if (items != null)
			{
				foreach (object obj in items)
				{
					var item =
						(SiCSelectionListItemCtrlModel<SiSConfigParametersInfo,
							SiCIconPresenterButton>) obj;

					var sDescription = item.ItemControl.ItemInfo.m_sGroupDescription;

					// Empty texts and texts that SiSStringTemplates.IsIgnore flags are skipped, so
					// the search moves on to the next item.
					if (!string.IsNullOrEmpty(sDescription) &&
					    !SiSStringTemplates.IsIgnore(sDescription))
					{
						return sDescription;
					}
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
