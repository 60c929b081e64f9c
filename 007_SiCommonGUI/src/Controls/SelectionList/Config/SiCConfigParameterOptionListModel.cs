/*
 * List model for the option-type configuration parameters that the items control routes here. It
 * matches the ordinary parameter list model but adds no grouping; its SiISelectionList members
 * cast each info to SiSConfigParametersInfo and forward to the typed base methods, throwing
 * InvalidCastException for other types.
 */
using System.Windows.Data;
using VelleVan.Consts;
using FenraNo.SelectionList;
using FenraNo.SelectionList.FlowDocument;
using FenraNo.SelectionList.List;

namespace SiCommonGUI.Controls.SelectionList.Config
{
	/// <inheritdoc />
	public class SiCConfigParameterOptionListModel : SiCSelectionListCtrlModel<SiSConfigParametersInfo, SiCIconPresenterButton>, SiISelectionList
	{
		private readonly ListCollectionView _collectionView;
		/// <inheritdoc />
		public ListCollectionView CollectionView => _collectionView;

		public SiCConfigParameterOptionListModel()
		{
			_collectionView = new ListCollectionView(Items);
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
			// The explicit interface key reads and writes the inherited GuiElementKey.
			get => GuiElementKey;
			set => GuiElementKey = value;
		}
	}
}
