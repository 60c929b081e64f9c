/*
 * Decides whether a selection list item matches a pick point info by comparing the text of its
 * UiID property with the text of the info's m_uiID, ignoring case.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
	internal class SiCItemAutoModelComparerPickPoint : SiISelectionListItemAutoModelComparer
	{
		#region ISelectionListItemAutoModelComparer implementation

		public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
		{
			if (x == null || y == null)
			{
				return false;
			}
			SiSPickPointInfo pickPointInfo = y as SiSPickPointInfo;

			if (pickPointInfo != null)
			{
				// string.Concat turns a missing property into "". A missing ID therefore never
				// equals a number's text, while a uint 8 and the string "8" both match 8.
				string pickPointData = string.Concat(x.GetProperty("UiID"));
				return string.Compare(string.Concat(pickPointInfo.m_uiID), pickPointData, true) == 0;
			}
			return false;
		}
		#endregion ISelectionListItemAutoModelComparer implementation
	}
}
