/*
 * Chooses the converter that supplies an item's extra overlay resources. It compares the item's
 * InitType against a fixed set of info types and creates a new converter instance on every call,
 * with no caching. Patient items and any type not listed get null, which callers must treat as
 * having no overlay.
 */
using VelleVan.Consts;
using System;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// General adapter to create additional resource converter.
    /// </summary>
    internal static class SiCItemAutoModelToAdditionalResourceConverterFactory
    {
        #region Methods

        /// <summary>
        /// Create new additional resource converter.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <returns>Additional resource converter.</returns>
        public static SiIItemAutoModelToAdditionalResourceConverter CreateConverter(SiCSelectionListItemAutoModel item)
        {
            SiIItemAutoModelToAdditionalResourceConverter result = null;

            if (item.InitType == typeof (SiSPatient))
            {
                // This assignment keeps the default null on purpose, so patient items get no
                // overlay converter, the same as unlisted types.
                result = null;
            }
            else if (item.InitType == typeof (SiSConfigPluginInfo))
            {
                result = new SiCPluginToAdditionalResourceConverter();
            }
            else if (item.InitType == typeof(SiSConfigDeviceInfo))
            {
                result = new SiCConfigDeviceToAdditionalResourceConverter();
            }
            else if (item.InitType == typeof (SiSDeviceInfo))
            {
                result = new SiCDeviceToAdditionalResourceConverter();
            }
            else if (item.InitType == typeof (SiSBlockInfo))
            {
                result = new SiCBlockToAdditionalResourceConverter();
            }
            else if (item.InitType == typeof (SiSDeviceConfigurationMCXL))
            {
                result = new SiCDeviceDetailToAdditionalResourceConverter();
            }
            else if (item.InitType == typeof(SiSDeviceConfigurationMCL))
            {
                result = new SiCDeviceDetailToAdditionalMCLResourceConverter();
            }
            // The result is null whenever no branch matched, so callers must check it before use.
            return result;
        }

        #endregion
    }
}
