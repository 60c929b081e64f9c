namespace SiCommonGUI.Controls.SelectionList
{
	using System.Windows;
	using VelleVan.Consts;

	/// <summary>
	/// Tile presenter for main info
	/// </summary>
	internal class SiCTilePresenterMainSceneHintContainer : SiCTilePresenterContainer
	{
		/// <summary>
		/// Initializes a new instance of the SiCTilePresenterMainSceneHintContainer class.
		/// </summary>
		public SiCTilePresenterMainSceneHintContainer() : base()
		{
			// Each instance registers itself as the main-scene tile bar on construction.
			SiCSelectionListManager.Instance.AddTilePresenterBarForKey(SiESelectionTarget.SE_MSG_H_WFA_MAIN_SCENE, this);
		}

		static SiCTilePresenterMainSceneHintContainer()
		{
			// Makes WPF look up a default style keyed to this type instead of the base type's.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTilePresenterMainSceneHintContainer), new FrameworkPropertyMetadata(typeof(SiCTilePresenterMainSceneHintContainer)));
		}

		#region public methods
		/// <summary>
		/// Adds a item to the collection.
		/// </summary>
		/// <param name="item">item to add</param>
		/// <param name="parentkey">key of parent if already set</param>
		public override void AddItem(object item, string parentkey = null)
		{
			base.AddItem(item, parentkey);
			// Any add makes the strip visible.
			this.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// Removes a item from the collection.
		/// </summary>
		/// <param name="item">The item to remove</param>
		/// <returns>true if the item was removed</returns>
		public override bool RemoveItem(object item)
		{
			bool returnvalue = base.RemoveItem(item);

			// Collapses once empty, checked even when nothing was removed.
			if (Items.Count < 1)
			{
				this.Visibility = Visibility.Collapsed;
			}

			return returnvalue;
		}
		#endregion
	}
}
