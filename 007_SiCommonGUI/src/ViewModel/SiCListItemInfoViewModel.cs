/*
 * Extends the item view model with grouping and sort data for list items: group mode, group
 * description, group and horizontal-group IDs, and a sort index. Update applies the base flags
 * first, then each field whose value is not its ignore marker. Replacing ItemInfo re-announces all
 * of these properties, including the derived HasGroupId and HasHorizontalGroupId.
 */
namespace SiCommonGUI.ViewModel
{
	using System;
	using System.Diagnostics;
	using System.Windows;

	using VelleVan.Consts;

	/// <summary>
	/// The view model for a simple list item.
	/// </summary>
	/// <typeparam name="TListItemInfo">Type of item information.</typeparam>
	[DebuggerDisplay("{this.GetType().Name}:(GroupDesc={GroupDescription}, GroupId={GroupId}, HorizontalGroupID={HorizontalGroupID}, SortIndex={SortIndex})")]
	public class SiCListItemInfoViewModel<TListItemInfo> : SiCItemInfoViewModel<TListItemInfo>
		where TListItemInfo : SiSListItemInfoBase
	{
		#region public properties ...

		public virtual SiEGroupMode GroupMode
		{
			get { return ItemInfo.m_eGroupMode; }
			private set { SetField(ref ItemInfo.m_eGroupMode, value, nameof(GroupMode)); }
		}

		public virtual string GroupDescription
		{
			get { return ItemInfo.m_sGroupDescription; }
			private set { SetField(ref ItemInfo.m_sGroupDescription, value, nameof(GroupDescription)); }
		}

		public virtual string GroupId
		{
			get { return ItemInfo.m_sGroupID; }
			// HasGroupId is announced on every assignment, even when SetField finds the ID
			// unchanged.
			private set
			{
				SetField(ref ItemInfo.m_sGroupID, value, nameof(GroupId));
				OnPropertyChanged(nameof(HasGroupId));
			}
		}

		public virtual string HorizontalGroupID
		{
			get { return ItemInfo.m_sHorizontalGroupID; }
			private set
			{
				SetField(ref ItemInfo.m_sHorizontalGroupID, value, nameof(HorizontalGroupID));
				OnPropertyChanged(nameof(HasHorizontalGroupId));
			}
		}

		/// <summary>
		/// Returns false for null, empty or the ignore marker, so an item counts as grouped only
		/// with a real ID.
		/// </summary>
		public bool HasGroupId
			=> !string.IsNullOrEmpty(GroupId) && !SiSStringTemplates.IsIgnore(GroupId);

		public bool HasHorizontalGroupId
			=> !string.IsNullOrEmpty(HorizontalGroupID) && !SiSStringTemplates.IsIgnore(HorizontalGroupID);

		public virtual ulong SortIndex
		{
			get { return ItemInfo.m_uiSortIndex; }
			private set { SetField(ref ItemInfo.m_uiSortIndex, value, nameof(SortIndex)); }
		}

		#endregion

		#region protected constructor ...

		/// <summary>
		/// The constructor is protected, so instances come only from derived types.
		/// </summary>
		protected SiCListItemInfoViewModel(TListItemInfo listItemInfo)
			: base(listItemInfo)
		{
		}

		#endregion

		#region protected overridables

		protected override void OnItemInfoChanged(TListItemInfo oldValue, TListItemInfo newValue)
		{
			base.OnItemInfoChanged(oldValue, newValue);

			OnPropertyChanged(nameof(GroupMode));
			OnPropertyChanged(nameof(GroupDescription));
			OnPropertyChanged(nameof(GroupId));
			OnPropertyChanged(nameof(HorizontalGroupID));
			OnPropertyChanged(nameof(HasGroupId));
			OnPropertyChanged(nameof(HasHorizontalGroupId));
			OnPropertyChanged(nameof(SortIndex));
		}

		#endregion

		#region public virtual methods ...

		/// <summary>
		/// Update the view model with new values.
		/// </summary>
		/// <param name="updateInfo">The new values</param>
		/// <exception cref="ArgumentNullException">Exception is thrown if <c>updateInfo</c> is null</exception>
		public override void Update(TListItemInfo updateInfo)
		{
			// This runs first, so a null updateInfo throws ArgumentNullException before any field
			// below is read.
			base.Update(updateInfo);

			// Each field has its own not-sent test: the Ignore enum member, the string ignore
			// marker, or SiSListItemInfoBase.IsSortindexIgnore for the index. Fields that pass are
			// written into the stored ItemInfo through the private setters.
			if (updateInfo.m_eGroupMode != SiEGroupMode.Ignore)
				GroupMode = updateInfo.m_eGroupMode;

			if (!SiSStringTemplates.IsIgnore(updateInfo.m_sGroupDescription))
				GroupDescription = updateInfo.m_sGroupDescription;

			if (!SiSStringTemplates.IsIgnore(updateInfo.m_sGroupID))
				GroupId = updateInfo.m_sGroupID;

			if (!SiSStringTemplates.IsIgnore(updateInfo.m_sHorizontalGroupID))
				HorizontalGroupID = updateInfo.m_sHorizontalGroupID;

			if (!SiSListItemInfoBase.IsSortindexIgnore(updateInfo.m_uiSortIndex))
				SortIndex = updateInfo.m_uiSortIndex;
		}

		#endregion
	}
}
