/*
 * Tile control for selection-list items that can show a checkbox or a radio button, and that turns
 * a checkbox click into a selection-list message. A per-instance CheckBoxClickCommand is bound in
 * the constructor. Its handlers resolve the clicked ListViewItem's SiISelectionListItem and pass
 * it to OnCheckBoxClicked, which fills a message through a response builder and sends the
 * requested check state. OnApplyTemplate widens the text block for transfer-material lists, and a
 * plain item click toggles IsChecked locally for block-info items before the base handling runs.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

using VelleVan.Consts;
using VelleVan.Services.ApplicationGateway;

using SiCommonGUI.ViewModel.Data;

using FenraNo.Base;
using FenraNo.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCTilePresenterItemControlWithCheckbox : SiCTilePresenterItemControl
    {
        #region Dependency Properties

        /// <summary>
        /// Zeigt die Checkbox an bzw. nicht an
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Zeigt die Checkbox an")]
        public bool ShowCheckbox
        {
            get { return (bool)GetValue(ShowCheckboxProperty); }
            set { SetValue(ShowCheckboxProperty, value); }
        }

        public static readonly DependencyProperty ShowCheckboxProperty = DependencyProperty.Register(
            "ShowCheckbox", typeof(bool), typeof(SiCTilePresenterItemControlWithCheckbox),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Zeigt den RadioButton an bzw. nicht an
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Zeigt den RadioButton an")]
        public bool ShowRadioButton
        {
            get { return (bool)GetValue(ShowRadioButtonProperty); }
            set { SetValue(ShowRadioButtonProperty, value); }
        }

        public static readonly DependencyProperty ShowRadioButtonProperty = DependencyProperty.Register(
            "ShowRadioButton", typeof(bool), typeof(SiCTilePresenterItemControlWithCheckbox),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Zeigt die Checkbox, sofern eingeschaltet, nach Aufruf an bzw nicht an
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Zeigt ob die Checkbox ausgewählt ist")]
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        private static void IsCheckedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
            "IsChecked", typeof(bool), typeof(SiCTilePresenterItemControlWithCheckbox),
            new FrameworkPropertyMetadata(false, IsCheckedChanged));

        /// <summary>
        /// Maximale Breite des TextBlocks unterhalb des Icons
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Maximale Breite der SiCTextBlocks unterhalb des Icons")]
        public int MaxTextBlockWidth
        {
            get { return (int)GetValue(MaxTextBlockWidthProperty); }
            set { SetValue(MaxTextBlockWidthProperty, value); }
        }

        /// <summary>
        /// The default text width is 120; OnApplyTemplate raises it to 170 for transfer-material
        /// lists.
        /// </summary>
        public static readonly DependencyProperty MaxTextBlockWidthProperty = DependencyProperty.Register(
            "MaxTextBlockWidth", typeof(int), typeof(SiCTilePresenterItemControlWithCheckbox),
            new FrameworkPropertyMetadata(120));

        #endregion Dependency Properties

        static SiCTilePresenterItemControlWithCheckbox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTilePresenterItemControlWithCheckbox), new FrameworkPropertyMetadata(typeof(SiCTilePresenterItemControlWithCheckbox)));
        }

        #region Commands

        /// <summary>
        /// A readonly instance field, so each tile creates its own command object rather than
        /// sharing a static one. The owner type is given as SiCTilePresenterControl.
        /// </summary>
        readonly RoutedUICommand _checkBoxCommand = new RoutedUICommand("CheckBoxClickCommand", "CheckBoxClickCommand", typeof(SiCTilePresenterControl));

        public RoutedUICommand CheckBoxClickCommand => _checkBoxCommand;

        #endregion


        public SiCTilePresenterItemControlWithCheckbox()
        {
            // The binding attaches both handlers to this control, so the command is handled when
            // raised from an element inside it.
            CommandBindings.Add(new CommandBinding(CheckBoxClickCommand, DoCheckBoxClickCommand, CanDoCheckBoxCommand));
        }

        /// <summary>
        /// Determines whether the checkbox command can run
        /// </summary>
        private void CanDoCheckBoxCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // CanExecute is left unset unless the sender is a ListViewItem holding a
            // SiISelectionListItem; in that case it follows the item's IsEnabled.
            if (!(sender is System.Windows.Controls.ListViewItem item))
                return;

            if (!(item.DataContext is SiISelectionListItem sItem))
                return;

            e.CanExecute = sItem.IsEnabled;
        }

        /// <summary>
        /// Command start if IsChecked changes
        /// </summary>
        private void DoCheckBoxClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (!(sender is System.Windows.Controls.ListViewItem item))
                return;

            if (!(item.DataContext is SiISelectionListItem sItem))
                return;

            // A checkbox click is always passed on with the click type eInvokeService.
            OnCheckBoxClicked(sItem, SiESelectionClickType.eInvokeService);
        }


        protected virtual void OnCheckBoxClicked(SiISelectionListItem item, SiESelectionClickType clickType)
        {
            if (item == null)
                return;

            // The message starts with only the selection-list key; the response builder fills in
            // the item-specific parts.
            var messageData = new SiSMessageWFASelectionListData { selectionListKey = this.SelectionListKey };

            var responseBuilder = SiCItemViewModelResponseFactory.CreateResponseBuilder(item);
            if (responseBuilder != null)
            {
                // Nothing is sent if the factory has no builder for the item, if the builder
                // returns false, or if the item is none of the three handled view-model types.
                if (responseBuilder.BuildResponseMessage(item, ref messageData))
                    if (item is SiCMaterialViewModel materialViewModel)
                    {
                        // The flag carries the requested state, the inverse of the current one: a
                        // material with IsChecked false is sent with m_tsIsChecked true. The view
                        // model itself is not toggled here.
                        messageData.m_Material.m_tsIsChecked = !materialViewModel.IsChecked;
                        SiCSelectionListManager.Instance.Send(messageData);
                    }
                    else if (item is SiCBlockCompanyInfoViewModel blockCompanyInfoViewModel)
                    {
                        messageData.m_BlockCompanyInfo.m_tsIsChecked = !blockCompanyInfoViewModel.IsChecked;
                        SiCSelectionListManager.Instance.Send(messageData);
                    }
                    else if (item is SiCBlockInfoViewModel blockInfoViewModel)
                    {
                        messageData.m_BlockInfo.m_tsIsChecked = !blockInfoViewModel.IsChecked;
                        SiCSelectionListManager.Instance.Send(messageData);
                    }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Depends on DataContext being set by the time the template is applied; otherwise the
            // width is left unchanged.
            if (DataContext is SiISelectionListItem model)
            {
                if (model.Parent is SiCTilePresenterModel parentModel)
                {
                    SiESelectionTarget target = parentModel.SelectionListTarget;
                    // The width changes only when the parent's target is a result- or
                    // transfer-material list and its GuiElementKey resolves to eTransferMaterials.
                    // A null key or any other combination keeps the current width.
                    if (target == SiESelectionTarget.eResultMaterials || target == SiESelectionTarget.eTransferMaterials)
                    {
                        if (parentModel.GuiElementKey != null)
                        {
                            SiESelectionTarget eTarget = parentModel.GuiElementKey.GetTarget();
                            if (eTarget == SiESelectionTarget.eTransferMaterials)
                                MaxTextBlockWidth = 170;
                        }
                    }
                }
            }

        }

        protected override void OnItemClicked(SiISelectionListItem item, SiESelectionClickType clickType)
        {
            // Unlike the checkbox path, a plain click on a block-info item flips its IsChecked
            // locally before the base handling runs. Other item types pass through unchanged.
            if (item is SiCBlockInfoViewModel blockInfoViewModel)
            {
                blockInfoViewModel.IsChecked = !blockInfoViewModel.IsChecked;
                item = blockInfoViewModel;
            }
            base.OnItemClicked(item, clickType);
        }


    }
}
