using FenraNo.Manager;
using SiCommonGUI.Helpers;
using VelleVan.Consts;
using System;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Aufgrund des Flächenberechnungstyps eines Eintrags werden die Infos zur Anzeige im UI
    /// aus dem Lanuagemanagement geholt.
    /// </summary>
    internal class SiCAcqAreaCalculationInfoConverter : SiCTileResourceConverterBase
    {
        #region IValueConverter Members
        /// <summary>
        /// Setzt die Methode 'Convert' von der Basisklasse 'SiCTileResourceConverterBase' um.
        /// Stellt abhängig von der erwarteten Ergebnisdatenart (String, Image) die entsprechende
        /// Ergebnismenge bereit.
        /// Das Bild zur Anzeige wird anhand der GUID des Eintrags bestimmt.
        /// </summary>
        /// <param name="value">Wert, der umzuwandeln ist.</param>
        /// <param name="targetType">Der Zieldatentyp.</param>
        /// <param name="parameter">Der zu verwendende Konvertierungsparameter.</param>
        /// <param name="culture">Die zu verwendende Kultur im Konverter.</param>
        /// <returns>Ein Konvertierungswert. Bei Bedarf ist 'DependencyProperty.UnsetValue' diesbezüglich zurückzugeben.</returns>
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // UnsetValue makes the binding use its fallback value, so it is returned for every
            // input that cannot be converted.
            var retValue = DependencyProperty.UnsetValue;          
            if (value != null)
            {             
                var item = value as SiCSelectionListItemAutoModel;
                if(item != null)
                {
                    var areaType = item.GetProperty("AreaType");
                    if (areaType != null)
                    {
                        // Brush and ImageSource targets get the same image brush, chosen by the
                        // entry's GUID alone; the area type only has to be present.
                        if (targetType == typeof(ImageSource) || targetType == typeof(Brush))
                        {
                            // Liefert die entsprechende Image anhand der ermittelten Guid.
                            var guid = item.GetProperty("GUID") as string;
                            // Without a GUID, or when no brush is found, the tile picture stays
                            // unset.
                            if (!string.IsNullOrEmpty(guid))
                            {
                                var image = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(guid);
                                if (image != null)
                                    retValue = image;
                            }
                        }
                        else if (targetType == typeof(string))
                        {
                            //Parameter = Property Name übergeben lässt das automatisierte UI Testing zu, da hier sprachunabhängige Texte
                            // umgewandelt werden.
                            if (parameter != null && parameter.Equals("AutomationID"))
                            {
                                // The untranslated area type text is the same in every language,
                                // so UI tests get a stable caption.
                                retValue = areaType.ToString();
                            }
                            else
                            {
                                // The resource key is "IDS_" plus the area type text; a null
                                // translation becomes an empty caption.
                                var description = SiCLanguageManager.TranslateString("IDS_" + areaType, "");
                                retValue = (description == null) ? string.Empty : description;
                            }
                        }
                    }
                }
            }
            return retValue;
        }
        #endregion IValueConverter Members     
    }
}
