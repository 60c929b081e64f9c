using SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    /// <summary>
	/// Converts a restoration selection object to an image or a text.
	/// </summary>
	public class SiCArchivedRestorationToResourceConverterExtension : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Static converter instances, created once and shared by every instance of this converter.
        /// </summary>
        private static SiCDeviceToResourceConverterExtension _deviceConverter = new SiCDeviceToResourceConverterExtension();
        private static SiCBlockSizeToStringConverter _blockSizeConverter = new SiCBlockSizeToStringConverter();

        public SiCArchivedRestorationToResourceConverterExtension()
		{ /* Not needed. */ }

		/// <summary>
		/// Provides this converter as its own value.
		/// </summary>
		/// <param name="serviceProvider">GUI service provider.</param>
		/// <returns>This converter.</returns>
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		/// <summary>
		/// Implements the logic to convert a restoration selection object to an image or text (depending on the given parameter).
		/// </summary>
		/// <param name="value">The value to convert (SiCCAMArchivedRestorationInfoViewModel or SiCCAMJobOfArchivedRestorationInfoViewModel).</param>
		/// <param name="targetType">The type to convert to.</param>
		/// <param name="parameter">An additional parameter for the converter. Possible values: Image, Material, ProductionCount, TypeAndHeight, SelectedRestorationHeader, JobMaterial, JobMachineAndVat</param>
		/// <param name="culture">The culture in which to convert.</param>
		/// <returns>An ImageBrush of the resource for the restoration selection object or a text, depending on the given parameter. Returns unset value if an error occured.</returns>
		public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
			Object                              retVal = DependencyProperty.UnsetValue;
			SiCCAMArchivedRestorationInfoViewModel restorationInfo;
			SiCCAMJobOfArchivedRestorationInfoViewModel jobOfRestorationInfo;

            // Only these two view model types are accepted; anything else gives the unset value,
            // whatever the parameter is.
            if (!(value is SiCCAMArchivedRestorationInfoViewModel) && !(value is SiCCAMJobOfArchivedRestorationInfoViewModel))
            {
                return DependencyProperty.UnsetValue;
            }

            // A null parameter is treated like an empty one and selects the image branch.
            String param = String.Empty;
            if (parameter != null)
			{
				param = parameter.ToString();
			}

			// Parameter names are matched exactly and case-sensitively. An unknown name falls
			// through every branch and returns the unset value.
			if (String.IsNullOrEmpty(param) || param.Equals("Image"))
			{
				restorationInfo = (SiCCAMArchivedRestorationInfoViewModel)value;

				String              imageBrushPrefix = "IDI_";
				String              restorationElementPrefix = "RestorationSelector_";
                String ResourceKey 	  = restorationInfo.RestorationInfo.m_sResourceKey;
                SiCOdontogramManager.SiEToothType toothType = SiCOdontogramManager.GetToothType(restorationInfo.RestorationInfo.m_uiFirstTooth);

                System.Windows.Media.Imaging.BitmapImage bitmapImage; 
				// Gingiva and bridge images have one resource for all teeth. Every other key gets
				// the tooth type name of the first tooth appended, as "IDI_RestorationSelector_" +
				// ResourceKey + toothType.
				if (ResourceKey == "GingivaLeft" || ResourceKey == "Bridge") 
				{
					bitmapImage 	 = SiCRestorationElementsResourceNamesHelper.LoadResource(imageBrushPrefix + restorationElementPrefix + ResourceKey) as System.Windows.Media.Imaging.BitmapImage;
				}
				else
				{
					bitmapImage 	 = SiCRestorationElementsResourceNamesHelper.LoadResource(imageBrushPrefix + restorationElementPrefix + ResourceKey + toothType) as System.Windows.Media.Imaging.BitmapImage;
				}

				// A missing resource or one that is not a BitmapImage gives the unset value rather
				// than an empty brush.
				if (bitmapImage == null)
				{
					return DependencyProperty.UnsetValue;
				}

				retVal = new ImageBrush(bitmapImage);
			}
			else if (param.Equals("Material"))
			{
				restorationInfo = (SiCCAMArchivedRestorationInfoViewModel)value;
                
                String materialText = restorationInfo.MaterialName;

				retVal = materialText;
			}
			else if (param.Equals("ProductionCount"))
			{
				restorationInfo = (SiCCAMArchivedRestorationInfoViewModel)value;

				// Built as translated label, ": ", then the count, for example
				// "<IDS_ProductionCount>: 3".
				String producitonCountText = SiCLanguageManager.TranslateString("IDS_ProductionCount", "") + ": " + restorationInfo.ProductionCount.ToString();

                retVal = producitonCountText;
			}
			else if (param.Equals("TypeAndHeight"))
			{
				restorationInfo = (SiCCAMArchivedRestorationInfoViewModel)value;

				String elementTypeText = SiCLanguageManager.TranslateString("IDS_" + restorationInfo.StackRestorationType.ToString(), "");
				// The height goes through the block size converter with "mm" as parameter and is
				// joined with " / " after the translated restoration type.
				elementTypeText += " / " + _blockSizeConverter.Convert(restorationInfo.HeightOptimized, typeof(string), "mm", null)?.ToString();

                retVal = elementTypeText;
			}
			else if (param.Equals("SelectedRestorationHeader"))
			{
				restorationInfo = (SiCCAMArchivedRestorationInfoViewModel)value;

				String elementTypeText = SiCLanguageManager.TranslateString("IDS_" + restorationInfo.StackRestorationType.ToString(), "");
				elementTypeText += " / " + _blockSizeConverter.Convert(restorationInfo.HeightOptimized, typeof(string), "mm", null)?.ToString();
				elementTypeText += " " + SiCLanguageManager.TranslateString("IDS_for", "") + " ";
                // The device name text comes from the shared device converter; if that converter
                // returns no string, nothing is added.
                elementTypeText += _deviceConverter.Convert(restorationInfo.DeviceType, typeof(String), null, null) as String;
				elementTypeText += " (" + restorationInfo.ProductionCount.ToString() + " ";
				// The singular job text is used only for exactly one. Zero and larger counts use
				// the plural text.
				if (restorationInfo.ProductionCount == 1)
				{
					elementTypeText += SiCLanguageManager.TranslateString("IDS_Job", "") + ")";
				}
				else
				{
					elementTypeText += SiCLanguageManager.TranslateString("IDS_Jobs", "") + ")";
				}

				retVal = elementTypeText;
			}
			else if (param.Equals("JobMaterial"))
			{
				jobOfRestorationInfo = (SiCCAMJobOfArchivedRestorationInfoViewModel)value;

				String materialText = jobOfRestorationInfo.MaterialName;
				// The blank colour belongs to milled jobs only; printing jobs never show it, and
				// an empty or whitespace colour name is left out.
				if (!jobOfRestorationInfo.IsPrintingJob && !String.IsNullOrWhiteSpace(jobOfRestorationInfo.BlankColorName))
				{
					materialText += ", " + jobOfRestorationInfo.BlankColorName;
                }

                retVal = materialText;
			}
			else if (param.Equals("JobMachineAndVat"))
			{
				jobOfRestorationInfo = (SiCCAMJobOfArchivedRestorationInfoViewModel)value;

				String machineVatText = _deviceConverter.Convert(jobOfRestorationInfo.DeviceType, typeof(String), null, null) as String;

				// The vat part is appended only for printing jobs. A printing job with no vat name
				// shows "-" so the label stays complete.
				if (jobOfRestorationInfo.IsPrintingJob)
				{
					machineVatText += ", " + SiCLanguageManager.TranslateString("IDS_Vat", "") + " ";

					if (String.IsNullOrWhiteSpace(jobOfRestorationInfo.PrintingVatName))
					{
						machineVatText += "-";
					}
					else
					{
						machineVatText += jobOfRestorationInfo.PrintingVatName;
					}
                }

                retVal = machineVatText;
			}

			return retVal;
		}

		/// <summary>
		/// Not implemented.
		/// </summary>
		/// <param name="value">The value that is produced by the binding target.</param>
		/// <param name="targetType">The type to convert to.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>Always the unset value.</returns>
        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            Object	retVal = DependencyProperty.UnsetValue;

            return retVal;
        }
    }
}
