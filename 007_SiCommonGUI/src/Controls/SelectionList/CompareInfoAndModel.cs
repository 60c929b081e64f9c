/*
 * Declares a predicate type that reports whether a list item info matches an auto model.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
  public delegate bool CompareInfoAndModel( SiSListItemInfoBase info, SiCSelectionListItemAutoModel autoModel);
}
