/*
 * Builds and manages the acquisition-area tiles of a selection list. Each tile item allows all
 * four drag operations, filters incoming thumbnail messages before storing them, and asks to be
 * selected by raising SelectionRequested. The presenter model creates these items and moves the
 * selection left or right by asking a neighbouring visible, enabled item to request selection. It
 * also finds items by area type and raises ItemChanged after each base update.
 */
using SiCommonGUI.ViewModel.Data;
using cs = VelleVan.Consts;
using FenraNo.Base;
using FenraNo.SelectionList;
using System;
using System.Linq;
using FenraNo.Commands;

namespace SiCommonGUI.Controls.SelectionList
{
	public class SiCAcqAreaImageItemModel : SiCAcqAreaInfoViewModel, SiIDragableItemModel
	{
		private cs.SiSThumbnailInfo _thumbnail;

		public event EventHandler SelectionRequested;

		public SiCAcqAreaImageItemModel()
		{
			IsDragableDelete = true;
			IsDragableCopyMove = true;
			IsDragableCopy = true;
			IsDragableMove = true;
		}

		/// <summary>
		/// Null values and actions other than eAdd, eUpdate and eRemove are ignored. An eAdd that
		/// has no new thumbnail and an undefined area is dropped. Every value that is stored raises
		/// a change notification.
		/// </summary>
		public override cs.SiSThumbnailInfo Thumbnail { get { return _thumbnail; } set
			{
				if (value != null)
				{
					switch (value.eMsgAction)
					{
						case cs.SiEMessageAction.eAdd:
							if (!value.m_bNewThumbnailAvailable)
							{
								if (value.m_eThumbnailArea.Equals(cs.ECAIThumbnailArea.ptAIIThumbnailAreaUndefined))
								{
									return;
								}
							}
							_thumbnail = value;
							OnPropertyChanged(nameof(Thumbnail));
							break;
						case cs.SiEMessageAction.eUpdate:
						case cs.SiEMessageAction.eRemove:
							_thumbnail = value;
							OnPropertyChanged(nameof(Thumbnail));
							break;
						default:
							break;
					}
				}
			} }

		/// <summary>
		/// The item does not select itself; it only raises SelectionRequested, with null event
		/// arguments, for its subscribers to act on.
		/// </summary>
		public void RequestSelection()
		{
			if (SelectionRequested != null)
				SelectionRequested(this, null);
		}

	}

	public class SiCAcqAreaImageModel : SiCTilePresenterModel
	{
		#region Events

		public event EventHandler ItemChanged;

		#endregion

		private readonly SiCRelayCommand _switchToLeftCatalogCommand;
		private readonly SiCRelayCommand _switchToRightCatalogCommand;

		public SiCAcqAreaImageModel(bool doAutoUnselect = false, bool showCrystal = true)
			:base(doAutoUnselect, showCrystal)
		{
			_switchToLeftCatalogCommand = new SiCRelayCommand(ExecuteSwitchToLeftCatalogCommand);
			_switchToRightCatalogCommand = new SiCRelayCommand(ExecuteSwitchToRightCatalogCommand);
		}

		public SiCRelayCommand SwitchToLeftCatalogCommand
		{
			get { return _switchToLeftCatalogCommand; }
		}

		public SiCRelayCommand SwitchToRightCatalogCommand
		{
			get { return _switchToRightCatalogCommand; }
		}


		private void ExecuteSwitchToLeftCatalogCommand(object obj)
		{
			// TakeWhile stops at the first selected item, so the last visible, enabled item before
			// it is chosen. With items A, B (selected) and C, only A is examined. With nothing
			// selected, the whole list is searched.
			var item = Items.OfType<SiCAcqAreaImageItemModel>().TakeWhile(it => it.IsSelected == false).
				LastOrDefault(it => it.IsVisible == true && it.IsEnabled == true);
			if (item != null)
			{
				item.RequestSelection();
			}
		}
		private void ExecuteSwitchToRightCatalogCommand(object obj)
		{
			// SkipWhile and Skip(1) drop everything up to and including the first selected item.
			// With nothing selected, no item remains and nothing is requested.
			var item = Items.OfType<SiCAcqAreaImageItemModel>().SkipWhile(it => it.IsSelected == false).
				Skip(1).FirstOrDefault(it => it.IsVisible == true && it.IsEnabled == true);
			if (item != null)
			{
				item.RequestSelection();
			}
		}
		#region Response

		protected override SiISelectionListItem CreateItemModel(cs.SiSListItemInfoBase info)
		{
			var item = new SiCAcqAreaImageItemModel();
			return item;
		}

		#endregion


		internal SiCAcqAreaImageItemModel GetItemModel(cs.ECAIAreaType m_eAcqArea)
		{
			return GetItemModel(new cs.SiSAcqAreaInfo() { m_eAreaType = m_eAcqArea }) as SiCAcqAreaImageItemModel;
		}

		protected override void OnItemUpdated(cs.SiSListItemInfoBase info, SiISelectionListItem itemModel)
		{
			// The base update runs first, so ItemChanged handlers see the updated item, which is
			// passed as the sender.
			base.OnItemUpdated(info, itemModel);
			if (ItemChanged != null)
				ItemChanged(itemModel, null);
		}
	}
}
