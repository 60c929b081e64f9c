/*
 * Extends the thumbnail view model with four drag-permission flags, each a bool dependency
 * property that defaults to true so it can be a binding target. After a base update that reports a
 * new thumbnail, a change notification with an empty property name is raised.
 */
using cs = VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList
{
	public class SiCThumbnailItemModel : SiCThumbnailInfoViewModel, SiIDragableItemModel
	{
		#region DependencyProperties

		/// <summary>
		/// These are registered as dependency properties because the thumbnail bar model binds them
		/// with BindingOperations.SetBinding, which requires dependency properties as targets.
		/// </summary>
		public static readonly DependencyProperty IsDragableDeleteProperty = DependencyProperty.Register(
			name: "IsDragableDelete",
			propertyType: typeof(bool),
			ownerType: typeof(SiCThumbnailItemModel),
			typeMetadata: new FrameworkPropertyMetadata(defaultValue: true));

		public bool IsDragableDelete
		{
			get { return (bool)GetValue(IsDragableDeleteProperty); }
			set { SetValue(IsDragableDeleteProperty, value); }
		}


		public static readonly DependencyProperty IsDragableCopyMoveProperty = DependencyProperty.Register(
			name: "IsDragableCopyMove",
			propertyType: typeof(bool),
			ownerType: typeof(SiCThumbnailItemModel),
			typeMetadata: new FrameworkPropertyMetadata(defaultValue: true));

		public bool IsDragableCopyMove
		{
			get { return (bool)GetValue(IsDragableCopyMoveProperty); }
			set { SetValue(IsDragableCopyMoveProperty, value); }
		}

		public static readonly DependencyProperty IsDragableCopyProperty = DependencyProperty.Register(
			name: "IsDragableCopy",
			propertyType: typeof(bool),
			ownerType: typeof(SiCThumbnailItemModel),
			typeMetadata: new FrameworkPropertyMetadata(defaultValue: true));

		public bool IsDragableCopy
		{
			get { return (bool)GetValue(IsDragableCopyProperty); }
			set { SetValue(IsDragableCopyProperty, value); }
		}

		public static readonly DependencyProperty IsDragableMoveProperty = DependencyProperty.Register(
			name: "IsDragableMove",
			propertyType: typeof(bool),
			ownerType: typeof(SiCThumbnailItemModel),
			typeMetadata: new FrameworkPropertyMetadata(defaultValue: true));

		public bool IsDragableMove
		{
			get { return (bool)GetValue(IsDragableMoveProperty); }
			set { SetValue(IsDragableMoveProperty, value); }
		}

		#endregion

		#region ctor

		public SiCThumbnailItemModel()
		{
		}

		protected override void OnUpdate(cs.SiSThumbnailInfo info)
		{
			// The base update runs first. A null info, or one without a new thumbnail, raises
			// nothing more.
			base.OnUpdate(info);

			if (info != null)
			{
				if (info.m_bNewThumbnailAvailable == true)
				{
					// In data binding, an empty property name conventionally means that every
					// property changed, so bindings re-read all values.
					OnPropertyChanged(string.Empty);
				}
			}
		}

		#endregion
	}
}
