/*
 * Creates thumbnail bar items and ties their four drag-permission flags to the acquisition-area
 * item for the same area, found through the area-image selection list. When that list or item is
 * missing, no bindings are set and the flags keep their registered default of true.
 */
using cs = VelleVan.Consts;
using FenraNo.SelectionList;
using System.Windows;
using System.Windows.Data;

namespace SiCommonGUI.Controls.SelectionList
{
	public class SiCThumbnailBarModel : SiCTilePresenterModel
	{
		public SiCThumbnailBarModel(bool doAutoUnselect = false, bool showCrystal = true)
			:base(doAutoUnselect, showCrystal)
		{
		}

		protected override SiISelectionListItem CreateItemModel(cs.SiSListItemInfoBase info)
		{
			// The area-image list is looked up for every item. Info must be an SiSThumbnailInfo
			// whenever that list exists, because its area type is read without a null check.
			var i = info as cs.SiSThumbnailInfo;
			var item = new SiCThumbnailItemModel();

			// The as cast gives null when no list is registered for this key or it has another
			// type, and then the item is returned unbound.
			var model = SiCSelectionListManager.Instance.GetSelectionList(new cs.SiCSelectionListKey(cs.SiESelectionTarget.List_Acq5DAreaImages), cs.SiEGuiKeyFilter.None) as SiCAcqAreaImageModel;
			if (model != null)
			{
				var aaitem = model.GetItemModel(i.m_eAcqArea);
				if (aaitem != null)
				{
					// These are one-way bindings on dependency properties. Later changes to the
					// area item's flags reach the thumbnail, provided the area item reports them.
					BindingOperations.SetBinding(target: item, dp: SiCThumbnailItemModel.IsDragableDeleteProperty,
						binding: new Binding
						{
							Path = new PropertyPath(nameof(SiCAcqAreaImageItemModel.IsDragableDelete)),
							Source = aaitem,
						});
					BindingOperations.SetBinding(target: item, dp: SiCThumbnailItemModel.IsDragableCopyMoveProperty,
						binding: new Binding
						{
							Path = new PropertyPath(nameof(SiCAcqAreaImageItemModel.IsDragableCopyMove)),
							Source = aaitem
						});
					BindingOperations.SetBinding(target: item, dp: SiCThumbnailItemModel.IsDragableCopyProperty,
						binding: new Binding
						{
							Path = new PropertyPath(nameof(SiCAcqAreaImageItemModel.IsDragableCopy)),
							Source = aaitem
						});
					BindingOperations.SetBinding(target: item, dp: SiCThumbnailItemModel.IsDragableMoveProperty,
						binding: new Binding
						{
							Path = new PropertyPath(nameof(SiCAcqAreaImageItemModel.IsDragableMove)),
							Source = aaitem
						});
				}
			}
			return item;
		}
	}
}
