using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Builds a SiSMessageWFASelectionListData - Message for a changed Material in the case a user selected an item in a
  /// SelectionList GUI-Element.
  /// </summary>
  internal class SiCMaterialResponseBuilder : SiIItemAutoModelResponseBuilder
  {
    #region ---   BuildResponseMessage   ---

    /// <summary>
    /// Erzeugt die responsenachricht für den VelleVan.Consts.SiSResponseSelectionListKey.MATERIAL eintrag.
    /// </summary>
    /// <param name="item">das dazugehörige <see cref="FenraNo.SelectionList.SiCSelectionListItemAutoModel"/>.</param>
    /// <param name="response">Die zu erstellende Responsenachricht.</param>
    /// <returns>true wenn die ResponsenNachricht gebaut werden konnte.</returns>
    public bool BuildResponseMessage(SiCSelectionListItemAutoModel item,
        ref SiSMessageWFASelectionListData response)
    {
      // With no item or no message, false is returned and nothing is written.
      if (item == null || response == null)
      {
        return false;
      }

      object valueMaterialID = item.GetProperty("MaterialID");
      object valueMaterialName = item.GetProperty("MaterialName");
      object valueImageID = item.GetProperty("ImageID");
      object valueShowCheckbox = item.GetProperty("TsShowCheckbox");
      // The checked state is not read from the item, so the message always carries null here.
      object valueIsChecked = null;

      // Only the material ID is required; name, image and checkbox values are optional and stay at
      // their defaults when absent.
      if (valueMaterialID != null)
      {
        SiSMaterial data = new SiSMaterial();
        // The ID must be boxed exactly as uint; an int value makes this unboxing throw.
        data.m_uiMaterialID = (uint)valueMaterialID;
        if (valueMaterialName != null)
        {
            data.m_MaterialName = valueMaterialName.ToString();
        }
        if (valueImageID!=null)
        {
            data.m_ImageID = valueImageID.ToString();
        }
        // A missing TsShowCheckbox property gives null, which the nullable cast passes through
        // unchanged.
        data.m_tsShowCheckbox = (bool?)valueShowCheckbox;
        data.m_tsIsChecked = (bool?)valueIsChecked;
        response.m_Material = data;
        return true;
      }

      return false;
    }

    #endregion
  }
}
