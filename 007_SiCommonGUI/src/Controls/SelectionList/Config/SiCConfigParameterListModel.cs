/*
 * List model for ordinary configuration parameters, grouped by the GroupID-based group
 * description. Its non-generic SiISelectionList members cast each info to SiSConfigParametersInfo
 * and call the typed base methods, so any other info type throws InvalidCastException.
 */
using System.Windows.Data;
using VelleVan.Consts;
using FenraNo.SelectionList;
using FenraNo.SelectionList.FlowDocument;
using FenraNo.SelectionList.List;

namespace SiCommonGUI.Controls.SelectionList.Config
{
	/// <inheritdoc />
	public class SiCConfigParameterListModel : SiCSelectionListCtrlModel<SiSConfigParametersInfo, SiCIconPresenterButton>, SiISelectionList
	{
		private readonly ListCollectionView _collectionView;
		/// <inheritdoc />
		public ListCollectionView CollectionView => _collectionView;

		public SiCConfigParameterListModel()
		{
			_collectionView = new ListCollectionView(Items);
			// Grouping is added to ItemsViewSource only; the ListCollectionView built just above
			// over the same Items has no group descriptions of its own.
			ItemsViewSource.GroupDescriptions.Add(SiCConfigParameterGroupDescription.Default);
		}

		/// <inheritdoc />
		public void AddItem(SiSListItemInfoBase info)
		{
			base.AddItem((SiSConfigParametersInfo)info);
		}

		/// <inheritdoc />
		public bool UpdateItem(SiSListItemInfoBase info)
		{
			return base.UpdateItem((SiSConfigParametersInfo)info);
		}

		/// <inheritdoc />
		public bool RemoveItem(SiSListItemInfoBase info)
		{
			return base.RemoveItem((SiSConfigParametersInfo)info);
		}

		/// <inheritdoc />
		public override bool ShowOnCrystalLayer()
		{
			return true;
		}

		/// <inheritdoc />
		SiCSelectionListKey SiISelectionList.GuiElementKey
		{
			get => GuiElementKey;
			set => GuiElementKey = value;
		}
	}
}
