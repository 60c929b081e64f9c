using System;
using System.Linq;
using System.Windows;

using VelleVan.Consts;

using FenraNo.Commands;
using FenraNo.SelectionList;

using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
	/// <summary>
	/// Defines an drageable model item of class SiCAcqAreaImageItemModel
	/// </summary>
	public class SiCAcqAreaImageItemModel : SiCAcqAreaInfoViewModel, SiIDragableItemModel
	{
		#region private data members
		/// <summary>
		/// backingstore Thumbnail
		/// </summary>
		private SiSThumbnailInfo _thumbnail;
		#endregion private data members

		#region public events
		/// <summary>
		/// Raised when the item requests to be selected
		/// </summary>
		public event EventHandler SelectionRequested;
		#endregion public events

		#region public properties and indexers
		/// <summary>
		/// Property Thumbnail
		/// </summary>
		public override SiSThumbnailInfo Thumbnail
		{
			get
			{
				return _thumbnail;
			}
			set
			{
				if (value != null)
				{
					switch (value.eMsgAction)
					{
						case SiEMessageAction.UpdateNoResponse:
							// Update-without-response messages are kept only when they bring a new
							// image or name a thumbnail area; a -1 area without a new image is
							// dropped so that the current thumbnail is kept.
							if (value.m_bNewThumbnailAvailable || (int)value.m_eThumbnailArea != -1)
							{
								_thumbnail = value;
								OnPropertyChanged("Thumbnail");
							}
							break;
						// Add and update messages always replace the thumbnail; any other action,
						// and a null value, leave it untouched.
						case SiEMessageAction.AddItem:
						case SiEMessageAction.UpdateItem:
							_thumbnail = value;
							OnPropertyChanged("Thumbnail");
							break;
					}
				}
			}
		}

		#endregion public properties and indexers

		#region public construction
		/// <summary>
		/// Constructor
		/// </summary>
		public SiCAcqAreaImageItemModel()
		{
			// New items may be deleted, copied and moved by default; these values feed the
			// thumbnail bindings.
			IsDragableDelete = true;
			IsDragableCopyMove = true;
		}
		#endregion public construction

		#region public explicit interface implementations of SiIDragableItemModel
		/// <summary>
		/// Prioritizes the item as copy candidate of a drag gesture
		/// </summary>
		public bool IsDragableCopy { get; set; }

		/// <summary>
		/// Prioritizes the item as move candidate of a drag gesture
		/// </summary>
		public bool IsDragableMove { get; set; }

		/// <summary>
		/// Raises the SelectionRequested event
		/// </summary>
		public void RequestSelection()
		{
			// Copying the delegate first keeps a handler removed on another thread from causing a
			// null call between the check and the call.
			var tmp = SelectionRequested;
			if (tmp != null)
			{
				tmp(this, null);
			}
		}
		#endregion public explicit interface implementations of SiIDragableItemModel
	}

	/// <summary>
	/// Defines a model of type SiCAcqAreaImageModel
	/// </summary>
	public class SiCAcqAreaImageModel : SiCTilePresenterModel
	{
		#region Events
		/// <summary>
		/// event for item changed
		/// </summary>
		public event EventHandler ItemChanged;
		#endregion Events

		#region private data members
		private readonly SiCRelayCommand _switchToLeftCatalogCommand;
		private readonly SiCRelayCommand _switchToRightCatalogCommand;
		#endregion private data members

		#region public properties
		/// <summary>
		/// SwitchToLeftCatalogCommand
		/// </summary>
		public SiCRelayCommand SwitchToLeftCatalogCommand
		{
			get
			{
				return _switchToLeftCatalogCommand;
			}
		}
		/// <summary>
		/// SwitchToRightCatalogCommand
		/// </summary>
		public SiCRelayCommand SwitchToRightCatalogCommand
		{
			get
			{
				return _switchToRightCatalogCommand;
			}
		}
		#endregion public properties

		#region public construction
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="doAutoUnselect">DoAutoUnselect</param>
		/// <param name="showCrystal">ShowCrystal</param>
		public SiCAcqAreaImageModel(bool doAutoUnselect = false, bool showCrystal = true)
			: base(doAutoUnselect, showCrystal)
		{
			_switchToLeftCatalogCommand = new SiCRelayCommand(ExecuteSwitchToLeftCatalogCommand);
			_switchToRightCatalogCommand = new SiCRelayCommand(ExecuteSwitchToRightCatalogCommand);
		}
		#endregion public construction

		#region handling commands
		/// <summary>
		/// ExecuteSwitchToLeftCatalogCommand
		/// </summary>
		/// <param name="obj">The command parameter (unused)</param>
		private void ExecuteSwitchToLeftCatalogCommand(object obj)
		{
			// Takes the items before the selected one and picks the nearest visible, enabled one.
			// With no selection this looks across all items and picks the last eligible one.
			var selected = Items.OfType<SiCAcqAreaImageItemModel>().TakeWhile(item => !item.IsSelected);
			var iTmp = selected.LastOrDefault(item => item.IsVisible && item.IsEnabled);
			if (iTmp != null)
			{
				iTmp.RequestSelection();
			}
		}
		/// <summary>
		/// ExecuteSwitchToRightCatalogCommand
		/// </summary>
		/// <param name="obj">The command parameter (unused)</param>
		private void ExecuteSwitchToRightCatalogCommand(object obj)
		{
			// Takes the items after the selected one and picks the first visible, enabled one;
			// with no selection the sequence is empty and nothing happens.
			var selected = Items.OfType<SiCAcqAreaImageItemModel>().SkipWhile(item => !item.IsSelected).Skip(1);
			var iTmp = selected.FirstOrDefault(item => item.IsVisible && item.IsEnabled);
			if (iTmp != null)
			{
				iTmp.RequestSelection();
			}
		}			
		#endregion handling commands

		#region creates item model
		/// <summary>
		/// Creates an instance of SiCAcqAreaImageItemModel
		/// </summary>
		/// <param name="info">The info</param>
		/// <returns>ISelectionListItem</returns>
		protected override FenraNo.SelectionList.SiISelectionListItem CreateItemModel(SiSListItemInfoBase info)
		{
			var ret = new SiCAcqAreaImageItemModel();
			return ret;
		}

		/// <summary>
		/// Gets the item
		/// </summary>
		/// <param name="m_eAcqArea">The acq area type</param>
		/// <returns>The item model of the area</returns>
		internal SiCAcqAreaImageItemModel GetItemModel(ECAIAreaType m_eAcqArea)
		{
			// A temporary info carrying only the area type is used as the lookup key into the
			// existing item models; nothing new is added.
			var info = new SiSAcqAreaInfo();
			info.m_eAreaType = m_eAcqArea;
			return GetItemModel(info) as SiCAcqAreaImageItemModel;
		}
		#endregion creates item model

		#region event handling self events
		/// <summary>
		/// callback overload for db-notify
		/// </summary>
		/// <param name="info">The info</param>
		/// <param name="itemModel">The item model</param>
		protected override void OnItemUpdated(SiSListItemInfoBase info, FenraNo.SelectionList.SiISelectionListItem itemModel)
		{
			base.OnItemUpdated(info, itemModel);
			// ItemChanged fires after the base update, with the item model as the sender, so
			// listeners see the updated state.
			var handler = ItemChanged;
			if (handler != null)
			{
				handler(itemModel, null);
			}
		}

		#endregion event handling self events
	}
}
