/*
 * Builds a new m_MaterialClass on the response from a selected material class item. It copies the
 * ID, and the material name only when it is non-null. A null item or response, or another item
 * type, returns false and leaves the response unchanged.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCMaterialClassInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCMaterialClassInfoViewModel materialClassInfoModel = item as SiCMaterialClassInfoViewModel;
      if (materialClassInfoModel != null)
      {
        response.m_MaterialClass = new SiSMaterialClassInfo();
        response.m_MaterialClass.m_nID = materialClassInfoModel.ID;

        // A null name leaves m_sMaterialName at the new object's own value.
        if (materialClassInfoModel.MaterialName != null)
        {
          response.m_MaterialClass.m_sMaterialName = materialClassInfoModel.MaterialName;
        }

        return true;
      }

      return false;
    }
  }
}
