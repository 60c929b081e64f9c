using VelleVan.Consts;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Represents one case which was selected in Case Selector List
    /// </summary>
    [DebuggerDisplay("CaseDetails[DesignMode={DesignMode}; Type={Type}; ToothNumber={ToothNumber}; Material={Material}; RestorationId={RestorationId}; TopMaterial={TopMaterial}; BottomMaterial={BottomMaterial}; bridgeIndex={bridgeIndex}; CreationDate={CreationDate}]")]
    public class CaseDetails
    {
        /// <summary>
        /// Gets or sets the design mode of selected case
        /// </summary>
        public string DesignMode { get; set; }

        /// <summary>
        /// Gets or sets the type of selected case
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the tooth number of selected case
        /// </summary>
        public string ToothNumber { get; set; }

        /// <summary>
        /// Gets or sets the material of selected case
        /// </summary>
        public string Material { get; set; }

        /// <summary>
        /// Gets or sets the id of selected case
        /// </summary>
        public string CaseId { get; set; }

        /// <summary>
        /// Gets or sets the id of restoration corresponding to the selected case
        /// </summary>
        public string RestorationId { get; set; }

        /// <summary>
        /// Gets or sets the top material when there are two material
        /// </summary>
        public string TopMaterial { get; set; }

        /// <summary>
        /// Gets or sets the bottom material when there are two material
        /// </summary>
        public string BottomMaterial { get; set; }

        /// <summary>
        /// Gets or sets creation date of selected case
        /// </summary>
        public string CreationDate { get; set; }

        /// <summary>
        /// Gets or sets bridgeIndex of selected case
        /// </summary>
        public int bridgeIndex { get; set; }

        /// <summary>
        /// Tells whether case is multilayer or not
        /// </summary>
        public bool IsMultiLayer
        {
            get
            {
                // Both layers must be named. Top "A" with Bottom "B" is multilayer; Top "A" with
                // Bottom empty or null is not.
                return !string.IsNullOrEmpty(BottomMaterial) && !string.IsNullOrEmpty(TopMaterial);
            }
        }

    }

    /// <summary>
    /// Converter for compating list item and selected case
    /// </summary>
    public class SiCCaseSelectionMultiConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// This converter compares selection list item and the case selected.
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Expects exactly two bound values. Any other count, or a null array, gives false.
            if (values != null && values.Length == 2)
            {
                // A binding that has not resolved yet delivers UnsetValue. That counts as no match
                // instead of reaching the string cast.
                if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue)
                {
                    // Both values must be strings or null, otherwise the cast throws. The
                    // comparison is ordinal and case-sensitive, and two nulls count as a match.
                    return ((string)values[0] == (string)values[1]);
                }
            }
            return false;
        }

        /// <summary>
        /// Not supported!
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetTypes"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Works in one direction only; a two-way binding would throw here.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Overriding <see cref="MarkupExtension"/> method and returning converter instance
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <returns></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The same instance serves every use in XAML, so the converter must stay stateless.
            return this;
        }
    }
}
