/*
 * Matches a list item to info purely by type: any non-null SiSMainSceneHintInfo counts as a match,
 * whatever the item holds.
 */
namespace SiCommonGUI.Controls.SelectionList
{
	using VelleVan.Consts;
	using SiCommonGUI.Controls;
	using FenraNo.SelectionList;

	/// <summary>
	/// Compares a item with <see cref="SiSMainSceneHintInfo" />.
	/// </summary>
	internal class SiCItemViewModelComparerMainSceneHint : SiISelectionListItemViewModelComparer
	{
		public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
		{
			if (x == null || y == null)
			{
				return false;
			}

			SiSMainSceneHintInfo identifyViewModel = y as SiSMainSceneHintInfo;

			// The item x is only checked for null; its content never affects the result.
			if (identifyViewModel != null)
			{
				return true;
			}

			return false;
		}
	}
}
