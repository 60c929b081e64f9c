using System.Windows;
using System.Windows.Data;

using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.ViewModel.Data;

using FenraNo.SelectionList;

namespace SiCommonGUI
{
    /// <summary>
    /// SelectionListModel für Eingabe von Magazindaten
    /// </summary>
    public class SiCDMUMagazinDataInputModel : SiCSelectionListModel<VelleVan.Consts.SiSDMUMagazineType>
	{
        private readonly ListCollectionView _viewCollection;

        /// <summary>
        /// Die 'ListCollectionView', die auf eventuelle Änderungen in der Liste reagiert.
        /// </summary>
        public ListCollectionView ViewCollection => _viewCollection;
        #region DependencyProperty

		/// <summary>
		/// Die aktuell ausgewählte Verläufe.
		/// </summary>
		public static readonly DependencyProperty DataItemProperty = DependencyProperty.Register("DataItem", 
						typeof(SiCDMUMagazineTypeViewModel), typeof(SiCDMUMagazinDataInputModel));
		/// <summary>
		/// Ruft das Datenelement ab von ListBoxElement oder legt dieses fest
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description( "Das Datenelement" )]
		public SiCDMUMagazineTypeViewModel DataItem
		{
			get => (SiCDMUMagazineTypeViewModel)GetValue(DataItemProperty);
			set => SetValue(DataItemProperty, value);
		}
        /// <summary>
        /// true wenn medas auf OK geht.
        /// </summary>
        public static readonly DependencyProperty OKEnableProperty = DependencyProperty.Register("OKEnable",
                                        typeof(bool), typeof(SiCDMUMagazinDataInputModel),
                                        new FrameworkPropertyMetadata(default(bool)));

         /// <summary>
         /// Zeigt an ob die OK-Button ausgeführt werden kann 
         /// false -> SIDaemon erwartet eine Eingabe z.B. ein Text
         /// true -> es wurde z.B. ein Text eingegeben
         /// </summary>
         [System.ComponentModel.Browsable(true)]
         [System.ComponentModel.Category("Evvovik")]
         [System.ComponentModel.Description( "ok button aktiv?" )]
         public bool OKEnable
         {
             get => (bool)GetValue(OKEnableProperty);
             set => SetValue(OKEnableProperty, value);
         }
        
        #endregion


        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SiCDMUMagazinDataInputModel"/>-Klasse.
        /// Standard Constructor
        /// </summary>
        public SiCDMUMagazinDataInputModel()
        {
            // The view is built once over Items, so it follows later changes to that same
            // collection.
            _viewCollection = new ListCollectionView( Items );
        }

		/// <summary>
		/// OnItemAdded-Handler:
        /// Es wird *immer* nur ein Eintrag hinzugefügt da es nur ein Element gibt welches 
        /// im SiDaemon bearbeitet wird. 
        /// -> nur ein Eintrag möglich
		/// </summary>
		/// <param name="info">Das zuzufügende Informationselement.</param>
		/// <param name="itemModel">Das zugehörige, neu-erstellte ItemModel.</param>
		protected override void OnItemAdded( VelleVan.Consts.SiSDMUMagazineType info, SiISelectionListItem itemModel )
		{
            // The base call must run first so that Items[0] exists.
            base.OnItemAdded( info, itemModel );

            // The list holds only one entry, so the first item is the current one. SetCurrentValue
            // keeps any binding on DataItem in place.
            this.SetCurrentValue(DataItemProperty, Items[0]); 
			// Called after DataItem is set so the OK state is read from the new item.
			SetOKStatus();
		}

		/// <summary>
		/// OnItemUpdated-Handler.
		/// </summary>
		/// <param name="info">Das aktualisierte Informationselement.</param>
		/// <param name="itemModel">Das zugehörige ItemModel.</param>
		protected override void OnItemUpdated( VelleVan.Consts.SiSDMUMagazineType info, SiISelectionListItem itemModel )
		{
			base.OnItemUpdated(info, itemModel);
			// Re-assigned after the update so bindings see the current first item.
			SetCurrentValue( DataItemProperty, Items[0] );
			SetOKStatus();
        }

		/// <summary>
		/// OnItemRemoved-Handler.
		/// </summary>
		/// <param name="info">Das entfernte Informationselement.</param>
		/// <param name="itemModel">Das zugehörige ItemModel.</param>
		protected override void OnItemRemoved(VelleVan.Consts.SiSDMUMagazineType info, SiISelectionListItem itemModel)
		{
			SetCurrentValue(DataItemProperty, null);
			SetOKStatus();
			// With DataItem null and disable false, SetOKStatus changes nothing, so OK is cleared
			// here explicitly.
			this.SetCurrentValue(OKEnableProperty, false);
		}

		/// <summary>
		/// OnItemsCleared-Handler.
		/// </summary>
		protected override void OnItemsCleared()
		{
			base.OnItemsCleared();

			SetCurrentValue(DataItemProperty, null);
			this.SetCurrentValue(OKEnableProperty, false);
		}

		/// <summary>
		/// Setzt OK Status wenn ein Datenelement existiert und Enabled ist.
		/// </summary>
		public void SetOKStatus(bool disable = false)
        {
			// disable true forces false. With no item and disable false, OKEnable keeps its
			// previous value.
			if (DataItem is not null && !disable)
			{
				var okCoolant = DataItem.OKButton;
				if (okCoolant is not null)
				{
					// isEnabled must have a value here; Value on an empty nullable throws.
					SetCurrentValue(OKEnableProperty, okCoolant.isEnabled.Value);
				}
			}
			else
			{
				if (disable)
				{
					this.SetCurrentValue(OKEnableProperty, false);
				}
			}

		}

		/// <summary>
		/// Erstellt das dazugehörige ItemModel für das Informationselement.
		/// </summary>
		/// <param name="info">Das Informationselement für das das ItemModel erstellt werden soll.</param>
		/// <returns>Das neu erstellte ItemModel.</returns>
		protected override SiISelectionListItem CreateItemModel(VelleVan.Consts.SiSDMUMagazineType info)
        {
            // info is not read here.
            SiCDMUMagazineTypeViewModel retVal = new();
			return retVal;
		}
		/// <summary>
		/// Sucht zum gegeben Informationselement das zugehörige ItemModel.
		/// </summary>
		/// <param name="info">Das Informationselement.</param>
		/// <returns>Das zugehörige ItemModel.</returns>
		protected override SiISelectionListItem GetItemModel(VelleVan.Consts.SiSDMUMagazineType info)
		{
			// Returns null when no item matches info.
			var _comparer = new SiCDMUMagazinDataComparer();
			foreach ( SiCDMUMagazineTypeViewModel item in Items)
			{
				if (_comparer.Compare(item, info) == true)
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// Gibt an, dass dieser SelectionList nicht auf dem Crystall-Layer gezeichnet werden sollte.
		/// </summary>
		public override bool ShowOnCrystalLayer() { return false; }
	}
}
