/*
 * Keeps one dentine block's shade colours split into three child models (bottom, center, top) plus
 * its incisal edge range, mirroring each add, update or remove of a block in the selection list
 * into those child models. The base list calls the OnItem hooks. Each hook stores the block in
 * Info and, for a non-null block, forwards the colours of each of the block's three arrays to the
 * matching child model. Notifications go out through InvokePropertyChanged on the InfoChanged
 * event, so listeners must subscribe to InfoChanged. Clearing the list empties all three child
 * models.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.DentinCore;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Base;
using FenraNo.SelectionList;
using System.ComponentModel;
using System.Security.Policy;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCDentinCoreModel : SiCSelectionListModel<SiSDentineBlockInfo>, INotifyPropertyChanged
    {
        /// <summary>
        /// The TopModel and BottomModel setters raise no InfoChanged notification, so replacing
        /// either model is not announced to listeners.
        /// </summary>
        private SiCDentineCoreBlockShadeColorModel _topModel;

        public SiCDentineCoreBlockShadeColorModel TopModel
        {
            get { return _topModel; }
            set
            {
                _topModel = value;
            }
        }

        private SiCDentineCoreBlockShadeColorModel _centerModel;

        public SiCDentineCoreBlockShadeColorModel CenterModel
        {
            get { return _centerModel; }
            set
            {
                _centerModel = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("CenterModel"));
            }
        }

        private SiCDentineCoreBlockShadeColorModel _bottomModel;

        public SiCDentineCoreBlockShadeColorModel BottomModel
        {
            get { return _bottomModel; }
            set
            {
                _bottomModel = value;
            }
        }

        private SiSRangeInfo _rangeInfo;

        public SiSRangeInfo RangeInfo
        {
            get { return _rangeInfo; }
            set
            {
                _rangeInfo = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("RangeInfo"));
            }
        }

        private SiSDentineBlockInfo _info;

        public SiSDentineBlockInfo Info
        {
            get { return _info; }
            set
            {
                _info = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("Info"));
            }
        }

        /// <summary>
        /// All three child models exist from construction on, so the hooks below can add to, update
        /// and clear them without null checks.
        /// </summary>
        public SiCDentinCoreModel()
        {
            this.TopModel = new SiCDentineCoreBlockShadeColorModel();
            this.CenterModel = new SiCDentineCoreBlockShadeColorModel();
            this.BottomModel = new SiCDentineCoreBlockShadeColorModel();
        }

        /// <summary>
        /// Each colour of a newly added block is appended to its child model. The range is copied
        /// without the IsValid check used by the update and remove hooks.
        /// </summary>
        protected override void OnItemAdded(SiSDentineBlockInfo info, SiISelectionListItem itemModel)
        {
            base.OnItemAdded(info, itemModel);
            this.Info = info;

            // A null block still replaces Info, but then no colours are added and no further Info
            // notification follows.
            if (this.Info != null)
            {
                foreach (SiSBlockShadeColorInfo bottomColor in this.Info.m_aBottomColors)
                    this.BottomModel.AddItem(bottomColor);

                foreach (SiSBlockShadeColorInfo centerColor in this.Info.m_aCenterColors)
                    this.CenterModel.AddItem(centerColor);

                foreach (SiSBlockShadeColorInfo topColor in this.Info.m_aTopColors)
                    this.TopModel.AddItem(topColor);

                this.RangeInfo = this.Info.m_riIncisalEdge;
                InvokePropertyChanged(new PropertyChangedEventArgs("Info"));
            }
        }

        /// <summary>
        /// Updates are matched colour by colour inside each child model. RangeInfo changes only
        /// when the block's incisal edge reports valid; otherwise the previous range stays.
        /// </summary>
        protected override void OnItemUpdated(SiSDentineBlockInfo info, SiISelectionListItem itemModel)
        {
            base.OnItemUpdated(info, itemModel);
            this.Info = info;

            if (info != null)
            {
                foreach (SiSBlockShadeColorInfo bottomColor in this.Info.m_aBottomColors)
                    this.BottomModel.UpdateItem(bottomColor);

                foreach (SiSBlockShadeColorInfo centerColor in this.Info.m_aCenterColors)
                    this.CenterModel.UpdateItem(centerColor);

                foreach (SiSBlockShadeColorInfo topColor in this.Info.m_aTopColors)
                    this.TopModel.UpdateItem(topColor);

                if (this.Info.m_riIncisalEdge.IsValid())
                    this.RangeInfo = this.Info.m_riIncisalEdge;
            }

            // Raised even for a null block, after Info has already been set to null.
            InvokePropertyChanged(new PropertyChangedEventArgs("Info"));
        }

        /// <summary>
        /// Info is set to the removed block itself, so after a removal Info still refers to that
        /// block while its colours are taken out of the child models.
        /// </summary>
        protected override void OnItemRemoved(SiSDentineBlockInfo info, SiISelectionListItem itemModel)
        {
            base.OnItemRemoved(info, itemModel);
            this.Info = info;

            if (info != null)
            {
                foreach (SiSBlockShadeColorInfo bottomColor in this.Info.m_aBottomColors)
                    this.BottomModel.RemoveItem(bottomColor);

                foreach (SiSBlockShadeColorInfo centerColor in this.Info.m_aCenterColors)
                    this.CenterModel.RemoveItem(centerColor);

                foreach (SiSBlockShadeColorInfo topColor in this.Info.m_aTopColors)
                    this.TopModel.RemoveItem(topColor);

                if (this.Info.m_riIncisalEdge.IsValid())
                    this.RangeInfo = this.Info.m_riIncisalEdge;

                InvokePropertyChanged(new PropertyChangedEventArgs("Info"));
            }
        }

        /// <summary>
        /// Clears the three child models with the block, whatever the last Info held.
        /// </summary>
        protected override void OnItemsCleared()
        {
            base.OnItemsCleared();

            this.BottomModel.ClearItems();
            this.CenterModel.ClearItems();
            this.TopModel.ClearItems();
        }

        /// <summary>
        /// Carries every notification of this class, including those named CenterModel, RangeInfo
        /// and Info.
        /// </summary>
        public event PropertyChangedEventHandler InfoChanged;

        public void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = InfoChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Every block gets a fresh dentine block view model; the block data is not passed into it
        /// here.
        /// </summary>
        protected override SiISelectionListItem CreateItemModel(SiSDentineBlockInfo info)
        {
            return new ViewModel.Data.SiCDentineBlockInfoViewModel();
        }

        /// <summary>
        /// Ignores the block and returns the first item model, so once one exists every block is
        /// matched to that same item. With an empty list it returns null.
        /// </summary>
        protected override SiISelectionListItem GetItemModel(SiSDentineBlockInfo info)
        {
            if (this.Items.Count > 0)
                return this.Items[0];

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
    }
}
