/*
 * Wraps a copy of an item-info record and exposes its visible, enabled, selected and highlight
 * flags as bindable properties. Assigning ItemInfo replaces the stored object and re-announces
 * every flag. Update merges a partial record into the stored object and skips flags that are null.
 */
namespace SiCommonGUI.ViewModel
{
	using System;
	using System.Diagnostics;
	using System.Windows;

	using VelleVan.Consts;
	using Helpers;

	/// <summary>
	/// The view model for a simple item.
	/// </summary>
	/// <typeparam name="TItemInfo">Type of item information.</typeparam>
	[DebuggerDisplay("SiCItemInfoViewModel(IsVisible={IsVisible}, IsEnabled={IsEnabled}, IsSelected={IsSelected}, ItemInfo={ItemInfo})")]
	public class SiCItemInfoViewModel<TItemInfo> : SiCViewModelBase
		where TItemInfo : SiSItemInfoBase
	{
		#region fields ...

		private TItemInfo _itemInfo;

		#endregion

		#region public properties ...

		public virtual TItemInfo ItemInfo
		{
			get => _itemInfo;
			set
			{
				TItemInfo oldItemInfo = _itemInfo;
				// Only the result of DeepCopy is stored. The private flag setters below write into
				// that stored object, not into value.
				TItemInfo newItemInfo = SiCDeepCopyHelper.DeepCopy<TItemInfo>(value);
				bool itemInfoChanged = SetField(ref _itemInfo, newItemInfo, nameof(ItemInfo));
				// OnItemInfoChanged runs only when SetField reports a change. It receives the
				// previous object, so overrides can compare old and new.
				if (itemInfoChanged)
					OnItemInfoChanged(oldItemInfo, newItemInfo);
			}
		}

		public virtual bool IsVisible
		{
			// A null flag reads as false.
			get { return ItemInfo.isVisible.GetValueOrDefault(); }
			private set { SetField(ref ItemInfo.isVisible, value, nameof(IsVisible)); }
		}

		public virtual bool IsEnabled
		{
			get { return ItemInfo.isEnabled.GetValueOrDefault(); }
			private set { SetField(ref ItemInfo.isEnabled, value, nameof(IsEnabled)); }
		}

		public virtual bool IsSelected
		{
			get { return ItemInfo.isSelected.GetValueOrDefault(); }
			private set { SetField(ref ItemInfo.isSelected, value, nameof(IsSelected)); }
		}

		public virtual bool IsHighlighted
		{
			get { return ItemInfo.m_bHighlight; }
			private set { SetField(ref ItemInfo.m_bHighlight, value, nameof(IsHighlighted)); }
		}

		#endregion

		#region public constructor ...

		/// <summary>
		/// Default constructor.
		/// </summary>
		public SiCItemInfoViewModel(TItemInfo itemInfo)
		{
			ItemInfo = itemInfo;
		}

		#endregion

		#region protected overridables

		protected virtual void OnItemInfoChanged(TItemInfo oldValue, TItemInfo newValue)
		{
			OnPropertyChanged(nameof(IsVisible));
			OnPropertyChanged(nameof(IsEnabled));
			OnPropertyChanged(nameof(IsSelected));
			OnPropertyChanged(nameof(IsHighlighted));
		}

		#endregion

		#region protected helper methods ...

		/// <summary>
		/// For string fields, the ignore marker reads as an empty string. Every other type, and
		/// every other string, is returned unchanged.
		/// </summary>
		protected TProperty GetFieldValue<TProperty>(ref TProperty field)
		{
			if (typeof(TProperty) == typeof(string))
			{
				if (!SiSStringTemplates.IsIgnore((object)field as string))
					return field;
				else
					return (TProperty)(object)string.Empty;
			}
			else
				return field;
		}

		#endregion

		#region public virtual methods ...

		/// <summary>
		/// Update the view model with new values.
		/// </summary>
		/// <param name="updateInfo">The new values</param>
		/// <exception cref="ArgumentNullException">Exception is thrown if <c>updateInfo</c> is null</exception>
		public virtual void Update(TItemInfo updateInfo)
		{
			if (updateInfo == null)
				throw new ArgumentNullException(nameof(updateInfo));

			// A null flag in updateInfo means leave it as it is. m_bHighlight is not nullable, so
			// it is always copied.
			if (updateInfo.isVisible.HasValue)
				IsVisible = (bool)updateInfo.isVisible;
			if (updateInfo.isEnabled.HasValue)
				IsEnabled = (bool)updateInfo.isEnabled;
			if (updateInfo.isSelected.HasValue)
				IsSelected = (bool)updateInfo.isSelected;

			IsHighlighted = updateInfo.m_bHighlight;
		}

		#endregion
	}
}
