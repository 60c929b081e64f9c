using System.Windows;
using System.Windows.Data;

using VelleVan.Consts;

using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
	/// <summary>
	/// Defines a drageable model item of class SiCThumbnailItemModel
	/// </summary>
	public class SiCThumbnailItemModel : SiCThumbnailInfoViewModel, SiIDragableItemModel
	{
		/// <summary>
		/// DependencyProperty IsDragableDelete
		/// </summary>
		public static readonly DependencyProperty IsDragableDeleteProperty = DependencyProperty.Register(
			"IsDragableDelete", typeof(bool), typeof(SiCThumbnailItemModel), new FrameworkPropertyMetadata(true));

		/// <summary>
		/// Property IsDragableDelete
		/// </summary>
		public bool IsDragableDelete
		{
			get
			{
				return (bool)GetValue(IsDragableDeleteProperty);
			}
			set
			{
				SetValue(IsDragableDeleteProperty, value);
			}
		}

		/// <summary>
		/// DependencyProperty IsDragableCopyMove
		/// </summary>
		public static readonly DependencyProperty IsDragableCopyMoveProperty = DependencyProperty.Register(
			"IsDragableCopyMove", typeof(bool), typeof(SiCThumbnailItemModel), new FrameworkPropertyMetadata(true));

		/// <summary>
		/// Property IsDragableCopyMove
		/// </summary>
		public bool IsDragableCopyMove
		{
			get
			{
				return (bool)GetValue(IsDragableCopyMoveProperty);
			}
			set
			{
				SetValue(IsDragableCopyMoveProperty, value);
			}
		}
		/// <summary>
		/// Constructor
		/// </summary>
		public SiCThumbnailItemModel()
			: base()
		{
		}
		/// <summary>
		/// Updates the item and refreshes all bindings if a new thumbnail is available
		/// </summary>
		/// <param name="info">The thumbnail info</param>
		protected override void OnUpdate(SiSThumbnailInfo info)
		{
			// The base update runs first so the item already holds the new data when bindings are
			// refreshed.
			base.OnUpdate(info);
			if (info != null && info.m_bNewThumbnailAvailable)
			{
				// An empty property name tells WPF that every property changed, so all bindings
				// reload the new thumbnail image.
				OnPropertyChanged(string.Empty);
			}
		}
	}

	/// <summary>
	/// Defines a drageable model item of class SiCThumbnailBarModel
	/// </summary>
	public class SiCThumbnailBarModel : SiCTilePresenterModel
	{
		/// <summary>
		/// SiCThumbnailBarModel
		/// </summary>
		/// <param name="doAutoUnselect">DoAutoUnselect</param>
		/// <param name="showCrystal">ShowCrystal</param>
		public SiCThumbnailBarModel(bool doAutoUnselect = false, bool showCrystal = true)
			: base(doAutoUnselect, showCrystal)
		{
		}

		/// <summary>
		/// CreateItemModel
		/// </summary>
		/// <param name="info">The info</param>
		/// <returns>The created item model</returns>
		protected override FenraNo.SelectionList.SiISelectionListItem CreateItemModel(SiSListItemInfoBase info)
		{
			var infoThumbnail = info as SiSThumbnailInfo;
			var itemModel = new SiCThumbnailItemModel();
			// The drag permissions are bound live to the matching acquisition-area item, so they
			// follow that item when it changes; without that list or item the defaults of true
			// remain.
			var acqModel = SiCSelectionListManager.Instance.GetSelectionList(new SiCSelectionListKey(SiESelectionTarget.List_Acq5DAreaImages), SiEGuiKeyFilter.None) as SiCAcqAreaImageModel;
			if (acqModel != null)
			{
				// infoThumbnail is dereferenced here, so info must be a SiSThumbnailInfo whenever
				// the acquisition list exists.
				var acqItemModel = acqModel.GetItemModel(infoThumbnail.m_eAcqArea);
				if (acqItemModel != null)
				{
					BindingOperations.SetBinding(itemModel, SiCThumbnailItemModel.IsDragableDeleteProperty, new Binding() { Path = new PropertyPath("IsDragableDelete"), Source = acqItemModel });
					BindingOperations.SetBinding(itemModel, SiCThumbnailItemModel.IsDragableCopyMoveProperty, new Binding() { Path = new PropertyPath("IsDragableCopyMove"), Source = acqItemModel });
				}
			}
			return itemModel;
		}
	}
}
