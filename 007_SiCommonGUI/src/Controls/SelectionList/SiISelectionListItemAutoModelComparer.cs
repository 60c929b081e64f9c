/*
 * Internal contract comparing an auto model item against a list item info, returning bool.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
  internal interface SiISelectionListItemAutoModelComparer
  {
    bool Compare( SiCSelectionListItemAutoModel x, SiSListItemInfoBase y);
  }
}
