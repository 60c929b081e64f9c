using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VelleVan.Consts;
using FenraNo.StepMenu;

namespace SiCommonGUI.Controls.StepMenu {
    /// <summary>
    /// DynamicConfirmStepMenuAdapter base class.
    /// </summary>
    public abstract class SiCDynamicConfirmStepMenuAdapter : SiCStepMenuAdapterBase {
        /// <summary>
        /// Property ConfirmText
        /// </summary>
        public const string PropConfirmText = "ConfirmText";

        /// <summary>
        /// Property ConfirmIcon
        /// </summary>
        public const string PropConfirmIcon = "ConfirmIcon";

        /// <summary>
        /// Property DynamicUpperText
        /// </summary>
        public const string PropDynamicUpperText = "DynamicUpperText";

        /// <summary>
        /// Property DynamicUpperBrush
        /// </summary>
        public const string PropDynamicUpperBrush = "DynamicUpperBrush";

        /// <summary>
        /// Property DynamicBottomText
        /// </summary>
        public const string PropDynamicBottomText = "DynamicBottomText";

        /// <summary>
        /// Property DynamicBottomBrush
        /// </summary>
        public const string PropDynamicBottomBrush = "DynamicBottomBrush";

        private const string UpBottomGroupID = "DynamicUpBottom";
        private const string CountOverrideExceptionMessage = "The maximum count of confirm buttons is restricted by 2, if the orientation is set to vertical.";

        private readonly List<SiCDynamicConfirmButtonInformation> _availableConfirmButtons;

        /// <summary>
        /// YOffset DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty YOffsetProperty =
            DependencyProperty.Register("YOffset", typeof(double), typeof(SiCDynamicConfirmStepMenuAdapter), new FrameworkPropertyMetadata(-1d));

        /// <summary>
        /// ConfirmOrientation DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ConfirmOrientationProperty =
            DependencyProperty.Register("ConfirmOrientation", typeof(Orientation), typeof(SiCDynamicConfirmStepMenuAdapter), new FrameworkPropertyMetadata(Orientation.Horizontal));

        /// <summary>
        /// Gets or sets the y position offset.
        /// </summary>
        /// <value>
        /// The y position offset.
        /// </value>
        public double YOffset {
            get { return (double)GetValue(YOffsetProperty); }
            set { SetValue(YOffsetProperty, value); }
        }

