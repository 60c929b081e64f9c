using System.Linq;
using VelleVan.Consts;

using SiCommonGUI.ViewModel.SidePanel.Adapters;
using System;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
	/// <summary>
	/// Repräsentiert eine Darstellungseinheit in der <see cref="SidePanelForegroundView"/> in Form einer gruppierten Liste im Style eines <see cref="System.Windows.Controls.ItemsControl"/>.
	/// </summary>
	public class SiCIndicationsGroupViewModel : SiCGroupViewModel
	{
		/// <summary>
		/// Element zur Kennzeichnung der Liste.
		/// </summary>
		public SiCHeaderViewModel Header
		{
			get
			{
				// Uses the base visibility check because the override here excludes headers, which
				// would always leave this null.
				var result = AllItems.OfType<SiCHeaderViewModel>().Where(itemVM => base.IsVisibleItem(itemVM)).FirstOrDefault();
				return result;
			}
		}

		/// <summary>
		/// Kennzeichnung, ob die Liste grundsätzlich Aktivierung unterstützt.
		/// </summary>
		public bool IsEnabled
		{
			get
			{
				// True if at least one visible item's adapter is enabled; an empty group is
				// disabled.
				return VisibleItemsView.OfType<SiCSidePanelItemViewModel>().Any(itemVM => itemVM.Adapter.IsEnabled);
			}
		}

		/// <summary>
		/// Kennzeichnung, ob es eine Auswahl gibt.
		/// </summary>
		public bool HasOtherChoices
		{
			get 
			{
				// Each combo box counts as its number of entries instead of one; example: 2 plain
				// items plus one combo box with 3 entries gives 2 + 3 = 5, more than 1, so there
				// are choices.
				int itemsCount = VisibleItemsView.OfType<SiCSidePanelItemViewModel>().Count();
				var comboBoxes = VisibleItemsView.OfType<SiCComboBoxViewModel>();
				var comboBoxesCount = comboBoxes.Count();
				// Starting at 1 and subtracting 1 per combo box cancels the combo boxes once:
				// itemsCount minus combo boxes plus entries, plus one if any combo box exists.
				int choicesCount = comboBoxesCount>0 ? 1 : 0;
				foreach (var comboBox in comboBoxes)
				{
					choicesCount--;
					foreach (var comboBoxItem in comboBox.Provider.ItemsView)
					{
						choicesCount++;
					}
				}


				return ((itemsCount - comboBoxesCount + choicesCount) > 1);
			}
		}

        /// <summary>
        /// Kennzeichnung, ob die Elemente der Gruppe zusammengefasst werden können.
        /// </summary>
        public bool CanCollapseToSelection
        {
            get
            {
                return AllItems.Any(itemVM => itemVM.Adapter.CanGroupCollapseToSelection);
            }
        }

		/// <summary>
		/// Konstruktor des <see cref="SiCIndicationsGroupViewModel"/>.
		/// </summary>
		/// <param name="groupId">ID der Gruppe</param>
		public SiCIndicationsGroupViewModel(string groupId) : base(groupId)
		{

		}

		/// <inheritdoc />
		public override void Update(SiSListItemInfoBase updateInfo)
		{
			base.Update(updateInfo);
		}

		/// <inheritdoc />
		public override void ListUpdateCompleted()
		{
			base.ListUpdateCompleted();

			OnPropertyChanged("Header");
			OnPropertyChanged("IsEnabled");
			OnPropertyChanged("HasOtherChoices");
			OnPropertyChanged("CanCollapseToSelection");
		}

		/// <inheritdoc />
		protected override bool IsVisibleItem(SiCSidePanelItemViewModel itemVM)
		{
			// Headers are shown through the Header property and kept out of the visible item list.
			return base.IsVisibleItem(itemVM) && !(itemVM is SiCHeaderViewModel);
		}

		/// <inheritdoc />
		protected override bool IsValidSelectedItem(SiCSidePanelItemViewModel itemVM)
		{
			var result = base.IsValidSelectedItem(itemVM);

			// im Falle einer Blockauswahl darf keiner der Blöcke in der SidePanelForeViewGroup aktuell ausgewählt werden
			// das ist ggf. nötig, damit die Combobox die Callback für eine Item-Auswahl wieder aufrufen kann
			var isBlockItem = ((itemVM.GroupSelectionItem != null) &&
				((itemVM.GroupSelectionItem.Adapter is SiCBlockCompanyInfoAdapterViewModel) ||
				(itemVM.GroupSelectionItem.Adapter is SiCTiBaseCompanyInfoAdapterViewModel) ||
                    itemVM.GroupSelectionItem is SiCCheckBoxViewModel));

			return result && !isBlockItem;
		}

		/// <summary>
		/// Logik, die entscheidet, ob der ExpandCommand ausgeführt werden kann.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		protected override bool CanExecuteExpandCommand(object obj)
		{
			// Expansion is only possible once an item is selected.
			return HasSelectedItem;
		}
	}
}
