/*
 * Shows pick-point items as tiles and hides itself when empty. The constructor registers the
 * instance with SiCSelectionListManager for the pick-point target. AddItem makes it visible, and
 * RemoveItem collapses it once no item is left.
 */
using System;
using System.Linq;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList
{
    class SiCTilePresenterPickPointContainer : SiCTilePresenterContainer
    {
        /// <summary>
        /// Makes WPF look up the style keyed to this type instead of the base container's style.
        /// </summary>
        static SiCTilePresenterPickPointContainer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTilePresenterPickPointContainer), new FrameworkPropertyMetadata(typeof(SiCTilePresenterPickPointContainer)));
        }

        public SiCTilePresenterPickPointContainer()
            : base()
        {
            SiCSelectionListManager.Instance.AddTilePresenterBarForKey(VelleVan.Consts.SiESelectionTarget.SI_SELECTION_TARGET_PICK_POINT, this);
        }

        override public void AddItem(object item, string parentkey = null)
        {
            base.AddItem(item);
            this.Visibility= System.Windows.Visibility.Visible;
        }

        override public bool RemoveItem(object item)
        {
            bool ret = base.RemoveItem(item);
            if (Items.Count < 1)
                this.Visibility = System.Windows.Visibility.Collapsed;
            return true;
        }
    }
}
