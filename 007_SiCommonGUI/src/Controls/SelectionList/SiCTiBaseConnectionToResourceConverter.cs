using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.Converter;
using System;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Converts a data item of type <see cref="SiCSelectionListItemAutoModel" /> to the corresponding ressource represented by the target type.
    /// </summary>
    public class SiCTiBaseConnectionToResourceConverter : SiCTileResourceConverterBase
    {
        /// <summary>
        /// Performs the conversion.
        /// </summary>
        /// <param name="value">The data element that is part of the copied values.</param>
        /// <param name="targetType">The target type of the conversion.</param>
        /// <param name="parameter">An optional conversion parameter.</param>
        /// <param name="culture">The culture information of the conversion.</param>
        /// <returns>The converted ressource of the given data item.</returns>
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // UnsetValue makes the binding use its fallback. It is returned for null input,
            // non-item values, unhandled target types, and a string target whose name is missing.
            object retValue = DependencyProperty.UnsetValue;

            if (value == null)
            {
                return retValue;
            }
            SiCSelectionListItemAutoModel item = value as SiCSelectionListItemAutoModel;

            if (item != null)
            {
                // This check is not part of the else-if chain below, but the branches cannot
                // overlap because targetType equals only one type.
                if (targetType == typeof (Brush))
                {
                    retValue = FindImageBrush("IDI_TiBaseConnection80");
                }
                if (targetType == typeof (ImageSource))
                {
					// The "Small" parameter picks the 45 image, and anything else picks the 80
					// image. An ImageBrush resource is tried first, then a resource stored
					// directly as an ImageSource under the same key.
					if ((parameter != null) && parameter.Equals("Small"))
					{
						ImageBrush imageBrush = FindImageBrush("IDI_TiBaseConnection45");
						if (imageBrush != null)
						{
							retValue = imageBrush.ImageSource;
						}
						else
						{
							retValue = FindImageSource("IDI_TiBaseConnection45");
						}
					}
					else
					{
						ImageBrush imageBrush = FindImageBrush("IDI_TiBaseConnection80");
						if (imageBrush != null)
						{
							retValue = imageBrush.ImageSource;
						}
						else
						{
							retValue = FindImageSource("IDI_TiBaseConnection80");
						}                       
					}
                }
                else if (targetType == typeof (string))
                {
                    if ((parameter != null) && parameter.Equals("AutomationID"))
                    {
                        // For example, id 7 gives "TiBaseConnection_ID7". A missing id gives
                        // "TiBaseConnection_ID".
                        retValue = String.Format("TiBaseConnection_ID{0}", item.GetProperty("TiBaseConnectionID"));
                    }
                    else
                    {
                        object name = item.GetProperty("TiBaseConnectionName");
                        if (name != null)
                        {
                            retValue = name.ToString();
                        }

                    }
                }
            }
            return retValue;
        }
    }
}
