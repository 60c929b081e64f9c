/*
 * Copies the area type of a selected acquisition area item into a fresh m_AcqAreaInfo on the
 * selection list response. It returns false without touching the response when the item or
 * response is null, or when the item is another view model type. It returns true after the copy.
 */
using System.Windows;
using SiCommonGUI;
using FenraNo.SelectionList;

using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCAcqAreaInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCAcqAreaInfoViewModel acqAreaInfoModel = item as SiCAcqAreaInfoViewModel;
      if (acqAreaInfoModel != null)
      {
        response.m_AcqAreaInfo = new SiSAcqAreaInfo();
        response.m_AcqAreaInfo.m_eAreaType = acqAreaInfoModel.AreaType;
        return true;
      }
      return false;
    }
  }
}
