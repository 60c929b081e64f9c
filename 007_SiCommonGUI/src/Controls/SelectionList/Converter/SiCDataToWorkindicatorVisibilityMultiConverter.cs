/*
 * Decides whether a tile's work indicator is shown by matching the tile's ID against the current
 * SWorkIndicatorMsgData. values[0] must be the tile ID string and values[1] the message object.
 * The indicator is Visible only when the message's sID equals the tile ID and its event is not
 * ZOOM. As a MarkupExtension it returns itself, so XAML can use it inline without a resource
 * entry.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCDataToWorkindicatorVisibilityMultiConverter : MarkupExtension, IMultiValueConverter
    {
        #region MarkupExtension Methods

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #endregion

        #region Methods

        public Object Convert(Object[]    values, 
                              Type        targetType, 
                              Object      parameter, 
                              CultureInfo culture)
        {
            // With fewer than two values, UnsetValue lets the binding's fallback apply.
            if (values == null || values.Length < 2) return System.Windows.DependencyProperty.UnsetValue;

            System.String tileID = values[0] as System.String;
            // A missing or non-string tile ID hides the indicator instead of falling back.
            if (tileID == null) return System.Windows.Visibility.Collapsed;

            SWorkIndicatorMsgData msgData = values[1] as SWorkIndicatorMsgData;

            // A null message also hides it. ZOOM events for the same tile are excluded, so a zoom
            // message never shows the indicator.
            if (msgData != null && msgData.sID.Equals(tileID) && msgData.eEvent != VelleVan.Consts.EWorkIndicatorEvent.ZOOM)
            {
                return System.Windows.Visibility.Visible;
            }
            else
            {
                return System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Conversion works one way only: ConvertBack always throws.
        /// </summary>
        public Object[] ConvertBack(System.Object value, System.Type[] targetTypes, System.Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
