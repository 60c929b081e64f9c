/*
 * Turns an archived blank, or a job of an archived blank, into what a list item shows. The
 * converter parameter picks the output: an image brush, material text, an item count, a job header
 * or a header for the selected blank. Because ProvideValue returns the instance itself, XAML can
 * use the class inline as a markup extension. Text is built from view model fields joined with
 * translated words from SiCLanguageManager. The device part of the selected-blank header comes
 * from a shared SiCDeviceToResourceConverterExtension, and any other value or parameter yields
 * DependencyProperty.UnsetValue.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    public class SiCArchivedBlankToResourceConverterExtension : MarkupExtension, System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// One static instance, shared by every use of this converter, only turns DeviceType into
        /// the device text in the "SelectedBlankHeader" branch.
        /// </summary>
        private static SiCDeviceToResourceConverterExtension _deviceConverter = new SiCDeviceToResourceConverterExtension();
        #region MarkupExtension

        /// <summary>
        /// Returning this lets a binding write the extension directly in its Converter attribute,
        /// so no resource needs to be declared.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #endregion

        #region IValueConverter Members

        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Stays UnsetValue when the parameter names none of the branches below, so an unknown
            // parameter makes the binding fall back to its default.
            object retVal = DependencyProperty.UnsetValue;
            if (!(value is SiCCAMArchivedBlankInfoViewModel) && !(value is SiCCAMJobOfArchivedBlankInfoViewModel))
            {
                return DependencyProperty.UnsetValue;
            }
            string retType = string.Empty;
            // A null parameter leaves retType empty, and an empty retType selects the image
            // branch.
            if (parameter != null)
            {
                retType = parameter.ToString();
            }
            
            if (string.IsNullOrEmpty(retType) || retType.Equals("Image"))
            {
                // The Image, MaterialText, ItemCount and SelectedBlankHeader branches read the
                // value as SiCCAMArchivedBlankInfoViewModel; only JobHeader reads it as
                // SiCCAMJobOfArchivedBlankInfoViewModel.
                SiCCAMArchivedBlankInfoViewModel archivedBlankVM = (SiCCAMArchivedBlankInfoViewModel)value;
                if (archivedBlankVM.IsRonde)
                {
                    retVal = SiCResourceHelper.FindImageBrush("IDI_ActiveJobRonde");
                }
                else
                {
                    retVal = SiCResourceHelper.FindImageBrush("IDI_ActiveJobBlock");
                }
            }
            else if(retType.Equals("MaterialText"))
            {
                SiCCAMArchivedBlankInfoViewModel archivedBlankVM = (SiCCAMArchivedBlankInfoViewModel)value;
                string materialText = archivedBlankVM.MaterialName;
                // Empty parts are skipped so that no dangling separator appears: MaterialName "A",
                // color "B" and an empty blank name give "A, B".
                if (!string.IsNullOrEmpty(archivedBlankVM.BlankColorName))
                {
                    materialText = materialText + ", " + archivedBlankVM.BlankColorName;
                }
                if (!string.IsNullOrEmpty(archivedBlankVM.BlankName))
                {
                    materialText = materialText + ", " + archivedBlankVM.BlankName;
                }
                retVal = materialText;
            }
            else if(retType.Equals("ItemCount"))
            {
                SiCCAMArchivedBlankInfoViewModel archivedBlankVM = (SiCCAMArchivedBlankInfoViewModel)value;
                string itemCount;
                // Only exactly one restoration uses the singular word; 0 gives "0" plus the
                // translated "IDS_Items".
                if (archivedBlankVM.RestorationCount == 1)
                {
                    itemCount = archivedBlankVM.RestorationCount.ToString() + " " + SiCLanguageManager.TranslateString("IDS_Item");
                }
                else
                {
                    itemCount = archivedBlankVM.RestorationCount.ToString() + " " + SiCLanguageManager.TranslateString("IDS_Items");
                }
                retVal = itemCount;
            }
            else if (retType.Equals("JobHeader"))
            {
                SiCCAMJobOfArchivedBlankInfoViewModel jobOfArchivedBlank= (SiCCAMJobOfArchivedBlankInfoViewModel)value;
                string JobHeader = SiCLanguageManager.TranslateString("IDS_Job") + " ";
                // The "g" format is the current culture's short date plus short time, so the
                // header follows the user's locale.
                JobHeader += jobOfArchivedBlank.ProcessedAt.ToString("g", CultureInfo.CurrentCulture);
                retVal = JobHeader;
            }
            else if (retType.Equals("SelectedBlankHeader"))
            {
                SiCCAMArchivedBlankInfoViewModel archivedBlankVM = (SiCCAMArchivedBlankInfoViewModel)value;
                string selectedBlankHeader = string.Empty;
                if (!string.IsNullOrEmpty(archivedBlankVM.DisplayName))
                {
                    selectedBlankHeader = selectedBlankHeader + archivedBlankVM.DisplayName + " ";
                }
                // With DisplayName "X" and two jobs the result is "X (2 " + plural job word + ", "
                // + device text + ")"; with an empty DisplayName it starts directly at "(".
                selectedBlankHeader = selectedBlankHeader + "(" + archivedBlankVM.Jobs.Count.ToString() + " ";
                if (archivedBlankVM.Jobs.Count == 1)
                {
                    selectedBlankHeader = selectedBlankHeader + SiCLanguageManager.TranslateString("IDS_Job");
                }
                else
                {
                    selectedBlankHeader = selectedBlankHeader + SiCLanguageManager.TranslateString("IDS_Jobs");
                }
                selectedBlankHeader = selectedBlankHeader + ", ";
                // The "as string" cast turns a non-string result from the device converter into
                // null, and concatenating null adds nothing.
                selectedBlankHeader += _deviceConverter.Convert(archivedBlankVM.DeviceType, typeof(String), null, null) as string;
                selectedBlankHeader = selectedBlankHeader + ")";
                retVal = selectedBlankHeader;
            }
            return retVal;
        }

        /// <summary>
        /// Binding back is not supported, so the source is never written.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            object retVal = DependencyProperty.UnsetValue;
            return retVal;
        }
        #endregion
    }
}
