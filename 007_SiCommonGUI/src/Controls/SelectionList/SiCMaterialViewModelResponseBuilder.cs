/*
 * Builds a SiSMaterial from a selected material item and attaches it as m_Material. It copies the
 * ID, the name when non-null, the image ID and the checkbox visibility. A null item or response,
 * or another item type, returns false.
 */
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCMaterialViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCMaterialViewModel materialModel = item as SiCMaterialViewModel;
      if (materialModel != null)
      {
        SiSMaterial material = new SiSMaterial();

        material.m_uiMaterialID = materialModel.MaterialID;

        // A null name leaves m_MaterialName at the new object's own value.
        if (materialModel.MaterialName != null)
        {
          material.m_MaterialName = materialModel.MaterialName;
        }

        material.m_ImageID = materialModel.ImageID;

        material.m_tsShowCheckbox = materialModel.ShowCheckbox;
        // The checked state is always sent as null rather than read from the view model.
        material.m_tsIsChecked = null;

        response.m_Material = material;
        return true;
      }

      return false;
    }
  }
}
