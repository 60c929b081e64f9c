using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCMillOptionsInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    /// <summary>
    /// Writes the mill option and its new selection state. Returns false for a null argument or
    /// another item type.
    /// </summary>
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCMillOptionsInfoViewModel option = item as SiCMillOptionsInfoViewModel;
      if (option != null)
      {
        response.m_eMillOptions = option.MillOptions;
        
        // if an item that was previously selected is selected again, the selection has to be toggled
        bool selected = option.IsSelected;
        // Sends the opposite of the item's current state, so choosing a selected option deselects
        // it.
        response.isSelected = !selected;
        return true;
      }

      return false;
    }
  }
}
