/*
 * Contract for building a response message from one auto model item, filling it in place by ref.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
  internal interface SiIItemAutoModelResponseBuilder
  {
    bool BuildResponseMessage( SiCSelectionListItemAutoModel item, ref SiSMessageWFASelectionListData response);
  }
}
