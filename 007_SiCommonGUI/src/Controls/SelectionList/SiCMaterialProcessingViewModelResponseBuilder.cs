/*
 * Writes the processing mode of a selected material processing item onto the response's
 * m_eMaterialProcessing field. A null item or response, or an item of another type, returns false
 * and leaves the field unchanged.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCMaterialProcessingViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCMaterialProcessingViewModel materialProcessingModel = item as SiCMaterialProcessingViewModel;
      if (materialProcessingModel != null)
      {
        response.m_eMaterialProcessing = materialProcessingModel.ProcessingMode;
        return true;
      }

      return false;
    }
  }
}
