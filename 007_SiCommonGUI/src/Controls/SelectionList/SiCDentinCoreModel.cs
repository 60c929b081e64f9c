/*
 * Keeps one dentine block's shade colours split into three child lists (bottom, centre, top),
 * along with its incisal-edge range, and keeps them in step with the base selection list. When the
 * base list reports an add, update or remove, the matching override stores the block as Info. It
 * then passes each colour from the block's three arrays to the matching child model's AddItem,
 * UpdateItem or RemoveItem, and copies the incisal-edge range into RangeInfo. Changes to Info,
 * CenterModel and RangeInfo are announced through the InfoChanged event. GetItemModel answers with
 * the first item whatever block it is given, so the list works as if it held a single block view
 * model.
 */
using FenraNo.SelectionList;

using VelleVan.Consts;
using VelleVan.TerminologyAdapter;

using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.Controls.SelectionList.DentinCore;

using System.Windows;
using System.ComponentModel;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCDentinCoreModel : SiCSelectionListModel<SiSDentineBlockInfo>, INotifyPropertyChanged
    {

        /// <summary>
        /// Replacing TopModel or BottomModel raises no notification, unlike CenterModel and
        /// RangeInfo; the constructor creates all three, and the item handlers only change their
        /// contents.
        /// </summary>
        private SiCDentineCoreBlockShadeColorModel _topModel;
        public SiCDentineCoreBlockShadeColorModel TopModel
        {
            get { return _topModel; }
            set { _topModel = value; }
        }

        private SiCDentineCoreBlockShadeColorModel _centerModel;
        public SiCDentineCoreBlockShadeColorModel CenterModel
        {
            get { return _centerModel; }
            set { _centerModel = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("CenterModel"));
            }
        }

        private SiCDentineCoreBlockShadeColorModel _bottomModel;
        public SiCDentineCoreBlockShadeColorModel BottomModel
        {
            get { return _bottomModel; }
            set { _bottomModel = value; }
        }

        private SiSRangeInfo _rangeInfo;
        public SiSRangeInfo RangeInfo
        {
            get { return _rangeInfo; }
            set { _rangeInfo = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("RangeInfo"));
            }
        }

        private SiSDentineBlockInfo _info = null;
        public SiSDentineBlockInfo Info
        {
            set
            {
                _info = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("Info"));
            }
            get { return _info; }
        }

        /// <summary>
        /// The three child models exist from construction on, so the item and clear handlers call
        /// into them without null checks.
        /// </summary>
        public SiCDentinCoreModel()
        {
            TopModel = new SiCDentineCoreBlockShadeColorModel();
            CenterModel = new SiCDentineCoreBlockShadeColorModel();
            BottomModel = new SiCDentineCoreBlockShadeColorModel();
        }

        /// <summary>
        /// Setting Info raises "Info" right away, before the child lists are filled. The second
        /// "Info" notification at the end lets listeners see the filled children. A null block
        /// still replaces Info with null and adds nothing. On add, the range is copied without
        /// checking IsValid.
        /// </summary>
        protected override void OnItemAdded(SiSDentineBlockInfo info, SiISelectionListItem itemModel)
        {
            base.OnItemAdded(info, itemModel);

            Info = info;

            if (Info != null)
            {
                foreach (SiSBlockShadeColorInfo bottom in Info.m_aBottomColors)
                {
                    BottomModel.AddItem(bottom);
                }
                foreach (SiSBlockShadeColorInfo center in Info.m_aCenterColors)
                {
                    CenterModel.AddItem(center);
                }
                foreach (SiSBlockShadeColorInfo top in Info.m_aTopColors)
                {
                    TopModel.AddItem(top);
                }

                RangeInfo = Info.m_riIncisalEdge;

                InvokePropertyChanged(new PropertyChangedEventArgs("Info"));
            }
        }

        /// <summary>
        /// Unlike on add, the range is copied only when IsValid is true, so an invalid incisal-edge
        /// range leaves the previous RangeInfo in place. The closing "Info" notification is raised
        /// even when info is null.
        /// </summary>
        protected override void OnItemUpdated(SiSDentineBlockInfo info, SiISelectionListItem itemModel)
        {
            base.OnItemUpdated(info, itemModel);

            Info = info;

            if (info != null)
            {
                foreach (SiSBlockShadeColorInfo bottom in Info.m_aBottomColors)
                {
                    BottomModel.UpdateItem(bottom);
                }
                foreach (SiSBlockShadeColorInfo center in Info.m_aCenterColors)
                {
                    CenterModel.UpdateItem(center);
                }
                foreach (SiSBlockShadeColorInfo top in Info.m_aTopColors)
                {
                    TopModel.UpdateItem(top);
                }

                if (Info.m_riIncisalEdge.IsValid())
                {
                    RangeInfo = Info.m_riIncisalEdge;
                }
            }

            InvokePropertyChanged(new PropertyChangedEventArgs("Info"));
        }

        /// <summary>
        /// Info is set to the block being removed, and its colours are taken out of the child lists
        /// one by one. Because the range is copied only when valid, RangeInfo may still hold the
        /// removed block's range afterwards.
        /// </summary>
        protected override void OnItemRemoved(SiSDentineBlockInfo info, SiISelectionListItem itemModel)
        {
            base.OnItemRemoved(info, itemModel);

            Info = info;

            if (info != null)
            {
                foreach (SiSBlockShadeColorInfo bottom in Info.m_aBottomColors)
                {
                    BottomModel.RemoveItem(bottom);
                }
                foreach (SiSBlockShadeColorInfo center in Info.m_aCenterColors)
                {
                    CenterModel.RemoveItem(center);
                }
                foreach (SiSBlockShadeColorInfo top in Info.m_aTopColors)
                {
                    TopModel.RemoveItem(top);
                }

                if (Info.m_riIncisalEdge.IsValid())
                {
                    RangeInfo = Info.m_riIncisalEdge;
                }

                InvokePropertyChanged(new PropertyChangedEventArgs("Info"));
            }
        }

        /// <summary>
        /// Only the three child lists are emptied; Info and RangeInfo keep their last values.
        /// </summary>
        protected override void OnItemsCleared()
        {
            base.OnItemsCleared();

            BottomModel.ClearItems();
            CenterModel.ClearItems();
            TopModel.ClearItems();
        }

        #region --------------- INotifyPropertyChanged ------------------
        
        /// <summary>
        /// Handlers get the changed property's name in e.PropertyName: "Info", "CenterModel" or
        /// "RangeInfo".
        /// </summary>
        public event PropertyChangedEventHandler InfoChanged;
        public void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = InfoChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        
        #endregion

        #region --------------- overrides ------------------

        /// <summary>
        /// The block is not passed into the new view model here; it starts empty.
        /// </summary>
        protected override SiISelectionListItem CreateItemModel(SiSDentineBlockInfo info)
        {
            SiCDentineBlockInfoViewModel model = new SiCDentineBlockInfoViewModel();
            return model;
        }

        /// <summary>
        /// The info argument is ignored: any block maps onto the first item, or onto null when the
        /// list is empty.
        /// </summary>
        protected override SiISelectionListItem GetItemModel(SiSDentineBlockInfo info)
        {
            if (Items.Count > 0)
            {
                return Items[0];
            }

            return null;
        }
            
        public override bool ShowOnCrystalLayer()
        {
            return false;
        }

        protected override void OnSortDirectionChanged(ListSortDirection sortDirection)
        {
            base.OnSortDirectionChanged(sortDirection);
        }

        #endregion
    }
}
