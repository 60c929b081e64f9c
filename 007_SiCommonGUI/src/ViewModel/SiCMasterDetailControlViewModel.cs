namespace SiCommonGUI.ViewModel
{
    using global::FenraNo;
    using global::FenraNo.Base;
    using global::FenraNo.Collection;
    using global::FenraNo.CustomControls;
    using global::FenraNo.Manager;
    using VelleVan.Consts;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using STypedEnumrableViewCollection = global::FenraNo.Collections.SiCTypedCollectionViewSource<global::FenraNo.CustomControls.SiIMasterDetailControlItem>;
    using STypedHeaderEnumrableViewCollection = global::FenraNo.Collections.SiCTypedCollectionViewSource<global::FenraNo.CustomControls.SiIMasterDetailControlHeaderItem>;

    /// <summary>
    /// ViewModel für das SiMasterDetail-Control.
    /// </summary>
    /// <typeparam name="T">Von SiItemInfo abgeleiteter Typ.</typeparam>
    public abstract class SiCMasterDetailControlViewModel<T> : SiCModelBasedViewModel<T>, SiIMasterDetailControl where T : SiSItemInfoBase
    {
        #region Constructors

        /// <summary>
        /// Initialisiert eine neue Instanz der SiMasterDetailControlViewModel-Klasse.
        /// </summary>
        public SiCMasterDetailControlViewModel()
            : base()
        {
            // ItemsVM must exist before the view is built over it, and the view handlers must be
            // attached before filter and grouping are set so that the refresh they cause is
            // already counted.
            this.ItemsVM = new SiCObservableCollection<SiIMasterDetailControlItem>();
            this.Items = new STypedEnumrableViewCollection(this.ItemsVM);
            this.Items.View.CollectionChanged += this.ItemsCollectionChanged;
            this.Items.View.CurrentChanged += this.CurrentItemChanged;
            // SetGroupDescription and SetFilter are virtual calls from the constructor, so
            // overrides run before the derived constructor body and must not rely on its fields.
            this.SetGroupDescription();
            this.SetFilter();
            this.HeaderItemsVM = new SiCObservableCollection<SiIMasterDetailControlHeaderItem>();
            this.HeaderItems = new STypedHeaderEnumrableViewCollection(this.HeaderItemsVM);
        }

        #endregion Constructors

        #region Dependency Properties

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die HeaderProperty.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(string), typeof(SiCMasterDetailControlViewModel<T>), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die SubTextProperty.
        /// </summary>
        public static readonly DependencyProperty SubTextProperty =
        DependencyProperty.Register("SubText", typeof(string), typeof(SiCMasterDetailControlViewModel<T>), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die ItemsCountProperty.
        /// </summary>
        public static readonly DependencyProperty ItemsCountProperty =
        DependencyProperty.Register("ItemsCount", typeof(int), typeof(SiCMasterDetailControlViewModel<T>), new FrameworkPropertyMetadata(0));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die ShowItemsCountProperty.
        /// </summary>
        public static readonly DependencyProperty ShowItemsCountProperty =
          DependencyProperty.Register("ShowItemsCount", typeof(bool), typeof(SiCMasterDetailControlViewModel<T>), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die ShowBottomHeaderSeparatorProperty.
        /// </summary>
        public static readonly DependencyProperty ShowBottomHeaderSeparatorProperty =
        DependencyProperty.Register("ShowBottomHeaderSeparator", typeof(bool), typeof(SiCMasterDetailControlViewModel<T>), new FrameworkPropertyMetadata(false));

        #endregion Dependency Properties

        #region Properties

        #region Protected properties

        /// <summary>
        /// Gibt die Auflistung der Items zurück, auf der die Items-Ansicht beruht.
        /// </summary>
        protected SiCObservableCollection<SiIMasterDetailControlItem> ItemsVM { get; private set; }

        /// <summary>
        /// Gibt die Auflistung der HeaderItems zurück, auf der die HeaderItems-Ansicht beruht.
        /// </summary>
        protected SiCObservableCollection<SiIMasterDetailControlHeaderItem> HeaderItemsVM { get; private set; }

        #endregion Protected properties

        #region Public properties


        /// <summary>
        /// Gibt die Items des Controls zurück
        /// </summary>
        public STypedEnumrableViewCollection Items { get; private set; }

        /// <summary>
        /// Gibt die HeaderItems des Controls zurück
        /// </summary>
        public STypedHeaderEnumrableViewCollection HeaderItems { get; private set; }

        /// <summary>
        /// Gibt die Items einer enummerable Items zurück
        /// </summary>
        private IEnumerable<SiIMasterDetailControlItem> EnumerableItemsView => this.Items.View.OfType<SiIMasterDetailControlItem>();

        /// <summary>
        /// Gibt den Index des selektierten Items zurück
        /// </summary>
        public int SelectedItemIndex
        {
            get
            {
                // Returns -1 when no visible item in the filtered view is selected; otherwise the
                // position of the first selected item within the view, not within ItemsVM.
                if (!this.EnumerableItemsView.Any(vm => vm.IsSelected))
                {
                    return -1;
                }

                // With three view items where the second is selected, the result is 1, even if
                // filtered-out items precede it in ItemsVM.
                return this.EnumerableItemsView.ToList().IndexOf(this.EnumerableItemsView.First(vm => vm.IsSelected));
            }
        }

        /// <summary>
        /// Gibt den angezeigten zentralen Text im Kopfbereich zurück.
        /// </summary>
        [Browsable(false)]
        public string Header
        {
            get
            {
                return (string)this.GetValue(HeaderProperty);
            }

            protected set { this.SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// Gibt den angezeigten zentralen dezenten Text im Kopfbereich zurück.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Nur für Facelift. Text enhalt das Text von IDS_NotEditablePreset.")]
        public string SubText
        {
            get
            {
                return (string)this.GetValue(SubTextProperty);
            }

            set { this.SetValue(SubTextProperty, value); }
        }

        /// <summary>
        /// Gibt einen Wert zurück, der die Menge der Items bezeichnet.
        /// </summary>
        [Browsable(false)]
        public int ItemsCount
        {
            get
            {
                return (int)this.GetValue(ItemsCountProperty);
            }

            private set
            {
                this.SetValue(ItemsCountProperty, value);
            }
        }

        /// <summary>
        /// Gibt einen Wert zurück, der angibt, ob die Anzahl der Items im Kopfbereich angezeigt wird.
        /// </summary>
        [Browsable(false)]
        public bool ShowItemsCount
        {
            get
            {
                return (bool)this.GetValue(ShowItemsCountProperty);
            }

            protected set
            {
                this.SetValue(ShowItemsCountProperty, value);
            }
        }
        /// <summary>
        /// Gibt einen Wert zurück oder bestimmt diesen, der angibt, ob der Unterbereichseparator angezeigt wird.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Zeigt den HeaderSeparator unten 'Parameter'.")]
        public bool ShowBottomHeaderSeparator
        {
            get
            {
                return (bool)this.GetValue(ShowBottomHeaderSeparatorProperty);
            }

            set
            {
                this.SetValue(ShowBottomHeaderSeparatorProperty, value);
            }
        }

        #endregion Public properties

        #endregion Properties

        #region Methods

        /// <summary>
        /// Invalidiert die Anzahl der Items im View.
        /// </summary>
        protected void InvalidateItemsCount()
        {
            var count = 0;
            if (this.Items != null && this.Items.View != null)
            {
                // Only items whose IsVisible is true are counted, so ItemsCount can be lower than
                // the number of items in the view.
                foreach (SiIMasterDetailControlItem item in this.Items.View)
                {
                    if (item.IsVisible)
                    {
                        count++;
                    }
                }
            }

            this.ItemsCount = count;
        }

        /// <summary>
        /// Methode die aufgerufen wird wenn sich die abhängigen Daten geändert haben.
        /// </summary>
        /// <param name="updateValue">Objekt zur aktualisierung der Daten.</param>
        /// <remarks>Basisklasse muss aufgerufen werden.</remarks>
        protected override void OnUpdate(T updateValue)
        {
            base.OnUpdate(updateValue);
            // SelectedItemIndex is computed, not stored, so bindings learn of a change only
            // through this notification after each update.
            this.OnPropertyChanged("SelectedItemIndex");
        }

        /// <summary>
        /// Löscht die Items der Liste.
        /// </summary>
        public void ClearItems()
        {
            this.ItemsVM.Clear();
        }

        /// <summary>
        /// Verschieb das CurrentItem im Itemsview auf das nächste Item im Itemview.
        /// </summary>
        public void MoveCurrentToNext()
        {
            // At the last position the view wraps round to the first item; with five items,
            // position 4 moves to 0.
            if (this.Items.View.CurrentPosition == this.Items.View.Cast<SiIMasterDetailControlItem>().Count() - 1)
            {
                this.Items.View.MoveCurrentToFirst();
            }
            else
            {
                this.Items.View.MoveCurrentToNext();
            }
        }

        /// <summary>
        /// Verschieb das CurrentItem im Itemsview auf das vorherige Item im Itemview.
        /// </summary>
        public void MoveCurrentToPrevious()
        {
            // At the first position the view wraps round to the last item.
            if (this.Items.View.CurrentPosition == 0)
            {
                this.Items.View.MoveCurrentToLast();
            }
            else
            {
                this.Items.View.MoveCurrentToPrevious();
            }
        }

        /// <summary>
        /// Methode die aufgerufen wird wenn sich die Items geändert haben.
        /// </summary>
        /// <param name="e">Eventargs</param>
        protected virtual void OnItemsCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The count is recomputed in full on every change of the view, so it also follows
            // changes caused by filtering.
            this.InvalidateItemsCount();
        }

        /// <summary>
        /// Methode die aufgerufen wird wenn sich das aktuelle Item im View geändert hat.
        /// </summary>
        protected virtual void OnCurrentItemChanged()
        {
        }

        /// <summary>
        /// Gibt die Filtermethode für die Items zurück.
        /// </summary>
        /// <returns>Die Filtermethode.</returns>
        /// <remarks>Die Methode kann überschrieben werden</remarks>
        protected virtual System.Predicate<object> GetItemsFilter()
        {
            return null;
        }


        /// <summary>
        /// Gibt die Property der Items zurück, die geändert werden kann und dann
        /// den Filter erneut auslöst.
        /// </summary>
        /// <returns>Der Name der Property.</returns>
        protected virtual string GetFilterProperty()
        {
            return string.Empty;
        }

        /// <summary>
        /// Setzt den Filter für den Master Bereich.
        /// </summary>
        private void SetFilter()
        {
            // A null filter, the default, shows every item and turns off live filtering below.
            this.Items.View.Filter = this.GetItemsFilter();

            if (this.Items.View.Filter != null)
            {
                ICollectionViewLiveShaping liveView = this.Items.View as ICollectionViewLiveShaping;
                string property = this.GetFilterProperty();
                // Live filtering needs both a view that supports it and a property name; without
                // one, changes to the filtered property do not re-filter until the view is
                // refreshed.
                if (liveView != null && liveView.CanChangeLiveFiltering && !string.IsNullOrEmpty(property))
                {
                    liveView.LiveFilteringProperties.Add(property);
                    liveView.IsLiveFiltering = true;
                }
            }
        }

        #endregion Methods

        #region virtual methods

        /// <summary>
        /// Legt die GroupDescription fest.
        /// </summary>
        /// <remarks>Die Methode kann überschrieben werden.</remarks>
        protected virtual void SetGroupDescription()
        {
        }

        #endregion virtual methods

        #region Events handling

        /// <summary>
        /// Eventhandler für das CollectionChanged-Ereignis der Master-Items.
        /// </summary>
        /// <param name="sender">Absender des Ereignisses.</param>
        /// <param name="e">Daten zu Events.</param>
        private void ItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnItemsCollectionChanged(e);
        }

        /// <summary>
        /// Eventhandler für das CurrentChanged-Ereignis der Master-Items.
        /// </summary>
        /// <param name="sender">Absender des Ereignisses.</param>
        /// <param name="e">Daten zu Events.</param>
        private void CurrentItemChanged(object sender, System.EventArgs e)
        {
            this.OnCurrentItemChanged();
        }

        #endregion Events handling
    }
}
