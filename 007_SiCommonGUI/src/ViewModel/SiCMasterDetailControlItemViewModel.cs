namespace SiCommonGUI.ViewModel
{
    using global::FenraNo;
    using global::FenraNo.Automation;
    using global::FenraNo.Base;
    using global::FenraNo.Collections;
    using global::FenraNo.Commands;
    using global::FenraNo.CustomControls;
    using global::FenraNo.Data;
    using global::FenraNo.Manager;
    using VelleVan.Consts;
    using SiCommonGUI.Helpers;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Abstrakte Basisklasse für die Items im MasterDetailControl.
    /// </summary>
    /// <typeparam name="T">Von SiListItemInfo abgeleiteter Typ.</typeparam>
    public abstract class SiCMasterDetailControlItemViewModel<T> : SiCModelBasedViewModel<T>, SiIAutomationIdProvider, SiIMasterDetailControlItem, SiISelectable, SiIItemObject where T : SiSListItemInfoBase
    {
        #region Constructors

        /// <summary>
        /// Initialisiert eine neue Instanz der SiCMasterDetailControlItemViewModel-Klasse.
        /// </summary>
        /// <param name="originalValue">Original zu koppelnde Daten.</param>
        public SiCMasterDetailControlItemViewModel(T originalValue)
          : base(originalValue)
        {
            // Virtual calls run here from the base constructor, before any derived constructor
            // body has run, so overrides of these Get methods must not depend on fields the
            // derived class sets in its own constructor.
            this.BannerVerticalAlignment = this.GetBannerVerticalAlignment();
            this.SelectionVerticalAlignment = this.GetSelectionVerticalAlignment();
            this.SelectionHeight = this.GetSelectionHeight();

            // The can-execute callbacks read IsSelected, so both commands stay disabled for every
            // item that is not the selected one, whatever the overrides return.
            this.ConfirmCommand = new SiCRelayCommand(this.ConfirmCommandExecute, this.CanConfirmCommandExecute);
            this.CancelCommand = new SiCRelayCommand(this.CancelCommandExecute, this.CanCancelCommandExecute);
        }

        #endregion Constructors


        #region Dependency Properties

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die HeaderProperty.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(string), typeof(SiCMasterDetailControlItemViewModel<T>), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die DescriptionProperty.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(SiCMasterDetailControlItemViewModel<T>), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die GroupDescriptionProperty.
        /// </summary>
        public static readonly DependencyProperty GroupDescriptionProperty =
            DependencyProperty.Register("GroupDescription", typeof(string), typeof(SiCMasterDetailControlItemViewModel<T>), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die GroupIDProperty.
        /// </summary>
        public static readonly DependencyProperty GroupIDProperty =
            DependencyProperty.Register("GroupID", typeof(string), typeof(SiCMasterDetailControlItemViewModel<T>), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die NotificationProperty.
        /// </summary>
        public static readonly DependencyProperty NotificationProperty =
          DependencyProperty.Register("Notification", typeof(SiEMasterDetailControlItemNotification), typeof(SiCMasterDetailControlItemViewModel<T>), new FrameworkPropertyMetadata(SiEMasterDetailControlItemNotification.None));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die IsBannerVisibleProperty.
        /// </summary>
        public static readonly DependencyProperty IsBannerVisibleProperty =
            DependencyProperty.Register("IsBannerVisible", typeof(bool), typeof(SiCMasterDetailControlItemViewModel<T>), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die IsBannerEnabledProperty.
        /// </summary>
        public static readonly DependencyProperty IsBannerEnabledProperty =
            DependencyProperty.Register("IsBannerEnabled", typeof(bool), typeof(SiCMasterDetailControlItemViewModel<T>), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die IsBannerCheckedProperty.
        /// </summary>
        public static readonly DependencyProperty IsBannerCheckedProperty =
            DependencyProperty.Register("IsBannerChecked", typeof(bool), typeof(SiCMasterDetailControlItemViewModel<T>), new FrameworkPropertyMetadata(true, IsBannerCheckedPropertyChanged));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die CanBannerFullExpandedProperty.
        /// </summary>
        public static readonly DependencyProperty CanBannerFullExpandedProperty =
         DependencyProperty.Register("CanBannerFullExpanded", typeof(bool), typeof(SiCMasterDetailControlItemViewModel<T>), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die BannerDescriptionProperty.
        /// </summary>
        public static readonly DependencyProperty BannerDescriptionProperty =
        DependencyProperty.Register("BannerDescription", typeof(string), typeof(SiCMasterDetailControlItemViewModel<T>), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die BannerCheckedDescriptionProperty.
        /// </summary>
        public static readonly DependencyProperty BannerCheckedDescriptionProperty =
        DependencyProperty.Register("BannerCheckedDescription", typeof(string), typeof(SiCMasterDetailControlItemViewModel<T>), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die BannerVerticalAlignmentProperty.
        /// </summary>
        public static readonly DependencyProperty BannerVerticalAlignmentProperty =
            DependencyProperty.Register("BannerVerticalAlignment", typeof(VerticalAlignment), typeof(SiCMasterDetailControlItemViewModel<T>), new FrameworkPropertyMetadata(VerticalAlignment.Top));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die BannerGeometryProperty.
        /// </summary>
        public static readonly DependencyProperty BannerGeometryProperty =
            DependencyProperty.Register("BannerGeometry", typeof(System.Windows.Media.Geometry), typeof(SiCMasterDetailControlItemViewModel<T>));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die BannerCheckedGeometryProperty.
        /// </summary>
        public static readonly DependencyProperty BannerCheckedGeometryProperty =
            DependencyProperty.Register("BannerCheckedGeometry", typeof(System.Windows.Media.Geometry), typeof(SiCMasterDetailControlItemViewModel<T>));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die BannerFlagGeometryProperty.
        /// </summary>
        public static readonly DependencyProperty BannerFlagGeometryProperty =
            DependencyProperty.Register("BannerFlagGeometry", typeof(System.Windows.Media.Geometry), typeof(SiCMasterDetailControlItemViewModel<T>));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die BannerCheckedFlagGeometryProperty.
        /// </summary>
        public static readonly DependencyProperty BannerCheckedFlagGeometryProperty =
            DependencyProperty.Register("BannerCheckedFlagGeometry", typeof(System.Windows.Media.Geometry), typeof(SiCMasterDetailControlItemViewModel<T>));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die StyleResourceKeyProperty.
        /// </summary>
        public static readonly DependencyProperty StyleResourceKeyProperty =
            DependencyProperty.Register("StyleResourceKey", typeof(ComponentResourceKey), typeof(SiCMasterDetailControlItemViewModel<T>), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die SelectionVerticalAlignmentAlignmentProperty.
        /// </summary>
        public static readonly DependencyProperty SelectionVerticalAlignmentAlignmentProperty =
         DependencyProperty.Register("SelectionVerticalAlignment", typeof(VerticalAlignment), typeof(SiCMasterDetailControlItemViewModel<T>), new FrameworkPropertyMetadata(VerticalAlignment.Top));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die SelectionHeightProperty.
        /// </summary>
        public static readonly DependencyProperty SelectionHeightProperty =
         DependencyProperty.Register("SelectionHeight", typeof(double), typeof(SiCMasterDetailControlItemViewModel<T>), new FrameworkPropertyMetadata(60d));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die IsReadOnlyProperty.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty =
          DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(SiCMasterDetailControlItemViewModel<T>), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Die Abhängigkeitseigenschaft für die ValueTextProperty.
        /// </summary>
        public static readonly DependencyProperty ValueTextProperty =
        DependencyProperty.Register("ValueText", typeof(string), typeof(SiCMasterDetailControlItemViewModel<T>), new FrameworkPropertyMetadata(""));


        #endregion Dependency Properties


        #region Properties

        /// <summary>
        /// Das Command zum Bestätigen der Eingaben im Detail.
        /// </summary>
        public SiCRelayCommand ConfirmCommand { get; private set; }

        /// <summary>
        /// Das Command zum Abbrechen der Eingaben im Detail.
        /// </summary>
        public SiCRelayCommand CancelCommand { get; private set; }

        /// <summary>
        /// Gibt die AutomationId des Items zurück.
        /// </summary>
        public string AutomationId
        {
            get
            {
                return this.OnGetAutomationId();
            }
        }

        /// <summary>
        /// Der angezeigte Kopfzeilentext.
        /// </summary>
        [Browsable(false)]
        public string Header
        {
            get
            {
                return (string)this.GetValue(HeaderProperty);
            }

            protected set
            {
                this.SetValue(HeaderProperty, value);
            }
        }

        /// <summary>
        /// Der angezeigte Beschreibungstext.
        /// </summary>
        [Browsable(false)]
        public string Description
        {
            get
            {
                return (string)this.GetValue(DescriptionProperty);
            }

            protected set
            {
                this.SetValue(DescriptionProperty, value);
            }
        }

        /// <summary>
        /// Die Gruppenbeschreibung, die diesem Element zugeordnet (gruppiert) ist.
        /// </summary>
        [Browsable(false)]
        public string GroupDescription
        {
            get
            {
                return (string)this.GetValue(GroupDescriptionProperty);
            }

            protected set
            {
                this.SetValue(GroupDescriptionProperty, value);
            }
        }

        /// <summary>
        /// Die GruppenID, die diesem Element zugeordnet (gruppiert) ist.
        /// </summary>
        [Browsable(false)]
        public string GroupID
        {
            get
            {
                return (string)this.GetValue(GroupIDProperty);
            }

            protected set
            {
                this.SetValue(GroupIDProperty, value);
            }
        }

        /// <summary>
        /// Der Notificationtext für dieses Item.
        /// </summary>
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, der die Notification dieses Items angibt.")]
        [Category("Evvovik")]
        public SiEMasterDetailControlItemNotification Notification
        {
            get
            {
                return (SiEMasterDetailControlItemNotification)this.GetValue(NotificationProperty);
            }

            set
            {
                this.SetValue(NotificationProperty, value);
            }
        }

        /// <summary>
        /// Gibt einen Wert zurück, der angibt, ob das Banner angezeigt werden kann.
        /// </summary>
        [Browsable(false)]
        public bool IsBannerVisible
        {
            get
            {
                return (bool)this.GetValue(IsBannerVisibleProperty);
            }

            protected set
            {
                this.SetValue(IsBannerVisibleProperty, value);
            }
        }

        /// <summary>
        /// Gibt einen Wert zurück, der angibt, ob das Banner umschaltbar ist.
        /// </summary>
        [Browsable(false)]
        public bool IsBannerEnabled
        {
            get
            {
                return (bool)this.GetValue(IsBannerEnabledProperty);
            }

            set
            {
                this.SetValue(IsBannerEnabledProperty, value);
            }
        }

        /// <summary>
        /// Gibt einen Wert zurück oder bestimmt diesen, der angibt, ob das Banner gewählt ist.
        /// </summary>
        [Browsable(false)]
        public bool IsBannerChecked
        {
            get
            {
                return (bool)this.GetValue(IsBannerCheckedProperty);
            }

            set
            {
                this.SetValue(IsBannerCheckedProperty, value);
            }
        }

        /// <summary>
        /// Wird aufgerufen, wenn sich die IsBannerChecked-Eigenschaft geändert hat.
        /// </summary>
        /// <param name="sender">Das Objekt, dessen Eigenschaft sich geändert hat.</param>
        /// <param name="args">Daten zur Änderung.</param>
        private static void IsBannerCheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var viewModel = sender as SiCMasterDetailControlItemViewModel<T>;
            // For a bool property the new value is always boxed and never null, so in practice the
            // hook runs on every change of IsBannerChecked; SetValue with an unchanged value
            // raises no change and so never calls it.
            if (viewModel != null && args.NewValue != null)
            {
                viewModel.OnIsBannerCheckedChanged();
            }
        }

        /// <summary>
        /// Gibt einen Wert zurück, der angibt, ob das Banner vollständig expandiert werden kann.
        /// </summary>
        [Browsable(false)]
        public bool CanBannerFullExpanded
        {
            get
            {
                return (bool)this.GetValue(CanBannerFullExpandedProperty);
            }

            set
            {
                this.SetValue(CanBannerFullExpandedProperty, value);
            }
        }

        /// <summary>
        /// Gibt einen Wert zurück, der die Beschreibung des Banners enthält (nicht umschaltbar).
        /// </summary>
        [Browsable(false)]
        public string BannerDescription
        {
            get
            {
                return (string)this.GetValue(BannerDescriptionProperty);
            }

            set
            {
                this.SetValue(BannerDescriptionProperty, value);
            }
        }

        /// <summary>
        /// Gibt einen Wert zurück, der die Beschreibung des Banners enthält (umschaltbar).
        /// </summary>
        [Browsable(false)]
        public string BannerCheckedDescription
        {
            get
            {
                return (string)this.GetValue(BannerCheckedDescriptionProperty);
            }

            set
            {
                this.SetValue(BannerCheckedDescriptionProperty, value);
            }
        }

        /// <summary>
        /// Gibt einen Wert zurück, der die vertikale Ausrichtung des Banners enthält.
        /// </summary>
        [Browsable(false)]
        public VerticalAlignment BannerVerticalAlignment
        {
            get
            {
                return (VerticalAlignment)GetValue(BannerVerticalAlignmentProperty);
            }

            private set
            {
                SetValue(BannerVerticalAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Gibt einen Wert zurück, der die geometrische Form des Banners enthält (nicht umschaltbar).
        /// </summary>
        [Browsable(false)]
        public System.Windows.Media.Geometry BannerGeometry
        {
            get
            {
                return (System.Windows.Media.Geometry)this.GetValue(BannerGeometryProperty);
            }

            set
            {
                this.SetValue(BannerGeometryProperty, value);
            }
        }

        /// <summary>
        /// Gibt einen Wert zurück, der die geometrische Form des Banners enthält (umschaltbar).
        /// </summary>
        [Browsable(false)]
        public System.Windows.Media.Geometry BannerCheckedGeometry
        {
            get
            {
                return (System.Windows.Media.Geometry)this.GetValue(BannerCheckedGeometryProperty);
            }

            set
            {
                this.SetValue(BannerCheckedGeometryProperty, value);
            }
        }

        /// <summary>
        /// Gibt einen Wert zurück, der die geometrische Flaggen-Form des Banners enthält (nicht umschaltbar).
        /// </summary>
        [Browsable(false)]
        public System.Windows.Media.Geometry BannerFlagGeometry
        {
            get
            {
                return (System.Windows.Media.Geometry)this.GetValue(BannerFlagGeometryProperty);
            }

            set
            {
                this.SetValue(BannerFlagGeometryProperty, value);
            }
        }

        /// <summary>
        /// Gibt einen Wert zurück, der die geometrische Flaggen-Form des Banners enthält (umschaltbar).
        /// </summary>
        [Browsable(false)]
        public System.Windows.Media.Geometry BannerCheckedFlagGeometry
        {
            get
            {
                return (System.Windows.Media.Geometry)this.GetValue(BannerCheckedFlagGeometryProperty);
            }

            set
            {
                this.SetValue(BannerCheckedFlagGeometryProperty, value);
            }
        }

        /// <summary>
        /// Gibt einen Wert zurück, der die Style-Resource bestimmen soll.
        /// </summary>
        [Browsable(false)]
        public ComponentResourceKey StyleResourceKey
        {
            get
            {
                return (ComponentResourceKey)this.GetValue(StyleResourceKeyProperty);
            }

            set
            {
                this.SetValue(StyleResourceKeyProperty, value);
            }
        }

        /// <summary>
        /// Gibt einen Wert zurück, der die Ausrichtung  der Selektion in der Master-Zone bestimmt.
        /// </summary>
        [Browsable(false)]
        public VerticalAlignment SelectionVerticalAlignment
        {
            get
            {
                return (VerticalAlignment)this.GetValue(SelectionVerticalAlignmentAlignmentProperty);
            }

            set
            {
                this.SetValue(SelectionVerticalAlignmentAlignmentProperty, value);
            }
        }
        /// <summary>
        /// Gibt einen Wert zurück, der die Höhe der Selektion in der Master-Zone bestimmt.
        /// </summary>
        [Browsable(false)]
        public double SelectionHeight
        {
            get
            {
                return (double)this.GetValue(SelectionHeightProperty);
            }

            set
            {
                this.SetValue(SelectionHeightProperty, value);
            }
        }

        /// <summary>
        /// Gibt einen Wert zurück oder bestimmt diesen, der angibt, ob das Item schreibgeschützt ist.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return (bool)GetValue(IsReadOnlyProperty);
            }
            set
            {
                SetValue(IsReadOnlyProperty, value);
            }
        }


        /// <summary>
        /// Gibt einen Wert zurück, der mit dem konkreten Wert verknüpft ist (ist nur für das Facelift.).
        /// </summary>
        public string ValueText
        {
            get
            {
                return (string)GetValue(ValueTextProperty);
            }
            set
            {
                SetValue(ValueTextProperty, value);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Das Bestätigungscommand für den Bestätigungsbutton im Detail.
        /// </summary>
        /// <param name="parameter">Parameter für den Command.</param>
        private void ConfirmCommandExecute(object parameter)
        {
            this.OnConfirmCommandExecute();
        }

        /// <summary>
        /// Das Abbruchcommand für den Abbruchbutton im Detail.
        /// </summary>
        /// <param name="parameter">Parameter für den Command.</param>
        private void CancelCommandExecute(object parameter)
        {
            this.OnCancelCommandExecute();
        }

        /// <summary>
        /// Prüft, ob das Confirm-Command ausgeführt werden kann.
        /// </summary>
        /// <param name="parameter">Parameter für den Command.</param>
        /// <returns>True, wenn das Commando ausgeführt werden kann.</returns>
        private bool CanConfirmCommandExecute(object parameter)
        {
            // IsSelected is checked first, so OnCanConfirmCommandExecute is only consulted for the
            // selected item.
            return this.IsSelected && this.OnCanConfirmCommandExecute();
        }

        /// <summary>
        /// Prüft, ob das Cancel-Command ausgeführt werden kann.
        /// </summary>
        /// <param name="parameter">Parameter für den Command.</param>
        /// <returns>True, wenn das Commando ausgeführt werden kann.</returns>
        private bool CanCancelCommandExecute(object parameter)
        {
            // Same gate as for confirm: an unselected item can never cancel, even if the override
            // returns true.
            return this.IsSelected && this.OnCanCancelCommandExecute();
        }


        /// <summary>
        /// Methode die aufgerufen wird wenn sich die abhängigen Daten geändert haben.
        /// </summary>
        /// <param name="updateValue">Objekt zur aktualisierung der Daten.</param>
        /// <remarks>Basisklasse muss aufgerufen werden.</remarks>
        protected override void OnUpdate(T updateValue)
        {
            base.OnUpdate(updateValue);
            // A null update still reaches the base class but changes no group data here.
            if (updateValue != null)
            {
                // Fields marked as ignore by the template leave the current group value untouched,
                // so a partial update does not blank out GroupDescription or GroupID.
                if (!SiSStringTemplates.IsIgnore(updateValue.m_sGroupDescription))
                {
                    this.GroupDescription = updateValue.m_sGroupDescription;
                }

                if (!SiSStringTemplates.IsIgnore(updateValue.m_sGroupID))
                {
                    this.GroupID = updateValue.m_sGroupID;
                }
            }
        }

        /// <summary>
        /// Ermittelt die gewünschte vertikale Ausrichtung des Banners.
        /// </summary>
        /// <returns>Vertikale Ausrichtung</returns>
        /// <remarks>Die Methode kann überschrieben werden.</remarks>
        protected virtual VerticalAlignment GetBannerVerticalAlignment()
        {
            return VerticalAlignment.Top;
        }

        /// <summary>
        /// Ermittelt die gewünschte vertikale Ausrichtung der Selektion.
        /// </summary>
        /// <returns>Vertikale Ausrichtung</returns>
        /// <remarks>Die Methode kann überschrieben werden.</remarks>
        protected virtual VerticalAlignment GetSelectionVerticalAlignment()
        {
            return VerticalAlignment.Top;
        }

        /// <summary>
        /// Ermittelt die gewünschte Höhe der Selektion.
        /// </summary>
        /// <returns>Höhe der Selektion.</returns>
        /// <remarks>Die Methode kann überschrieben werden.</remarks>
        protected virtual double GetSelectionHeight()
        {
            // The selection height follows the theme active when the item is built: 43 under the
            // Facelift style, 60 otherwise; a later theme switch does not update existing items.
            return SiCThemeSettings.CurrentControlStyle == EControlStyle.Facelift ? 43 : 60;
        }

        /// <summary>
        /// Eine Methode, die bei einer Änderung der IsBannerChecked-Eigenschaft aufgerufen wird.
        /// </summary>
        /// <remarks>Diese Methode kann überschrieben werden.</remarks>
        protected virtual void OnIsBannerCheckedChanged()
        {
        }

        /// <summary>
        /// Eine Methode, die prüft, ob das Command ConfirmCommand ausgeführt werden kann.
        /// </summary>
        /// <remarks>Diese Methode kann überschrieben werden.</remarks>
        /// <returns>True, wenn das Commando ausgeführt werden kann.</returns>
        protected virtual bool OnCanConfirmCommandExecute()
        {
            return true;
        }

        /// <summary>
        /// Eine Methode, die prüft, ob das Command CancelCommand ausgeführt werden kann.
        /// </summary>
        /// <remarks>Diese Methode kann überschrieben werden.</remarks>
        /// <returns>True, wenn das Commando ausgeführt werden kann.</returns>
        protected virtual bool OnCanCancelCommandExecute()
        {
            return true;
        }

        /// <summary>
        /// Eine Methode, die bei ConfirmCommand aufgerufen wird.
        /// </summary>
        /// <remarks>Diese Methode kann überschrieben werden.</remarks>
        protected virtual void OnConfirmCommandExecute()
        {
        }

        /// <summary>
        /// Eine Methode die bei CancelCommand aufgerufen wird.
        /// </summary>
        /// <remarks>Diese Methode kann überschrieben werden.</remarks>
        protected virtual void OnCancelCommandExecute()
        {
        }

        /// <summary>
        /// Ermittelt die AutomationId.
        /// </summary>
        /// <remarks>Diese Methode kann überschrieben werden.</remarks>
        protected virtual string OnGetAutomationId()
        {
            // An empty id is the default; derived items override this to give each item a distinct
            // automation id.
            return string.Empty;
        }

        /// <summary>
        /// Aktiviert den Button im MasterDetailControlItem
        /// </summary>
        public virtual void ExecuteTab()
        {
            // Focus moves first; the selection only changes when the move succeeded, and then to
            // the item that received focus rather than to this one.
            if (SiCKeyboardManager.ExecuteTab(FocusNavigationDirection.Next))
            {
                if (Keyboard.FocusedElement is FrameworkElement fe)
                {
                    // The focused element may sit inside the item's template, so when its
                    // DataContext is not the item itself the visual tree is searched upward for
                    // the enclosing item.
                    if (fe.DataContext is SiCMasterDetailControlItem item)
                    {
                        item.IsSelected = true;
                    }
                    else
                    {
                        item = SiCWpfHelper.TryFindParent<SiCMasterDetailControlItem>(fe);
                        // If no enclosing item is found, focus has moved but the selection stays
                        // as it was.
                        if (item != null)
                        {
                            item.IsSelected = true;
                        }
                    }
                }
            }
        }

        #endregion Methods
    }

    /// <summary>
    /// Abstrakte Basisklasse für die Items im MasterDetailControl mit typisierten Aktionen.
    /// </summary>
    /// <typeparam name="T">Von SiListItemInfo abgeleiteter Typ.</typeparam>
    /// <typeparam name="TAction">Der Typ der Action-Command-Parameter.</typeparam>
    public abstract class SiCMasterDetailControlItemViewModel<T, TAction> : SiCMasterDetailControlItemViewModel<T> where T : SiSListItemInfoBase where TAction : struct, IConvertible, IComparable, IFormattable
    {
        #region Constructors

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SiCMasterDetailControlItemViewModel{T, TAction}"/>-Klasse.
        /// </summary>
        /// <param name="originalValue">Original zu koppelnde Daten.</param>
        public SiCMasterDetailControlItemViewModel(T originalValue)
          : base(originalValue)
        {
            // Generic constraints cannot require an enum here, so the check happens at run time
            // and every construction with a non-enum TAction throws.
            if (!typeof(TAction).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            this.MasterDetailCommand = new SiCRelayCommand(this.MasterDetailCommandExecute, this.CanMasterDetailCommandExecute);
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Wird ausgelöst, wenn eine MasterDetail-Aktion gewählt wurde.
        /// </summary>
        internal event EventHandler<SiCMasterDetailActionEventArgs<TAction>> MasterDetailActionTriggered;

        #endregion Events

        #region Properties

        /// <summary>
        /// Das Command für die MasterDetail-Aktionen.
        /// </summary>
        public SiCRelayCommand MasterDetailCommand { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Löst das Ereignis MasterDetailActionTriggered aus.
        /// </summary>
        /// <param name="currentPresetCommand">Gewählte Aktion.</param>
        protected void RaiseMasterDetailActionTriggered(TAction currentPresetCommand)
        {
            // The delegate is copied into a local first so that a handler removed on another
            // thread between the null check and the call cannot cause a null reference.
            EventHandler<SiCMasterDetailActionEventArgs<TAction>> handler = this.MasterDetailActionTriggered;
            if (handler != null)
            {
                handler(this, new SiCMasterDetailActionEventArgs<TAction>(currentPresetCommand));
            }
        }

        /// <summary>
        /// Eine Methode, die prüft, ob das Command MasterDetailCommand ausgeführt werden kann.
        /// </summary>
        /// <param name="action">MasterDetailAction des Parameter.</param>
        /// <remarks>Diese Methode kann überschrieben werden.</remarks>
        /// <returns>True, wenn das Commando ausgeführt werden kann.</returns>
        protected virtual bool OnCanMasterDetailCommandExecute(TAction action)
        {
            return true;
        }

        /// <summary>
        /// Eine Methode der bei Ausführung des Kommandos MasterDetailCommand aufgerufen wird.
        /// </summary>
        /// <param name="action">MasterDetailAction des Parameter.</param>
        /// <remarks>Diese Methode kann überschrieben werden.</remarks>
        protected virtual void OnMasterDetailCommandExecute(TAction action)
        {
            // The default raises MasterDetailActionTriggered; an override that does not call the
            // base stops the event from firing.
            this.RaiseMasterDetailActionTriggered(action);
        }

        /// <summary>
        /// Prüft, ob das MasterDetail-Command ausgeführt werden kann.
        /// </summary>
        /// <param name="parameter">Parameter für den Command.</param>
        /// <returns>True, wenn das Commando ausgeführt werden kann.</returns>
        private bool CanMasterDetailCommandExecute(object parameter)
        {
            var result = false;
            // The parameter is matched by its string form, so both an enum value and its name as
            // text, for example from XAML, are accepted; a null or unparsable parameter leaves the
            // command disabled.
            if (parameter != null && Enum.TryParse(parameter.ToString(), out TAction action))
            {
                result = this.IsSelected && this.OnCanMasterDetailCommandExecute(action);
            }
            return result;
        }

        /// <summary>
        /// Das MasterDetailCommand Command
        /// </summary>
        /// <param name="parameter">Parameter für den Command.</param>
        private void MasterDetailCommandExecute(object parameter)
        {
            // An unparsable parameter is silently ignored rather than throwing.
            if (parameter != null && Enum.TryParse(parameter.ToString(), out TAction action))
            {
                this.OnMasterDetailCommandExecute(action);
            }
        }

        #endregion Methods
    }
}
