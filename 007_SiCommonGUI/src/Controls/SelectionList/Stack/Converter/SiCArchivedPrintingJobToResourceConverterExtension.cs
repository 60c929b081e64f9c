/*
 * Turns an archived printing-job view model into list-item content, with the converter parameter
 * choosing an image brush, material text, an item count or a header for the selected job. Values
 * that are not this view model, or not flagged as printing jobs, give
 * DependencyProperty.UnsetValue, and so does an unknown parameter. ProvideValue returns the
 * instance so XAML can use it inline, and ConvertBack never writes back.
 */
using SiCommonGUI.Helpers;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    public class SiCArchivedPrintingJobToResourceConverterExtension : MarkupExtension, System.Windows.Data.IValueConverter
    {
        #region MarkupExtension

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #endregion

        #region IValueConverter Members

        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // The "as" cast makes an unrelated value null, so a wrong type and a non-printing job
            // both end in UnsetValue.
            SiCCAMArchivedPrintingJobInfoViewModel archivedPrintingJobVM = value as SiCCAMArchivedPrintingJobInfoViewModel;
            if (archivedPrintingJobVM == null || !archivedPrintingJobVM.IsPrintingJob)
            {
                return DependencyProperty.UnsetValue;
            }
            object retVal = DependencyProperty.UnsetValue;
            string retType = string.Empty;
            if (parameter != null)
            {
                retType = parameter.ToString();
            }

            // A null or empty parameter falls through to the image, the same as "Image".
            if (string.IsNullOrEmpty(retType) || retType.Equals("Image"))
            {
                retVal = SiCResourceHelper.FindImageBrush("IDI_eDT_PC_P17");
            }
            else if (retType.Equals("MaterialText"))
            {
                string materialText = archivedPrintingJobVM.MaterialName;
                retVal = materialText;
            }
            else if (retType.Equals("ItemCount"))
            {
                string itemCount;
                // A null PlacedItems list counts as zero items, giving "0" plus the plural word
                // instead of throwing.
                int count = archivedPrintingJobVM.PlacedItems != null ? archivedPrintingJobVM.PlacedItems.Count : 0;
                if (count == 1)
                {
                    itemCount = count.ToString() + " " + SiCLanguageManager.TranslateString("IDS_Item");
                }
                else
                {
                    itemCount = count.ToString() + " " + SiCLanguageManager.TranslateString("IDS_Items");
                }
                retVal = itemCount; 
            }
            else if (retType.Equals("SelectedPrintingJobHeader"))
            {
                // Unlike the blank header, this one has no parentheses: "Name 3 " + plural word,
                // or just the count text when DisplayName is empty.
                string selectedProdItemHeader = string.Empty;
                if (!string.IsNullOrEmpty(archivedPrintingJobVM.DisplayName))
                {
                    selectedProdItemHeader += archivedPrintingJobVM.DisplayName + " ";
                }
                int count = archivedPrintingJobVM.PlacedItems != null ? archivedPrintingJobVM.PlacedItems.Count : 0;
                if (count == 1)
                {
                    selectedProdItemHeader += count.ToString() + " " + SiCLanguageManager.TranslateString("IDS_Item");
                }
                else
                {
                    selectedProdItemHeader += count.ToString() + " " + SiCLanguageManager.TranslateString("IDS_Items");
                }
                retVal = selectedProdItemHeader;
            }
            return retVal;
        }

        /// <summary>
        /// Binding back is not supported; the value is ignored.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            object retVal = DependencyProperty.UnsetValue;
            return retVal;
        }
        #endregion
    }
}
