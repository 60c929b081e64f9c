using System;
using FenraNo.SelectionList;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Item model of a selection list that shows its info through a control of type TControl; the
    /// control's data context is the item model.
    /// </summary>
    public class SiCSelectionListItemCtrlModel<TInfo, TControl> : SiCSelectionListItemModel
        where TInfo : SiSListItemInfoBase
        where TControl : SiCIconPresenterButton
    {
        public TControl ItemControl { get; private set; }

        /// <summary>
        /// Creates the control and hands it the info.
        /// </summary>
        public void Initialize(TInfo info)
        {
            ItemControl = (TControl)Activator.CreateInstance(typeof(TControl));
            ItemControl.DataContext = this;
            ItemControl.ItemInfo = info;
        }

        protected override void Update(object info)
        {
            base.Update(info);
            ItemControl.ItemInfo = info as SiSListItemInfoBase;
        }
    }
}
