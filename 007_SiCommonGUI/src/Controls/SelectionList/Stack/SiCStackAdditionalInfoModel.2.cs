using System;
using System.Windows.Data;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    /// <summary>
    /// Zusatzinformationsmodell
    /// </summary>
    public class SiCStackAdditionalInfoModel : SiCSelectionListModel<SiSStackAdditionalInfo>
    {
        /// <summary>
        /// Property-Fkt.-Variable für Anlegung ItemListView
        /// </summary>
        private ListCollectionView listView;

        /// <summary>
        /// ListCollectionView für einfachen Zugriff auf das erste Element
        /// </summary>
        public ListCollectionView ListView
        {
            get { return listView; }
            set
            {
                listView = value;
                // The change is announced even when the same view is assigned again.
                OnPropertyChanged("ListView");
            }
        }

        /// <summary>
        /// Property-Fkt.-Variable für die Zusatzinformation
        /// </summary>
        private SiSStackAdditionalInfo _additionalInfo;

        /// <summary>
        /// Event für AdditionalInfo
        /// </summary>
        public event EventHandler ItemChanged;

        /// <summary>
        /// aktuelle Zusatzinformation des ersten Elements in der Liste
        /// </summary>
        public SiSStackAdditionalInfo AdditionalInfo
        {
            get
            {
                return _additionalInfo;
            }
            private set
            {
                // ItemChanged fires only when the new value differs by ==, so assigning the
                // current value again raises nothing.
                if (_additionalInfo == value)
                {
                    return;
                }
                _additionalInfo = value;
                // With no subscribers nothing is raised. Handlers run synchronously on the thread
                // that set the value.
                if (ItemChanged != null)
                {
                    ItemChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SiCStackAdditionalInfoModel()
        {
            // The view is built over Items once, here. Assigning another ListView later does not
            // change Items.
            listView = new ListCollectionView(Items);
        }

        /// <summary>
        /// informiert, dass ein Element hinzugefügt wurde
        /// </summary>
        /// <param name="info">Aktuelles Datum, das in den Adapter geladen werden soll</param>
        /// <param name="itemModel">Item, das hinzugefügt worden ist.</param>
        protected override void OnItemAdded(SiSStackAdditionalInfo info, SiISelectionListItem itemModel)
        {
            base.OnItemAdded(info, itemModel);
            // Every added info replaces AdditionalInfo, so it holds the most recently added entry.
            AdditionalInfo = info;
        }

        /// <summary>
        /// informiert, dass ein Element aktualisiert wurde
        /// </summary>
        /// <param name="info">Datum, das aktualisiert worden ist.</param>
        /// <param name="itemModel">aktualisiertes Item</param>
        protected override void OnItemUpdated(SiSStackAdditionalInfo info, SiISelectionListItem itemModel)
        {
            base.OnItemUpdated(info, itemModel);
            // A null update keeps the previous AdditionalInfo and raises no ItemChanged.
            if (info != null)
            {
                AdditionalInfo = info;
            }
        }

        /// <summary>
        /// Erstellt ein neues Item. Aktuell wird ausschliesslich SiCStackAdditionalInfoViewModel unterstützt.
        /// </summary>
        /// <param name="info">Informationen zu dem Item</param>
        /// <returns>Das erstellte Item</returns>
        protected override SiISelectionListItem CreateItemModel(SiSStackAdditionalInfo info)
        {
            // The info argument is not used here, so the view model starts empty.
            return new SiCStackAdditionalInfoViewModel();
        }

        /// <summary>
        /// Sucht nach einem existierenden View-Model anhand von Info.
        /// </summary>
        /// <param name="info">Daten eines Elements, dessen ViewModel gesucht werden soll.</param>
        /// <returns>gefundenes ViewModel; <b>null</b>, wenn es nicht enthalten ist</returns>
        protected override SiISelectionListItem GetItemModel(SiSStackAdditionalInfo info)
        {
            // Each item is cast to SiCStackAdditionalInfoViewModel, and any other item type throws
            // InvalidCastException. Matching is by order number, so info and its m_sOrderNr must
            // not be null.
            foreach (SiCStackAdditionalInfoViewModel item in Items)
            {
                if (info.m_sOrderNr.Equals(item.OrderNr))
                {
                    return item;
                }
            }

            return null;
        }
    }
}
