/*
 * Base view model for a system menu entry and its sub menu. Subclasses supply the label, icon,
 * shortcut, the response to a click and the rule that matches an update to an item. Sub items are
 * kept in an observable collection seen through a ListCollectionView, and Update applies insert,
 * modify and delete actions to that collection. The constructor subscribes to culture changes so
 * the label is refreshed, and Cleanup removes that subscription.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using FenraNo;
using FenraNo.Commands;
using FenraNo.Manager;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.SidePanel;

namespace SiCommonGUI.ViewModel.SystemMenu
{
    public abstract class SiCSystemMenuItemViewModel : SiCListItemInfoViewModel<SiSSystemMenuItemInfo>
    {
        /// <summary>
        /// Built over _subMenuItems in the constructor; bindings read the sub items through this
        /// view.
        /// </summary>
        private ListCollectionView _subMenuItemsView;

        public ICollectionView SubMenuItemsView
        {
            get { return _subMenuItemsView; }
        }

        public virtual string TextLabel
        {
            get { return String.Empty; }
        }

        public virtual ImageSource Icon
        {
            get { return null; }
        }

        private ICommand _clickCommand;

        public ICommand ClickCommand
        {
            get
            {
                // Created on first access and reused afterwards; it can execute only while
                // IsEnabled is true.
                if (_clickCommand == null)
                {
                    _clickCommand = new SiCRelayCommand(ExecuteClickCommand, CanExecuteClickCommand);
                }

                return _clickCommand;
            }
        }

        public virtual SiCKeyGesture Shortcut
        {
            get { return null; }
        }

        protected abstract void SendResponse();
        public abstract bool DoesInfoMatch(SiSSystemMenuItemInfo systemMenuInfo);

        /// <summary>
        /// Initialised at its declaration so it already exists when the constructor builds the view
        /// over it.
        /// </summary>
        private ObservableCollection<SiCSystemMenuItemViewModel> _subMenuItems = new ObservableCollection<SiCSystemMenuItemViewModel>();

        public SiCSystemMenuItemViewModel(SiSSystemMenuItemInfo itemInfo) : base(itemInfo)
        {
            _subMenuItemsView = new ListCollectionView(_subMenuItems);
            // Gives the helper a filter that keeps visible items, the IsVisible property name and
            // SortIndex as the sort property.
            SiCSidePanelHelper.InitializeCollectionView<SiCSystemMenuItemViewModel>(_subMenuItemsView, systemMenuItemVM => systemMenuItemVM.IsVisible, new[] { "IsVisible" }, new string[] { "SortIndex" });
            SiCLanguageManager.CultureChanged += HandleCultureChanged;
        }

        private void HandleCultureChanged(object sender, CultureChangeEventArgs e)
        {
            // The label may be localized, so a culture change prompts bindings to read it again.
            OnPropertyChanged("TextLabel");
        }

        private void ExecuteClickCommand(object argument)
        {
            SendResponse();
        }

        private bool CanExecuteClickCommand(object argument)
        {
            return IsEnabled;
        }

        public override void Update(SiSSystemMenuItemInfo updateInfo)
        {
            base.Update(updateInfo);

            // A changed enabled state asks WPF to query CanExecute again, so the click command
            // follows IsEnabled.
            if (updateInfo.isEnabled != null)
            {
                CommandManager.InvalidateRequerySuggested();
            }

            if ((updateInfo.m_aSubMenuItems != null) && updateInfo.m_aSubMenuItems.Any())
            {
                // Sub item updates are applied in order. eInsert appends a view model created by
                // the system menu manager, while eModify and eDelete act on the existing item that
                // the manager matches. Any other action leaves the collection untouched.
                foreach (var subMenuItemUpdateInfo in updateInfo.m_aSubMenuItems)
                {
                    var msgAction = subMenuItemUpdateInfo.eMsgAction;
                    switch (msgAction)
                    {
                        case SiEMessageAction.eInsert:
                        {
                            var subMenuItemVM = SiCSystemMenuManager.CreateSystemMenuItemVM(subMenuItemUpdateInfo);
                            _subMenuItems.Add(subMenuItemVM);
                            break;
                        }

                        case SiEMessageAction.eModify:
                        {
                            var itemVM = SiCSystemMenuManager.GetMatchingItemVM(subMenuItemUpdateInfo, _subMenuItems);
                            itemVM.Update(subMenuItemUpdateInfo);
                            break;
                        }

                        case SiEMessageAction.eDelete:
                        {
                            var itemVM = SiCSystemMenuManager.GetMatchingItemVM(subMenuItemUpdateInfo, _subMenuItems);
                            _subMenuItems.Remove(itemVM);
                            break;
                        }
                    }
                }
            }
        }

        public virtual void Cleanup()
        {
            // Without this, the handler stays attached to CultureChanged after the item is
            // discarded.
            SiCLanguageManager.CultureChanged -= HandleCultureChanged;
        }
    }
}
