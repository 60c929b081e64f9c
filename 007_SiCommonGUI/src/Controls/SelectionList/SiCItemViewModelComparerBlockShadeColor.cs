/*
 * Matches a block shade color view model against a block shade color info record by shade color
 * ID, for the selection list's item comparison interface.
 */
using FenraNo.SelectionList;
using SiCommonGUI.ViewModel.Data;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
	internal class SiCItemViewModelComparerBlockShadeColor : SiISelectionListItemViewModelComparer
	{
		public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
		{
			if (x == null || y == null)
			{
				return false;
			}

			SiCBlockShadeColorInfoViewModel m0 = x as SiCBlockShadeColorInfoViewModel;
			SiSBlockShadeColorInfo m1 = y as SiSBlockShadeColorInfo;
			// Either cast fails for other types, which then give false.
			if (m0 != null && m1 != null && m0.ShadeColorID == m1.m_uiShadeColorID)
			{
				return true;
			}

			return false;
		}
	}
}
