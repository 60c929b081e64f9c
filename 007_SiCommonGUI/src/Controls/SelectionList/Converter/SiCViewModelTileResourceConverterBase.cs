namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Base of the tile converters for the data view models: the resource helpers of the tile
    /// base, offered through the view model converter interfaces.
    /// </summary>
    public class SiCViewModelTileResourceConverterBase : SiCTileResourceConverterBase, SiIItemViewModelToResourceConverter, SiIItemViewModelToAdditionalResourceConverter
    {
    }
}
