namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public interface SiIItemViewModelToAdditionalResourceConverter
    {
    }
}
