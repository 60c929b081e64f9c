/*
 * Computes the tooth selector margin from the main window width. The margin starts at 0,80,0,180
 * and is returned unchanged with no main window, without exactly three values, when values[2] is
 * the int 0, or when the calculation throws, which is logged. Otherwise the right edge becomes
 * dock area width plus 100, minus half the window width, plus half of values[1], if positive.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using SiCommonGUI.Managers;
using FenraNo.Diagnostics;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector
{
	public class SiCActualWidthToToothSelectorMarginMultiConverter : MarkupExtension, IMultiValueConverter
	{
		/// <inheritdoc />
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			Thickness margin = new Thickness(0, 80, 0, 180);

			double windowWidth = 1280;
			if (Application.Current != null && Application.Current.MainWindow != null)
			{
				windowWidth = Application.Current.MainWindow.ActualWidth;
			}
			else
			{
				return margin;
			}

			if (values == null || values.Length != 3)
			{
				return margin;
			}

			if (values[2] is int && (int)values[2] == 0)
			{
				return margin;
			}

			try
			{
				int stdRightMargin = System.Convert.ToInt32(
					                     SiCConfigurationManager.Instance.Configuration.
						                     SidePanelConfiguration.DockAreaWidth) + 100;
				int offset = System.Convert.ToInt32(values[1]);

				// Example: dock width 400 gives 500; a window 1000 wide and offset 400 give 500 -
				// (500 - 200) = 200, which replaces the right margin. Integer division drops odd
				// halves.
				int right = stdRightMargin - ((int) (windowWidth/2.0) - offset/2);
				if (right > 0)
				{
					margin.Right = right;
				}
			}
			catch (Exception exception)
			{
				SiCLogger.Log(SiELogLevel.Exception,
					String.Format(
						"Exception occurred in {0} - values: {1}, parameter: {2}, windowWidth: {3}{4}{5}",
						GetType().Name,
						String.Join("; ", values), parameter, windowWidth,
						Environment.NewLine, exception));
			}



			return margin;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