        /// <summary>
        /// The desired orientation of the confirm element in the menu. As a maximum two elements are allowed, if the orientation is set to vertical.
        /// </summary>
        /// <value>
        /// Specifies the orientation.
        /// </value>
        public Orientation ConfirmOrientation {
            get { return (Orientation)GetValue(ConfirmOrientationProperty); }
            set { SetValue(ConfirmOrientationProperty, value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCDynamicConfirmStepMenuAdapter"/> class -- a base class for other step menu adapters.
        /// </summary>
        /// <param name="isPrimaryVisibility">Enables you to override <see cref="IsVisible"/> of the adapter after it is constructed, but before it creates its menu.
        /// This applies for menu operations (like <see cref="SiCStepMenuAdapterBase.CreateMenu"/> that happen later.</param>
        /// <param name="isStatebarVisibleOnCreate">Enables you to set whether the base adapter show the status bar when its menu is created.
        /// If this is <c>false</c>, the statusbar will show only when the menu is visible.</param>
        public SiCDynamicConfirmStepMenuAdapter(bool? isPrimaryVisibility = default, bool? isStatebarVisibleOnCreate = default)
            : base(isPrimaryVisibility, isStatebarVisibleOnCreate) {
            _availableConfirmButtons = new List<SiCDynamicConfirmButtonInformation>();
        }

        private void CreateConfirmItems(SiSMessageGUIMenuData menu, SiEMessageAction action) {
            int visibleConfirmButtonCount = 0;
            foreach (SiCDynamicConfirmButtonInformation currentConfirmButton in _availableConfirmButtons) {
                if (currentConfirmButton.IsVisible) {
                    visibleConfirmButtonCount++;
                }
            }

            // With no visible button nothing is added to the menu, so an adapter without confirm
            // buttons sends only its base items.
            if (visibleConfirmButtonCount > 0) {
                // The stacked pair is used only when exactly two buttons are visible in vertical
                // mode; the first list entry feeds the OK half and the second the cancel half, so
                // list order decides which button is upper and which is bottom.
                if (visibleConfirmButtonCount == 2 && ConfirmOrientation == Orientation.Vertical) {
                    menu.items.Add(
                        new SiSMenuItem {
                            eMsgAction = action,
                            m_sGroupID = UpBottomGroupID,
                            eMenuItemFunction = SiEMenuItemFunction.ConfirmUpAndBottom,
                            isConfirmOkEnabled = _availableConfirmButtons[0].IsEnabled,
                            isConfirmCancelEnabled = _availableConfirmButtons[1].IsEnabled
                        });
                } else {
                    // Each visible button becomes its own item whose group ID is its text, so two
                    // buttons with the same text share one group and the press lookup by text
                    // always resolves to the first of them.
                    foreach (SiCDynamicConfirmButtonInformation currentButtonInformation in _availableConfirmButtons) {
                        if (currentButtonInformation.IsVisible) {
                            menu.items.Add(
                                new SiSMenuItem {
                                    eMsgAction = action,
                                    m_sGroupID = currentButtonInformation.Text,
                                    eMenuItemFunction = SiEMenuItemFunction.Confirm,
                                    isEnabled = currentButtonInformation.IsEnabled,
                                    isVisible = currentButtonInformation.IsVisible
                                });
                        }
                    }
                }
            }
        }

        private void OnIsConfirmItemVisibleChanged() {
            // Visibility changes alter the number and kind of items, so the whole menu is rebuilt
            // instead of only updating items, unless the menu is locked.
            if (!LockMenu) {
                ReCreateMenu();
            }
        }

        private void OnIsConfirmItemEnabledChanged() {
            // Enabled state changes only the existing items, so an UPDATE_ITEM message is enough;
            // nothing is sent while the adapter is hidden.
            if (IsVisible) {
                SiSMessageGUIMenuData menu = CreateMenuData(SiEMessageAction.Config);
                CreateConfirmItems(menu, SiEMessageAction.UPDATE_ITEM);
                SendToMenuManager(menu, null);
            }
        }

        private void RefreshStepMenuModel(SiCStepMenuModel stepMenuModel) {
            if (stepMenuModel != null) {
                foreach (SiCStepMenuItemProxy currentStepMenuItemProxy in stepMenuModel.Items) {
                    if (!string.IsNullOrWhiteSpace(currentStepMenuItemProxy.Group)) {
                        if (currentStepMenuItemProxy.ExData == null) {
                            currentStepMenuItemProxy.ExData = new ExpandoObject();
                        }

                        IDictionary<string, object> dynObject = currentStepMenuItemProxy.ExData;
                        // Only the pair item uses this group ID, and it always takes the first two
                        // buttons of the list whether or not they are visible.
                        if (currentStepMenuItemProxy.Group.Equals(UpBottomGroupID)) {
                            // Each refresh overwrites any values set by an earlier refresh; the
                            // pair group assumes at least two buttons are in the list.
                            dynObject[PropDynamicUpperText] = _availableConfirmButtons[0].Text;
                            dynObject[PropDynamicUpperBrush] = new ImageBrush(_availableConfirmButtons[0].Icon);
                            dynObject[PropDynamicBottomText] = _availableConfirmButtons[1].Text;
                            dynObject[PropDynamicBottomBrush] = new ImageBrush(_availableConfirmButtons[1].Icon);
                        } else {
                            // The group ID of a single confirm item is the button text, so the
                            // text is used to find the matching button again; items of other
                            // groups find nothing and get no confirm data.
                            SiCDynamicConfirmButtonInformation currentButtonInformation = FindButtonInformationByText(currentStepMenuItemProxy.Group);
                            if (currentButtonInformation != null) {
                                dynObject[PropConfirmText] = currentButtonInformation.Text;
                                dynObject[PropConfirmIcon] = currentButtonInformation.Icon;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the <see cref="SiCDynamicConfirmButtonInformation"/> via its text.
        /// </summary>
        /// <param name="text">The text that the searched <see cref="SiCDynamicConfirmButtonInformation"/> contains.</param>
        /// <returns>Found <see cref="SiCDynamicConfirmButtonInformation"/> via its text.</returns>
        protected SiCDynamicConfirmButtonInformation FindButtonInformationByText(string text) {
            // A blank search text never matches, so buttons with empty text cannot be found by
            // text.
            return _availableConfirmButtons.Find(currentButtonInformation => !string.IsNullOrWhiteSpace(text) && text.Equals(currentButtonInformation.Text));
        }

        /// <summary>
        /// Finds the <see cref="SiCDynamicConfirmButtonInformation"/> via its id.
        /// </summary>
        /// <param name="id">The id that the searched <see cref="SiCDynamicConfirmButtonInformation"/> contains.</param>
        /// <returns>Found <see cref="SiCDynamicConfirmButtonInformation"/> via its id.</returns>
        protected SiCDynamicConfirmButtonInformation FindButtonInformationByID(string id) {
            // A blank id never matches, so buttons with empty id cannot be found by id.
            return _availableConfirmButtons.Find(currentButtonInformation => !string.IsNullOrWhiteSpace(id) && id.Equals(currentButtonInformation.ID));
        }

        /// <summary>
        /// Adds a confirm item to the menu.
        /// </summary>
        /// <param name="currentButtonInformation">The item that should be added to the menu.</param>
        public void AddConfirmItem(SiCDynamicConfirmButtonInformation currentButtonInformation) {
            // A null argument is ignored without error, unlike the text and icon overload which
            // always creates a button.
            if (currentButtonInformation != null) {
                // The vertical layout can show at most two buttons, so a third add is rejected
                // before the handler is attached or the list changes; switching orientation later
                // is not checked here.
                if (ConfirmOrientation == Orientation.Horizontal || (ConfirmOrientation == Orientation.Vertical && _availableConfirmButtons.Count < 2)) {
                    currentButtonInformation.PropertyChanged += new PropertyChangedEventHandler(ButtonInformation_PropertyChanged);
                    _availableConfirmButtons.Add(currentButtonInformation);
                    UpdateMenu();
                } else {
                    throw new Exception(CountOverrideExceptionMessage);
                }
            }
        }

        /// <summary>
        /// Adds a confirm item to the menu.
        /// </summary>
        /// <param name="text">The text that is shown in the menu.</param>
        /// <param name="icon">The icon that is shown in the menu.</param>
        /// <returns>Created <see cref="SiCDynamicConfirmButtonInformation"/>.</returns>
        public SiCDynamicConfirmButtonInformation AddConfirmItem(string text, ImageSource icon) {
            SiCDynamicConfirmButtonInformation addedConfirmButton = null;
            // Same count rule as the other overload; on rejection nothing is created and the
            // exception is thrown instead of returning null.
            if (ConfirmOrientation == Orientation.Horizontal || (ConfirmOrientation == Orientation.Vertical && _availableConfirmButtons.Count < 2)) {
                addedConfirmButton = new SiCDynamicConfirmButtonInformation(text, icon);
                addedConfirmButton.PropertyChanged += new PropertyChangedEventHandler(ButtonInformation_PropertyChanged);
                _availableConfirmButtons.Add(addedConfirmButton);
                UpdateMenu();
            } else {
                throw new Exception(CountOverrideExceptionMessage);
            }

            return addedConfirmButton;
        }

        /// <summary>
        /// Raised by the Base Logic when the menu has been sent to the MenuManager
        /// to be deleted.
        /// The code can committ any open transaction.
        /// </summary>
        protected override void OnMenuDeleted() {
            // Handlers are detached so changes to a button no longer trigger menu updates once the
            // menu is deleted; OnMenuCreated attaches them again.
            foreach (SiCDynamicConfirmButtonInformation currentButtonInformation in _availableConfirmButtons) {
                currentButtonInformation.PropertyChanged -= new PropertyChangedEventHandler(ButtonInformation_PropertyChanged);
            }
        }

        /// <summary>
        /// Raised by the Base Logic when the menu has been sent to the menu Manager
        /// by <see cref="CreateMenu"/>.
        /// </summary>
        protected override void OnMenuCreated(SiCStepMenuModel stepMenuProxy, SiSMessageGUIMenuData menu) {
            foreach (SiCDynamicConfirmButtonInformation currentButtonInformation in _availableConfirmButtons) {
                // Removing before adding keeps exactly one subscription per button, even when the
                // menu is created again after buttons were already wired in the add methods.
                currentButtonInformation.PropertyChanged -= new PropertyChangedEventHandler(ButtonInformation_PropertyChanged);
                currentButtonInformation.PropertyChanged += new PropertyChangedEventHandler(ButtonInformation_PropertyChanged);
            }

            if (stepMenuProxy != null) {
                RefreshStepMenuModel(stepMenuProxy);
                // The default of -1 means no offset is applied; any value of zero or more is used
                // as the bottom margin, for example 40 gives Thickness(0, 0, 0, 40).
                if (YOffset >= 0) {
                    stepMenuProxy.PositionOffset = new Thickness(0, 0, 0, YOffset);
                }
            }
        }

        /// <summary>
        /// Allows the specialization of the priority.
        /// </summary>
        /// <returns>Desired priority.</returns>
        protected override SiEStepMenuPriorities GetPriorityOverride() {
            // Menus from this adapter always use the user request priority.
            return SiEStepMenuPriorities.UserRequest;
        }

        /// <summary>
        /// Raised by the Base Logic when the menu has been sent to the menu Manager
        /// by <see cref="UpdateMenu"/>.
        /// </summary>
        protected override void OnMenuUpdated(SiCStepMenuModel stepMenuProxy, SiSMessageGUIMenuData menu) {
            RefreshStepMenuModel(stepMenuProxy);
        }

        /// <summary>
        /// Extends the menu data with the confirm elements.
        /// </summary>
        /// <param name="menu">The actual MenuData.</param>
        /// <param name="itemAction">The actual action that will be send to the menu.</param>
        protected override void CreateAndUpdateMenuOverride(SiSMessageGUIMenuData menu, SiEMessageAction itemAction) {
            CreateConfirmItems(menu, itemAction);
        }

        /// <summary>
        /// Resolves the executed confirm element and forwards it.
        /// </summary>
        /// <param name="key">key of the MenuItem.</param>
        /// <param name="item">The MenuItem.</param>
        /// <param name="itemCommand">Value of the MenuItemCommand.</param>
        /// <param name="itemFunction">Value of the MenuItemFunction.</param>
        protected sealed override void OnExecute(SiCMenuKey key, SiCStepMenuItemProxy<SiEMenuItemFunction> item, SiEMenuItemCommand itemCommand, SiEMenuItemFunction itemFunction) {
            // Items without ExData were not refreshed as confirm items and are not forwarded to
            // derived screens.
            if (item.ExData != null) {
                SiCDynamicConfirmButtonInformation currentDynamicConfirmButtonInformation = null;
                if (ConfirmOrientation == Orientation.Horizontal) {
                    IDictionary<string, object> dynObject = item.ExData;
                    // Horizontal items carry the button text in ExData under PropConfirmText; the
                    // items without that key find no button and are not forwarded.
                    dynObject.TryGetValue(PropConfirmText, out object text);
                    string textAsString = text as string;
                    if (!string.IsNullOrWhiteSpace(textAsString)) {
                        currentDynamicConfirmButtonInformation = FindButtonInformationByText(textAsString);
                    }
                } else if (itemCommand == SiEMenuItemCommand.ConfirmOk) {
                    // Vertical mode maps the stacked pair by position: ConfirmOk is always the
                    // first added button and ConfirmCancel the second, matching the order used
                    // when the pair item and its texts were built.
                    currentDynamicConfirmButtonInformation = _availableConfirmButtons[0];
                } else if (itemCommand == SiEMenuItemCommand.ConfirmCancel) {
                    currentDynamicConfirmButtonInformation = _availableConfirmButtons[1];
                }

                if (currentDynamicConfirmButtonInformation != null) {
                    OnExecute(currentDynamicConfirmButtonInformation);
                }
            }
        }

        /// <summary>
        /// Raised by the Base Logic when one of the elements of the menu was executed.
        /// </summary>
        protected virtual void OnExecute(SiCDynamicConfirmButtonInformation currentDynamicConfirmButtonInformation) {
        }

        private void ButtonInformation_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // A visibility change rebuilds the menu; any other property change sends a menu update.
            if (e.PropertyName == nameof(SiCDynamicConfirmButtonInformation.IsVisible)) {
                OnIsConfirmItemVisibleChanged();
            } else {
                UpdateMenu();
            }
        }
    }
}
