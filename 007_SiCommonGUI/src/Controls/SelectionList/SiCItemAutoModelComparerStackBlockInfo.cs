/*
 * Decides whether a selection list item matches a stack block info by comparing its ID property
 * with the info's m_sID as strings, ignoring case.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
	internal class SiCItemAutoModelComparerStackBlockInfo : SiISelectionListItemAutoModelComparer
	{
		#region ISelectionListItemAutoModelComparer implementation

		public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
		{
			if (x == null || y == null)
			{
				return false;
			}
			SiSStackBlockInfo stackBlockInfo = y as SiSStackBlockInfo;

			if (stackBlockInfo != null)
			{
				// A non-string or missing ID becomes null. string.Compare treats two nulls as
				// equal and null as less than any string.
				string stackBlockData = x.GetProperty("ID") as string;
				return string.Compare(stackBlockInfo.m_sID, stackBlockData, true) == 0;
			}
			return false;
		}
		#endregion ISelectionListItemAutoModelComparer implementation
	}
}
