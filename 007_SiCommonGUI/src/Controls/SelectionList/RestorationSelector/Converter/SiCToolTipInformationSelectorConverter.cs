/*
 * Selects the restoration information items to show in a restoration element tooltip.
 * GetRestorationInformations keeps the items for one element id. It splits them into virtual
 * seating layer items (layer headers and layers) and all other items.
 * GetMultiLayerRestorationInformations first finds the element items for a tooth. For each one, it
 * gathers the filtered items that share its element id. ConvertBack throws, so the conversion is
 * one-way.
 */
using FenraNo.CustomControls.ToothSelector.Comparer;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Comparer;
using SiCRestorationInformationBase = SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations.SiCRestorationInformationBase;
using SiCElementRestorationInformation = SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations.SiCElementRestorationInformation;
using SiCLayerHeaderRestorationInformation = SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations.SiCLayerHeaderRestorationInformation;
using SiCLayerRestorationInformation = SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations.SiCLayerRestorationInformation;

using IMultiValueConverter = System.Windows.Data.IMultiValueConverter;
using MarkupExtension = System.Windows.Markup.MarkupExtension;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    public partial class SiCToolTipInformationSelectorConverter : MarkupExtension, IMultiValueConverter
    {
        #region Private Static Fields

        /// <summary>
        /// One static comparer instance is shared by every instance of this converter.
        /// </summary>
        private static SiCToothComparer toothComparer = new SiCToothComparer();

        #endregion Private Static Fields

        #region Private Classes

        /// <summary>
        /// Pairs tooltip text with the element id it belongs to.
        /// </summary>
        private class ToothNumberToolTip
        {
            #region Public Properties

            public string ToolTipString { get; set; }
            public string RestorationElementId { get; set; }

            #endregion Public Properties

            #region Public Methods

            /// <summary>
            /// Returning the text means WPF shows ToolTipString when an instance is displayed as
            /// content without a data template.
            /// </summary>
            public override string ToString()
            {
                return ToolTipString;
            }

            #endregion Public Methods
        }

        #endregion Private Classes

        #region Public Methods

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #endregion Public Methods

        #region Private Methods

        private static IEnumerable<SiCRestorationInformationBase> GetRestorationInformations(IEnumerable<SiCRestorationInformationBase> restorationInformations, string restorationId, bool showVirtualSeatingLayers)
        {
            List<SiCRestorationInformationBase> i_cRestorationInformations = new List<SiCRestorationInformationBase>();
            foreach (var information in restorationInformations)
            {
                if (information.RestorationElementId == restorationId)
                {
                    // With showVirtualSeatingLayers true, only layer headers and layers are kept;
                    // with false, only the other kinds are kept. Example: [Element A, LayerHeader
                    // A, Layer A, Element B] filtered for A gives [LayerHeader A, Layer A] when
                    // true and [Element A] when false.
                    if ((showVirtualSeatingLayers && (information is SiCLayerHeaderRestorationInformation || information is SiCLayerRestorationInformation))
                        || (!showVirtualSeatingLayers && (!(information is SiCLayerHeaderRestorationInformation) && !(information is SiCLayerRestorationInformation))))
                    {
                        i_cRestorationInformations.Add(information);
                    }
                }
            }

            return i_cRestorationInformations;
        }

        /// <summary>
        /// The whole list is searched, not just the items for one element, so every element present
        /// on the tooth contributes its items in list order.
        /// </summary>
        private static List<SiCRestorationInformationBase> GetMultiLayerRestorationInformations(IEnumerable<SiCRestorationInformationBase> restorationInformation, string restorationId, int toothNumber, bool showVirtualSeatingLayers)
        {
            var i_cRestorationInformations = new List<SiCRestorationInformationBase>();
            foreach (var information in restorationInformation)
            {
                if (information is SiCElementRestorationInformation)
                {
                    // The tooth is matched by Equals against a boxed int. For each match the full
                    // list is scanned again, so two matching element items that share an id add
                    // that id's items twice.
                    if (((SiCElementRestorationInformation)information).ToothNumber.Equals(toothNumber))
                    {
                        string i_cCorrespondingRestorationElementId = ((SiCElementRestorationInformation)information).RestorationElementId;
                        var i_cRestorationInformationsFiltered = GetRestorationInformations(restorationInformation, i_cCorrespondingRestorationElementId, showVirtualSeatingLayers);
                        if (i_cRestorationInformationsFiltered != null)
                        {
                            i_cRestorationInformations.AddRange(i_cRestorationInformationsFiltered);
                        }
                    }
                }
            }

            return i_cRestorationInformations;
        }
        #endregion Private Methods
        #region IMultiValueConverter Membres

        /// <summary>
        /// The tooltip selection is one-way; writing back throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion IMultiValueConverter Membres
    }
}
