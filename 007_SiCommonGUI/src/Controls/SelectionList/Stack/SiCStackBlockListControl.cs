/*
 * Shows stack blocks held in a SiCStackBlockModel and turns the user's actions on them into
 * SiSMessageWFASelectionListData messages sent through SiCSelectionListManager.Instance. Routed UI
 * commands are bound to handlers when the control loads. Their CanExecute handlers check either
 * the model's IsEditing flag or the row view model passed as the command parameter. Their Execute
 * handlers build a message with PrepareMessage, set an action such as eANSWER, eREFUSE or
 * eCOMMAND, and send it. Text edits are debounced: the latest message is stored in _responseData
 * and a 350 ms DispatcherTimer sends it when it ticks, while blow-factor text that still ends or
 * starts with a separator waits for focus loss. The selection-list interface members forward to
 * StackBlockModel.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;

using VelleVan.Consts;
using System.Globalization;
using System.Windows.Threading;
using FenraNo.Collection;
using FenraNo.InputControls;
using SiCommonGUI.ViewModel.SidePanel;
using FenraNo.SelectionList;
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.Windows;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    public class SiCStackBlockListControl : Control, SiISelectionList, FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>, SiIMonolithicList, SiIOptionalInfoReceiver
    {
        #region Members

        /// <summary>
        /// Debounce timer, created on the first call to TimerSendData. Every text change restarts
        /// it, so only the edit made last within 350 ms reaches the manager.
        /// </summary>
        private DispatcherTimer _timerSendData;
        /// <summary>
        /// Message most recently built by DoTextChangedCommand and sent by TimerEnd when the timer
        /// ticks. It is not cleared after sending.
        /// </summary>
        private SiSMessageWFASelectionListData _responseData;

        #endregion

        #region Dependency Properties

        /// <summary>
        /// true when a new row is added or a new editing element
        /// deletion and new adding is not allowed 
        /// </summary>
        public static readonly DependencyProperty RowAddingAllowedProperty =
            DependencyProperty.Register("RowAddingAllowed", typeof(bool), typeof(SiCStackBlockListControl), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// is true when the grid should commit the changes during the EndEdit. Otherwise the changes will be reverted
        /// </summary>
        public static readonly DependencyProperty CommitOnEndEditProperty =
            DependencyProperty.Register("CommitOnEndEdit", typeof(bool), typeof(SiCStackBlockListControl), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Registered without default metadata, so its default is null. The instance constructor
        /// assigns a fresh model, and the command handlers below dereference StackBlockModel
        /// without a null check.
        /// </summary>
        public static readonly DependencyProperty StackBlockModelProperty =
            DependencyProperty.Register("StackBlockModel", typeof(SiCStackBlockModel), typeof(SiCStackBlockListControl));

        /// <summary>
        /// true when a new row is added or a new editing element
        /// deletion and new adding is not allowed 
        /// </summary>
        [Browsable(true), Category(@"Evvovik"), Description("ist true wenn eine Reihe hinzugefügt wurde")]
        public bool RowAddingAllowed
        {
            // Set to false when NewRow or ScanBlock starts and back to true on confirm or cancel.
            // Each handler in this class changes it with SetCurrentValue, so a binding set on the
            // property by a consumer is kept rather than replaced.
            get { return (bool)GetValue(RowAddingAllowedProperty); }
            set { SetValue(RowAddingAllowedProperty, value); }
        }

        /// <summary>
        /// is true when the grid should commit the changes during the EndEdit. Otherwise the changes will be reverted
        /// </summary>
        [Browsable(true), Category(@"Evvovik"), Description("Ist True, wenn das DataGrid im EndEdit die Aenderungen commiten soll. Ansonsten werden diese verworfen.")]
        public bool CommitOnEndEdit
        {
            // Stays true only between the two SetCurrentValue calls in DoButtoConfirmClickCommand,
            // which wrap the end of editing and the sending of the answer. Everywhere else it is
            // false.
            get { return (bool)GetValue(CommitOnEndEditProperty); }
            set { SetValue(CommitOnEndEditProperty, value); }
        }

        public SiCStackBlockModel StackBlockModel
        {
            get { return (SiCStackBlockModel)GetValue(StackBlockModelProperty); }
            set { SetValue(StackBlockModelProperty, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// The commands are per-instance objects exposed through read-only properties, so elements
        /// in the control template reach them through the owning control and not through a static
        /// member.
        /// </summary>
        private readonly RoutedUICommand _selectionCommand = new RoutedUICommand("SelectionCommand", "SelectionCommand", typeof(SiCStackBlockListControl));
        public RoutedUICommand SelectionCommand
        {
            get { return _selectionCommand; }
        }

        private readonly RoutedUICommand _doubleClickCommand = new RoutedUICommand("DoubleClickCommand", "DoubleClickCommand", typeof(SiCStackBlockListControl));
        public RoutedUICommand DoubleClickCommand
        {
            get { return _doubleClickCommand; }
        }

        private readonly RoutedUICommand _comboBoxSelectionCommand = new RoutedUICommand("ComboboxSelectionCommand", "ComboboxSelectionCommand", typeof(SiCStackBlockListControl));
        public RoutedUICommand ComboboxSelectionCommand
        {
            get { return _comboBoxSelectionCommand; }
        }

        private readonly RoutedUICommand _textChangedCommand = new RoutedUICommand("TextChangedCommand", "TextChangedCommand", typeof(SiCStackBlockListControl));
        public RoutedUICommand TextChangedCommand
        {
            get { return _textChangedCommand; }
        }

        private readonly RoutedUICommand _buttonClickCommand = new RoutedUICommand("ButtonClickCommand", "ButtonClickCommand", typeof(SiCStackBlockListControl));
        public RoutedUICommand ButtonClickCommand
        {
            get { return _buttonClickCommand; }
        }

        private readonly RoutedUICommand _buttonConfirmClickCommand = new RoutedUICommand("ButtonConfirmClickCommand", "ButtonConfirmClickCommand", typeof(SiCStackBlockListControl));
        public RoutedUICommand ButtonConfirmClickCommand
        {
            get { return _buttonConfirmClickCommand; }
        }

        private readonly RoutedUICommand _buttonCancelClickCommand = new RoutedUICommand("ButtonCancelClickCommand", "ButtonCancelClickCommand", typeof(SiCStackBlockListControl));
        public RoutedUICommand ButtonCancelClickCommand
        {
            get { return _buttonCancelClickCommand; }
        }

        private readonly RoutedUICommand _buttonEditClickCommand = new RoutedUICommand("ButtonEditClickCommand", "ButtonEditClickCommand", typeof(SiCStackBlockListControl));
        public RoutedUICommand ButtonEditClickCommand
        {
            get { return _buttonEditClickCommand; }
        }

        private readonly RoutedUICommand _buttonDeleteClickCommand = new RoutedUICommand("ButtonDeleteClickCommand", "ButtonDeleteClickCommand", typeof(SiCStackBlockListControl));
        public RoutedUICommand ButtonDeleteClickCommand
        {
            get { return _buttonDeleteClickCommand; }
        }

        private readonly RoutedUICommand _buttonScanQRCodeClickCommand = new RoutedUICommand("ScanQRCodeClickCommand", "ScanQRCodeClickCommand", typeof(SiCStackBlockListControl));
        public RoutedUICommand ButtonScanQRCodeClickCommand
        {
            get { return _buttonScanQRCodeClickCommand; }
        }

        private readonly RoutedUICommand _bannerClickCommand = new RoutedUICommand("BannerClickCommand", "BannerClickCommand", typeof(SiCStackBlockListControl));
        public RoutedUICommand BannerClickCommand
        {
            get { return _bannerClickCommand; }
        }

        private readonly RoutedUICommand _buttonArchiveClickCommand = new RoutedUICommand("ButtonArchiveClickCommand", "ButtonArchiveClickCommand", typeof(SiCStackBlockListControl));
        public RoutedUICommand ButtonArchiveClickCommand
        {
            get { return _buttonArchiveClickCommand; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Overriding the default style key makes WPF take this control's template from the theme
        /// style keyed by its own type. Without it the control would use the Control base style,
        /// and template parts such as the grid found by GetTemplateChild would not exist.
        /// </summary>
        static SiCStackBlockListControl()
        {
            // Allow the Look&Feel to be applied
            // ---------------------------------
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStackBlockListControl),
                    new FrameworkPropertyMetadata(typeof(SiCStackBlockListControl)));
        }

        /// <summary>
        /// The model is created before any handler can run. Command bindings are deferred to Loaded
        /// and taken down in Unloaded, so commands from the template are handled only while the
        /// control is in the visual tree.
        /// </summary>
        public SiCStackBlockListControl()
        {
            StackBlockModel = new SiCStackBlockModel();
            Loaded += SiCStackBlockListControl_Loaded;
            Unloaded +=SiCStackBlockListControl_Unloaded;
        }
        #endregion
        #region Loaded

        /// <summary>
        /// Mirrors the eleven bindings added in the Loaded handler, one for one, with the same
        /// commands and handlers.
        /// </summary>
        private void SiCStackBlockListControl_Unloaded(object sender, RoutedEventArgs e)
        {
            CommandBindings.Remove(new CommandBinding(SelectionCommand, DoSelectionCommand, CanDoClickCommand));
            CommandBindings.Remove(new CommandBinding(ButtonClickCommand, DoButtonClickCommand, CanDoButtonClickCommand));
            CommandBindings.Remove(new CommandBinding(ButtonConfirmClickCommand, DoButtoConfirmClickCommand, CanDoButtonComfirmClickCommand));
            CommandBindings.Remove(new CommandBinding(ButtonCancelClickCommand, DoButtoCancelClickCommand));
            CommandBindings.Remove(new CommandBinding(ButtonDeleteClickCommand, DoButtoDeleteClickCommand, CanDoButtonDeleteClickCommand));
            CommandBindings.Remove(new CommandBinding(ButtonEditClickCommand, DoButtonEditClickCommand, CanDoButtonEditClickCommand));
            CommandBindings.Remove(new CommandBinding(BannerClickCommand, DoBannerClickCommand, CanDoBannerClickCommand));
            CommandBindings.Remove(new CommandBinding(ComboboxSelectionCommand, DoComboboxSelectionCommand, CanDoComboboxSelectionCommand));
            CommandBindings.Remove(new CommandBinding(TextChangedCommand, DoTextChangedCommand, CanDoTextChangedCommand));
            CommandBindings.Remove(new CommandBinding(DoubleClickCommand, DoDoubleClickCommand, CanDoClickCommand));
            CommandBindings.Remove(new CommandBinding(ButtonArchiveClickCommand, DoButtonArchiveClickCommand, CanDoButtonArchiveClickCommand));
        }

        /// <summary>
        /// The bindings sit on the control itself, so commands raised by elements inside its
        /// template bubble up to these handlers. SelectionCommand and DoubleClickCommand share one
        /// CanExecute handler. ButtonCancelClickCommand has none, and WPF then reports it
        /// executable whenever it is bound.
        /// </summary>
        private void SiCStackBlockListControl_Loaded(object sender, RoutedEventArgs e)
        {
            CommandBindings.Add(new CommandBinding(SelectionCommand, DoSelectionCommand, CanDoClickCommand));
            CommandBindings.Add(new CommandBinding(ButtonClickCommand, DoButtonClickCommand, CanDoButtonClickCommand));
            CommandBindings.Add(new CommandBinding(ButtonConfirmClickCommand, DoButtoConfirmClickCommand, CanDoButtonComfirmClickCommand));
            CommandBindings.Add(new CommandBinding(ButtonCancelClickCommand, DoButtoCancelClickCommand));
            CommandBindings.Add(new CommandBinding(ButtonDeleteClickCommand, DoButtoDeleteClickCommand, CanDoButtonDeleteClickCommand));
            CommandBindings.Add(new CommandBinding(ButtonEditClickCommand, DoButtonEditClickCommand, CanDoButtonEditClickCommand));
            CommandBindings.Add(new CommandBinding(BannerClickCommand, DoBannerClickCommand, CanDoBannerClickCommand));
            CommandBindings.Add(new CommandBinding(ComboboxSelectionCommand, DoComboboxSelectionCommand, CanDoComboboxSelectionCommand));
            CommandBindings.Add(new CommandBinding(TextChangedCommand, DoTextChangedCommand, CanDoTextChangedCommand));
            CommandBindings.Add(new CommandBinding(DoubleClickCommand, DoDoubleClickCommand, CanDoClickCommand));
            CommandBindings.Add(new CommandBinding(ButtonArchiveClickCommand, DoButtonArchiveClickCommand, CanDoButtonArchiveClickCommand));
        }
        #endregion
        #region Commands & Bindings
        /// <summary>
        /// Row selection and double-click are refused while a block is being edited, so the current
        /// row cannot move away from the row under edit.
        /// </summary>
        private void CanDoClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !StackBlockModel.IsEditing;
        }

        /// <summary>
        /// NewRow and ScanBlock are refused while editing, so a second new row cannot be started on
        /// top of one already being edited.
        /// </summary>
        private void CanDoButtonClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !StackBlockModel.IsEditing;
        }

        /// <summary>
        /// Confirm is enabled only when the parameter is a row view model whose UserInputComplete
        /// is true. A null parameter, or one of another type, leaves it disabled.
        /// </summary>
        private void CanDoButtonComfirmClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;

            if (e.Parameter != null)
            {
                SiCStackBlockInfoViewModel model = e.Parameter as SiCStackBlockInfoViewModel;
                if (model != null)
                {
                    e.CanExecute = model.UserInputComplete;
                }
            }
        }

        /// <summary>
        /// Delete needs a row view model that is not the current block. Without a suitable
        /// parameter the command stays disabled.
        /// </summary>
        private void CanDoButtonDeleteClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;

            if (e.Parameter != null)
            {
                SiCStackBlockInfoViewModel model = e.Parameter as SiCStackBlockInfoViewModel;
                if (model != null)
                {
                    e.CanExecute = !model.IsCurrentBlock;
                }
            }
        }

        /// <summary>
        /// Passes only in edit mode, and only when the command comes from a ComboBox or a
        /// ComboBoxItem, the two sources DoComboboxSelectionCommand branches on.
        /// </summary>
        private void CanDoComboboxSelectionCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (StackBlockModel.IsEditing && (e.OriginalSource is ComboBox || e.OriginalSource is ComboBoxItem));
        }

        /// <summary>
        /// Text changes are handled only in edit mode and only when raised by a TextBox.
        /// DoTextChangedCommand checks for a TextBox again before it reads the text.
        /// </summary>
        private void CanDoTextChangedCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (StackBlockModel.IsEditing && e.OriginalSource is TextBox);
        }

        /// <summary>
        /// Edit is the reverse of delete and archive: the row must be the current block, and it
        /// must also be editable.
        /// </summary>
        private void CanDoButtonEditClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;

            if (e.Parameter != null)
            {
                SiCStackBlockInfoViewModel model = e.Parameter as SiCStackBlockInfoViewModel;
                if (model != null)
                {
                    e.CanExecute = model.IsEditable && model.IsCurrentBlock;
                }
            }
        }

        /// <summary>
        /// Banner clicks follow the same rule as row clicks and are refused while editing.
        /// </summary>
        private void CanDoBannerClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !StackBlockModel.IsEditing;
        }

        /// <summary>
        /// Archive uses the same rule as delete: any row view model except the current block.
        /// </summary>
        private void CanDoButtonArchiveClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;

            if (e.Parameter != null)
            {
                SiCStackBlockInfoViewModel model = e.Parameter as SiCStackBlockInfoViewModel;
                if (model != null)
                {
                    e.CanExecute = !model.IsCurrentBlock;
                }
            }
        }

        /// <summary>
        /// Builds the message from ItemsView.CurrentItem rather than from the TextBox's data
        /// context, and overwrites the one field named by the command parameter with the box text.
        /// It then stores the message and restarts the debounce timer. For example, typing "A" and
        /// then "AB" within 350 ms sends a single message whose m_sBlockID is "AB".
        /// </summary>
        private void DoTextChangedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SiCStackBlockInfoViewModel model = StackBlockModel.ItemsView.CurrentItem as SiCStackBlockInfoViewModel;

            if (model != null)
            {
                // The selection lists are left empty here, which keeps the message built on every
                // keystroke small.
                SiSMessageWFASelectionListData responseData = PrepareMessage(model, false);

                if (responseData != null)
                {
                    TextBox textbox = e.OriginalSource as TextBox;
                    // When there is no parameter or no TextBox, nothing is stored and the timer is
                    // not touched, so a message already waiting is still sent when the timer
                    // ticks.
                    if (e.Parameter != null && textbox != null)
                    {
                        if (e.Parameter.Equals("BlockID"))
                        {
                            responseData.m_StackBlockInfo.m_sBlockID = textbox.Text;
                        }
                        else if (e.Parameter.Equals("BatchNumber"))
                        {
                            responseData.m_StackBlockInfo.m_sBatchNumber = textbox.Text;
                        }
                        else if (e.Parameter.Equals("BlowFactorBarcode"))
                        {
                            responseData.m_StackBlockInfo.m_sBlowFactorBarcode = textbox.Text;
                        }
                        else if (e.Parameter.Equals("BlockColor"))
                        {
                            // Typing a colour string marks the string form as the colour source.
                            // The combobox path for shade colours sets InfoStruct instead.
                            responseData.m_StackBlockInfo.m_sBlockColor = textbox.Text;
                            responseData.m_StackBlockInfo.m_eBlockColorDataMode = EBlockColorDataMode.ColorString;
                        }
                        else if (e.OriginalSource is SiCFloatOnlyTextBox)
                        {
                            // The XY field drives both X and Y, while Z has its own field. Only a
                            // SiCFloatOnlyTextBox reaches this branch.
                            if (e.Parameter.Equals("BlowFactorXY") || e.Parameter.Equals("BlowFactorZ"))
                            {
                                // don't process when user is currently typing for example "0.123" due to following value checks of types float and double.
                                //  - it is not to handly to check the double and float range during each cycle
                                bool bSetBlowFactorXY = e.Parameter.Equals("BlowFactorXY");
                                SiCFloatOnlyTextBox sfSitemsCommonContentControlTextBox = (e.OriginalSource as SiCFloatOnlyTextBox);
                                float fValue = 0.0f;
                                // Text counts as complete when it is non-empty and has no decimal
                                // separator at its first or last position. For example, "1.", ".5"
                                // and "" are held back, and "1.5" is processed at once.
                                if (sfSitemsCommonContentControlTextBox.HasDecimalSeparatorOnIndex(0) == false &&
                                    sfSitemsCommonContentControlTextBox.HasDecimalSeparatorOnIndex(sfSitemsCommonContentControlTextBox.Text.Length - 1) == false &&
                                    sfSitemsCommonContentControlTextBox.Text != string.Empty)
                                {
                                    //reset to old value when user has left this Textbox
                                    textbox.LostKeyboardFocus -= BlowFactorXYTextBoxLostKeyboardFocus;
                                    // A complete value makes any commit on focus loss that was
                                    // registered earlier unnecessary, so both handlers are
                                    // detached. Removing a handler that was never attached has no
                                    // effect.
                                    textbox.LostKeyboardFocus -= BlowFactorZTextBoxLostKeyboardFocus;
                                    // convert it to float
                                    string sConvertedToUsLocalizedFloat = sfSitemsCommonContentControlTextBox.Text.Replace(',', '.');
                                    // Commas are turned into dots before parsing with the en-US
                                    // culture, so "1,25" and "1.25" both give 1.25f.
                                    float.TryParse(sConvertedToUsLocalizedFloat, NumberStyles.Any, new CultureInfo("en-US"), out fValue);
                                    if (bSetBlowFactorXY)
                                    {
                                        // The chained assignment gives Y and X the same value.
                                        responseData.m_StackBlockInfo.m_fBlowFactorY = responseData.m_StackBlockInfo.m_fBlowFactorX = fValue;
                                    }
                                    else
                                    {
                                        responseData.m_StackBlockInfo.m_fBlowFactorZ = fValue;
                                    }
                                }
                                else
                                {
                                    // For incomplete text, the value is committed when the box
                                    // loses focus. TimerStop cancels a message already waiting
                                    // from an earlier keystroke, and the return keeps this
                                    // half-typed state from being stored or sent.
                                    if (bSetBlowFactorXY)
                                    {
                                        textbox.LostKeyboardFocus += BlowFactorXYTextBoxLostKeyboardFocus;
                                    }
                                    else
                                    {
                                        textbox.LostKeyboardFocus += BlowFactorZTextBoxLostKeyboardFocus;
                                    }
                                    TimerStop();
                                    return;
                                }
                            }
                        }
                        _responseData = responseData;
                        TimerSendData();
                    }
                }
            }
        }

        /// <summary>
        /// Commit on focus loss for the XY blow factor. It parses the box text, writes the value
        /// into both X and Y of a fresh message for the current item, and sends it at once without
        /// the debounce timer. It detaches itself only when the parse succeeds, so after a failed
        /// parse it runs again on the next focus loss.
        /// </summary>
        private void BlowFactorXYTextBoxLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            SiCStackBlockInfoViewModel model = StackBlockModel.ItemsView.CurrentItem as SiCStackBlockInfoViewModel;

            if (model != null)
            {
                SiSMessageWFASelectionListData responseData = PrepareMessage(model, false);
                if (e.OriginalSource is SiCFloatOnlyTextBox)
                {
                    SiCFloatOnlyTextBox sfSitemsCommonContentControlTextBox = (e.OriginalSource as SiCFloatOnlyTextBox);
                    float fValue = 0.0f;
                    // convert it to float
                    string sConvertedToUsLocalizedFloat = sfSitemsCommonContentControlTextBox.Text.Replace(',', '.');
                    // we can't use double.TryParse anymore, this would parse 1234.3e38 as valid value but is outside of float value range.
                    if (float.TryParse(sConvertedToUsLocalizedFloat, NumberStyles.Any, new CultureInfo("en-US"), out fValue))
                    {
                        responseData.m_StackBlockInfo.m_fBlowFactorX = responseData.m_StackBlockInfo.m_fBlowFactorY = fValue;
                        // Sent directly, because the user has left the box and no later keystroke
                        // can replace the value.
                        SiCSelectionListManager.Instance.Send(responseData);
                        sfSitemsCommonContentControlTextBox.LostKeyboardFocus -= BlowFactorXYTextBoxLostKeyboardFocus;
                    }
                }
            }
        }

        /// <summary>
        /// Z counterpart of the XY focus-loss handler. The parse, the immediate send and the detach
        /// on success all work the same way.
        /// </summary>
        private void BlowFactorZTextBoxLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            SiCStackBlockInfoViewModel model = StackBlockModel.ItemsView.CurrentItem as SiCStackBlockInfoViewModel;

            if (model != null)
            {
                SiSMessageWFASelectionListData responseData = PrepareMessage(model, false);
                if (e.OriginalSource is SiCFloatOnlyTextBox)
                {
                    SiCFloatOnlyTextBox sfSitemsCommonContentControlTextBox = (e.OriginalSource as SiCFloatOnlyTextBox);
                    float fValue = 0.0f;
                    // convert it to float
                    string sConvertedToUsLocalizedFloat = sfSitemsCommonContentControlTextBox.Text.Replace(',', '.');
                    // we can't use double.TryParse anymore, this would parse 1234.3e38 as valid value but is outside of float value range.
                    if (float.TryParse(sConvertedToUsLocalizedFloat, NumberStyles.Any, new CultureInfo("en-US"), out fValue))
                    {
                        responseData.m_StackBlockInfo.m_fBlowFactorZ = fValue;
                        SiCSelectionListManager.Instance.Send(responseData);
                        sfSitemsCommonContentControlTextBox.LostKeyboardFocus -= BlowFactorZTextBoxLostKeyboardFocus;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the choice at once, without debouncing. The message carries no selection lists
        /// except one entry, the chosen item flagged isSelected. That entry goes into the list that
        /// matches the type of the combobox's DataContext collection. The two branches differ only
        /// in how the ComboBox is obtained.
        /// </summary>
        private void DoComboboxSelectionCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SiCStackBlockInfoViewModel model = StackBlockModel.ItemsView.CurrentItem as SiCStackBlockInfoViewModel;
            if (model != null)
            {
                SiSMessageWFASelectionListData responseData = PrepareMessage(model, false);

                if (e.OriginalSource is ComboBoxItem)
                {
                    ComboBoxItem cbItem = (ComboBoxItem)e.OriginalSource;
                    // For an item source, the owning ComboBox is found through
                    // ItemsControlFromItemContainer.
                    ComboBox cb = ItemsControl.ItemsControlFromItemContainer(cbItem) as ComboBox;

                    // The combobox's DataContext is the collection itself, and its element type
                    // decides which of the five lists receives the item.
                    if (cb.DataContext is SiCObservableCollection<SiCBlockCompanyInfoViewModel>)
                    {
                        var data = (SiCObservableCollection<SiCBlockCompanyInfoViewModel>)cb.DataContext;
                        int index = cb.SelectedIndex;

                        // The selected index picks the view model, and its OriginalValue is what
                        // gets flagged and added to the message.
                        SiSBlockCompanyInfo selectionListItem = data[index].OriginalValue;
                        selectionListItem.isSelected = true;
                        responseData.m_StackBlockInfo.m_ManufacturerList.Add(selectionListItem);
                    }
                    else if (cb.DataContext is SiCObservableCollection<SiCMaterialViewModel>)
                    {
                        var data = (SiCObservableCollection<SiCMaterialViewModel>)cb.DataContext;
                        int index = cb.SelectedIndex;

                        SiSMaterial selectionListItem = data[index].OriginalValue;
                        selectionListItem.isSelected = true;
                        responseData.m_StackBlockInfo.m_MaterialList.Add(selectionListItem);
                    }
                    else if (cb.DataContext is SiCObservableCollection<SiCBlockInfoViewModel>)
                    {
                        var data = (SiCObservableCollection<SiCBlockInfoViewModel>)cb.DataContext;
                        int index = cb.SelectedIndex;

                        SiSBlockInfo selectionListItem = data[index].OriginalValue;
                        selectionListItem.isSelected = true;
                        responseData.m_StackBlockInfo.m_BlockList.Add(selectionListItem);
                    }
                    else if (cb.DataContext is SiCObservableCollection<SiCMaterialProcessingViewModel>)
                    {
                        var data = (SiCObservableCollection<SiCMaterialProcessingViewModel>)cb.DataContext;
                        int index = cb.SelectedIndex;

                        SiSMaterialProcessing selectionListItem = data[index].OriginalValue;
                        selectionListItem.isSelected = true;
                        responseData.m_StackBlockInfo.m_MaterialProcessingList.Add(selectionListItem);
                    }
                    else if (cb.DataContext is SiCObservableCollection<SiCBlockShadeColorInfoViewModel>)
                    {
                        var data = (SiCObservableCollection<SiCBlockShadeColorInfoViewModel>)cb.DataContext;
                        int index = cb.SelectedIndex;

                        SiSBlockShadeColorInfo selectionListItem = data[index].OriginalValue;
                        selectionListItem.isSelected = true;
                        responseData.m_StackBlockInfo.m_BlockColorList.Add(selectionListItem);
                        // Picking a shade colour from the list makes the info struct the colour
                        // source, the counterpart of typing a colour string.
                        responseData.m_StackBlockInfo.m_eBlockColorDataMode = EBlockColorDataMode.InfoStruct;
                    }
                    // The send happens even when the DataContext matches none of the five types;
                    // the message then goes out with empty lists.
                    SiCSelectionListManager.Instance.Send(responseData);
                }
                else if (e.OriginalSource is ComboBox
                    && (e.OriginalSource as ComboBox).Items.Count > 0)
                {
                    // A ComboBox source is handled only when the box has at least one item.
                    ComboBox cb = e.OriginalSource as ComboBox;

                    if (cb.DataContext is SiCObservableCollection<SiCBlockCompanyInfoViewModel>)
                    {
                        var data = (SiCObservableCollection<SiCBlockCompanyInfoViewModel>)cb.DataContext;
                        int index = cb.SelectedIndex;

                        SiSBlockCompanyInfo selectionListItem = data[index].OriginalValue;
                        selectionListItem.isSelected = true;
                        responseData.m_StackBlockInfo.m_ManufacturerList.Add(selectionListItem);
                    }
                    else if (cb.DataContext is SiCObservableCollection<SiCMaterialViewModel>)
                    {
                        var data = (SiCObservableCollection<SiCMaterialViewModel>)cb.DataContext;
                        int index = cb.SelectedIndex;

                        SiSMaterial selectionListItem = data[index].OriginalValue;
                        selectionListItem.isSelected = true;
                        responseData.m_StackBlockInfo.m_MaterialList.Add(selectionListItem);
                    }
                    else if (cb.DataContext is SiCObservableCollection<SiCBlockInfoViewModel>)
                    {
                        var data = (SiCObservableCollection<SiCBlockInfoViewModel>)cb.DataContext;
                        int index = cb.SelectedIndex;

                        SiSBlockInfo selectionListItem = data[index].OriginalValue;
                        selectionListItem.isSelected = true;
                        responseData.m_StackBlockInfo.m_BlockList.Add(selectionListItem);
                    }
                    else if (cb.DataContext is SiCObservableCollection<SiCMaterialProcessingViewModel>)
                    {
                        var data = (SiCObservableCollection<SiCMaterialProcessingViewModel>)cb.DataContext;
                        int index = cb.SelectedIndex;

                        SiSMaterialProcessing selectionListItem = data[index].OriginalValue;
                        selectionListItem.isSelected = true;
                        responseData.m_StackBlockInfo.m_MaterialProcessingList.Add(selectionListItem);
                    }
                    else if (cb.DataContext is SiCObservableCollection<SiCBlockShadeColorInfoViewModel>)
                    {
                        var data = (SiCObservableCollection<SiCBlockShadeColorInfoViewModel>)cb.DataContext;
                        int index = cb.SelectedIndex;

                        SiSBlockShadeColorInfo selectionListItem = data[index].OriginalValue;
                        selectionListItem.isSelected = true;
                        responseData.m_StackBlockInfo.m_BlockColorList.Add(selectionListItem);
                        responseData.m_StackBlockInfo.m_eBlockColorDataMode = EBlockColorDataMode.InfoStruct;
                    }
                    // Same send as the item branch. A DataContext of an unmatched type again gives
                    // a message with empty lists.
                    SiCSelectionListManager.Instance.Send(responseData);
                }
            }
        }

        /// <summary>
        /// The command parameter selects the action, either "NewRow" or "ScanBlock"; any other
        /// value does nothing. Both actions lock row adding and the grid rows, then send a fresh
        /// eCOMMAND message flagged as a new element with the list key. ScanBlock also asks for a
        /// QR scan to start. No row is added locally here.
        /// </summary>
        private void DoButtonClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            switch (e.Parameter.ToString())
            {
                case "NewRow":
                    {
                        SetCurrentValue(RowAddingAllowedProperty, false);
                        StackBlockModel.EnableDataGridRows = false;

                        // Built directly rather than through PrepareMessage, because no row exists
                        // yet whose values could be copied.
                        var responseData = new SiSMessageWFASelectionListData();
                        responseData.m_StackBlockInfo = new SiSStackBlockInfo();
                        responseData.m_StackBlockInfo.m_tsNewElement = true;
                        responseData.m_StackBlockInfo.eMsgAction = SiEMessageAction.eCOMMAND;
                        responseData.selectionListKey = StackBlockModel.GuiElementKey;
                        SiCSelectionListManager.Instance.Send(responseData);

                        break;
                    }
                case "ScanBlock":
                    {
                        SetCurrentValue(RowAddingAllowedProperty, false);
                        StackBlockModel.EnableDataGridRows = false;

                        var responseData = new SiSMessageWFASelectionListData();
                        responseData.m_StackBlockInfo = new SiSStackBlockInfo();
                        responseData.m_StackBlockInfo.m_tsNewElement = true;
                        responseData.m_StackBlockInfo.eMsgAction = SiEMessageAction.eCOMMAND;
                        responseData.selectionListKey = StackBlockModel.GuiElementKey;
                        responseData.m_StackBlockInfo.m_bStartScanQRCode = true;
                        SiCSelectionListManager.Instance.Send(responseData);

                        break;
                    }
            }
        }

        /// <summary>
        /// Checks the selected row's BlockID against the characters Windows forbids in file names.
        /// For example, "A/1" fails and "A-1" passes. A valid ID ends editing, sends the answer and
        /// restores row adding. An invalid ID shows an error and puts the block-name cell back into
        /// edit.
        /// </summary>
        private void DoButtoConfirmClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (StackBlockModel.SelectedItem != null)
            {
                char[] invalidChars = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
                bool valid = true;
                foreach (var invalidChar in invalidChars)
                {
                    if (StackBlockModel.SelectedItem.BlockID.Contains(invalidChar.ToString()))
                    {
                        valid = false;
                    }
                }
                if (valid)
                { 
                    // CommitOnEndEdit is raised before IsEditing is cleared, so the end of editing
                    // commits the grid's changes rather than reverting them.
                    SetCurrentValue(CommitOnEndEditProperty, true);
                    StackBlockModel.IsEditing = false;

                    SiSMessageWFASelectionListData responseData = PrepareMessage(StackBlockModel.SelectedItem, false);

                    if (responseData != null)
                    {
                        // The answer clears the flag that describes the row. For a new row it also
                        // commits the pending new item in the items view, which turns it into a
                        // normal row.
                        responseData.m_StackBlockInfo.eMsgAction = SiEMessageAction.eANSWER;

                        if (StackBlockModel.SelectedItem.NewElement)
                        {
                            responseData.m_StackBlockInfo.m_tsNewElement = false;
                            StackBlockModel.ItemsView.CommitNew();
                        }
                        else
                        {
                            responseData.m_StackBlockInfo.m_tsEditElement = false;
                        }

                        SiCSelectionListManager.Instance.Send(responseData);
                    }
                    // These resets run even if no message was built, so the control always leaves
                    // edit mode with adding re-enabled and CurrentEditBlock cleared.
                    SetCurrentValue(CommitOnEndEditProperty, false);
                    SetCurrentValue(RowAddingAllowedProperty, true);
                    StackBlockModel.EnableDataGridRows = true;
                    StackBlockModel.CurrentEditBlock = null;
                }
                else
                {
                    // The rejected path shows a localized error box and leaves the editing state
                    // as it was, so the user can correct the ID.
                    SiSMessageBoxData message = new SiSMessageBoxData();
                    message.eType = EMessageBoxType.eOK;
                    message.sCaption = SiCSidePanelHelper.GetApplicationStringResource("IDS_ERROR", null, "Error", false);
                    message.sText = SiCSidePanelHelper.GetApplicationStringResource("IDS_Forbidden_Characters", null, null, false);
                    SiCMessageBoxWindow.Show(null, message, IntPtr.Zero, false, null);
                    // The grid is looked up by its template part name. If the template has no such
                    // part, or the part is of another type, only the message box is shown.
                    if (GetTemplateChild("inLabStack_BlockGrid") is FenraNo.CustomControls.SiCDataGrid dataGrid)
                    {
                        string header = SiCSidePanelHelper.GetApplicationStringResource("IDS_RemainingBlockName", null, null, false);
                        // The column is found by comparing its header text with the localized
                        // IDS_RemainingBlockName string, so the header must show exactly that
                        // text.
                        var column = dataGrid.Columns.First(col => col.Header.ToString() == header);
                        if (column != null)
                        {
                            var cell = column.GetCellContent(dataGrid.SelectedItem);
                            var cellSender = FenraNo.CustomControls.SiCDataGrid.FindVisualParent<DataGridCell>(cell);
                            // Editing is restarted only when the cell was found, is not an action
                            // column, is not already being edited and is not read-only.
                            if(cellSender != null && !(cellSender.Column is FenraNo.CustomControls.SiCDataGridActionColumn)
                                && !cellSender.IsEditing && !cellSender.IsReadOnly)
                            {
                                // The current cell is set before BeginEdit because the grid starts
                                // editing on its current cell. ScrollIntoView brings the row into
                                // view first.
                                cellSender.Focus();
                                var newOne = new DataGridCellInfo(dataGrid.SelectedItem, cellSender.Column);
                                dataGrid.CurrentCell = newOne;
                                dataGrid.ScrollIntoView(dataGrid.SelectedItem);
                                dataGrid.BeginEdit();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancel clears IsEditing while CommitOnEndEdit is false, so the grid's pending changes
        /// are reverted. A new row is refused with its current values. An existing row is refused
        /// with the values saved when editing began. Row adding is restored even when nothing is
        /// selected.
        /// </summary>
        private void DoButtoCancelClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            StackBlockModel.IsEditing = false;

            if (StackBlockModel.SelectedItem != null)
            {
                SiSMessageWFASelectionListData responseData;
                if (StackBlockModel.SelectedItem.NewElement)
                {
                    responseData = PrepareMessage(StackBlockModel.SelectedItem, false);
                    if (responseData != null)
                    {
                        responseData.m_StackBlockInfo.eMsgAction = SiEMessageAction.eREFUSE;
                        SiCSelectionListManager.Instance.Send(responseData);
                    }
                }
                else
                {
                    // CurrentEditBlock is set by DoButtonEditClickCommand. Cancelling an existing
                    // row therefore sends that stored row, with its selection lists, and not the
                    // row as it is after editing.
                    responseData = PrepareMessage(StackBlockModel.CurrentEditBlock, true);
                    if (responseData != null)
                    {
                        responseData.m_StackBlockInfo.eMsgAction = SiEMessageAction.eREFUSE;
                        responseData.m_StackBlockInfo.m_tsEditElement = false;

                        SiCSelectionListManager.Instance.Send(responseData);
                    }
                }
            }

            SetCurrentValue(RowAddingAllowedProperty, true);
            StackBlockModel.EnableDataGridRows = true;
            StackBlockModel.CurrentEditBlock = null;
        }

        /// <summary>
        /// Records the selected row as CurrentEditBlock for a later cancel, and sends an eANSWER
        /// with the edit flag set and the full selection lists. IsEditing is not set in this
        /// handler.
        /// </summary>
        private void DoButtonEditClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (StackBlockModel.SelectedItem != null)
            {
                SiSMessageWFASelectionListData responseData = PrepareMessage(StackBlockModel.SelectedItem, true);
                if (responseData != null)
                {
                    StackBlockModel.CurrentEditBlock = StackBlockModel.SelectedItem;
                    responseData.m_StackBlockInfo.eMsgAction = SiEMessageAction.eANSWER;
                    responseData.m_StackBlockInfo.m_tsEditElement = true;
                    SiCSelectionListManager.Instance.Send(responseData);
                }
            }
        }

        /// <summary>
        /// Takes the row from the DataContext of the clicked control rather than from SelectedItem,
        /// so a banner on any row works. It sends that row with its lists and marks it as the
        /// current block, and does not set eMsgAction.
        /// </summary>
        private void DoBannerClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Control button = e.OriginalSource as Control;

            if (button != null)
            {
                SiCStackBlockInfoViewModel model = button.DataContext as SiCStackBlockInfoViewModel;

                if (model != null)
                {
                    SiSMessageWFASelectionListData responseData = PrepareMessage(model, true);

                    if (responseData != null)
                    {
                        responseData.m_StackBlockInfo.m_tsIsCurrentBlock = true;
                        SiCSelectionListManager.Instance.Send(responseData);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the selected row with its lists and the same eREFUSE action that Cancel uses. The
        /// row's own new and edit flags, copied by PrepareMessage, are what the two messages differ
        /// in.
        /// </summary>
        private void DoButtoDeleteClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (StackBlockModel.SelectedItem != null)
            {
                SiSMessageWFASelectionListData responseData = PrepareMessage(StackBlockModel.SelectedItem);

                if (responseData != null)
                {
                    responseData.m_StackBlockInfo.eMsgAction = SiEMessageAction.eREFUSE;
                    SiCSelectionListManager.Instance.Send(responseData);
                }
            }
        }

        /// <summary>
        /// Archive is sent as an eANSWER. What marks it as an archive request is the click type
        /// Archive.
        /// </summary>
        private void DoButtonArchiveClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (StackBlockModel.SelectedItem != null)
            {
                SiSMessageWFASelectionListData responseData = PrepareMessage(StackBlockModel.SelectedItem);

                if (responseData != null)
                {
                    responseData.m_StackBlockInfo.eMsgAction = SiEMessageAction.eANSWER;
                    responseData.selectionClickType = SiESelectionClickType.Archive;
                    SiCSelectionListManager.Instance.Send(responseData);
                }
            }
        }

        /// <summary>
        /// A single click is sent as a Selection and a double-click as an Apply. Both go through
        /// SendSelection.
        /// </summary>
        private void DoSelectionCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (e != null)
            {
                SendSelection(SiESelectionClickType.Selection, e);
            }
        }

        private void DoDoubleClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (e != null)
            {
                SendSelection(SiESelectionClickType.Apply, e);
            }
        }

        /// <summary>
        /// Sends the selected row without selection lists as an eANSWER, with the flag that asks
        /// for a QR scan to start.
        /// </summary>
        private void DoButtonScanQRCodeClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (StackBlockModel.SelectedItem != null)
            {
                SiSMessageWFASelectionListData responseData = PrepareMessage(StackBlockModel.SelectedItem, false);

                if (responseData != null)
                {
                    responseData.m_StackBlockInfo.eMsgAction = SiEMessageAction.eANSWER;
                    responseData.m_StackBlockInfo.m_bStartScanQRCode = true;
                    SiCSelectionListManager.Instance.Send(responseData);
                }
            }
        }

        /// <summary>
        /// Acts only when the command comes from a DataGridCell whose DataContext is a row view
        /// model. Any other source is ignored silently. The row is sent with its lists, flagged
        /// isSelected and stamped with the given click type.
        /// </summary>
        private void SendSelection(SiESelectionClickType click, ExecutedRoutedEventArgs e)
        {
            DataGridCell cell = e.OriginalSource as DataGridCell;
            if (cell != null)
            {
                SiCStackBlockInfoViewModel model = cell.DataContext as SiCStackBlockInfoViewModel;
                if (model == null)
                {
                    return;
                }
                SiSMessageWFASelectionListData responseData = PrepareMessage(model);

                if (responseData != null)
                {
                    responseData.m_StackBlockInfo.isSelected = true;
                    responseData.selectionClickType = click;
                    SiCSelectionListManager.Instance.Send(responseData);
                }
            }
        }

        /// <summary>
        /// Short form that includes the selection lists in the message.
        /// </summary>
        private SiSMessageWFASelectionListData PrepareMessage(SiCStackBlockInfoViewModel item)
        {
            return PrepareMessage(item, true);
        }

        /// <summary>
        /// Returns a new message on each call. All scalar row fields are copied from the view model
        /// and the list key is taken from the model. When bCopySelectionLists is false, the five
        /// lists are set to new empty lists rather than filled from the row.
        /// </summary>
        private SiSMessageWFASelectionListData PrepareMessage(SiCStackBlockInfoViewModel item, bool bCopySelectionLists)
        {
            SiSMessageWFASelectionListData responseData = new SiSMessageWFASelectionListData();
            responseData.m_StackBlockInfo = new SiSStackBlockInfo();
            if (bCopySelectionLists)
            {
                responseData.m_StackBlockInfo.m_ManufacturerList = item.GetManufacturerStructList();
                responseData.m_StackBlockInfo.m_MaterialList = item.GetMaterialStructList();
                responseData.m_StackBlockInfo.m_BlockList = item.GetBlockStructList();
                responseData.m_StackBlockInfo.m_MaterialProcessingList = item.GetMaterialProcessingStructList();
                responseData.m_StackBlockInfo.m_BlockColorList = item.GetBlockColorStructList();
            }
            else // SIOPTIMIZE-718 Do not save manufacturer, material and block lists for rows that don't need to be updated. We don't need them and we might get problems due to the memory usage.
            {
                // Empty lists rather than copies keep the messages built per keystroke small. They
                // also give DoComboboxSelectionCommand lists it can add its one chosen item to.
                responseData.m_StackBlockInfo.m_ManufacturerList = new List<SiSBlockCompanyInfo>();
                responseData.m_StackBlockInfo.m_MaterialList = new List<SiSMaterial>();
                responseData.m_StackBlockInfo.m_BlockList = new List<SiSBlockInfo>();
                responseData.m_StackBlockInfo.m_MaterialProcessingList = new List<SiSMaterialProcessing>();
                responseData.m_StackBlockInfo.m_BlockColorList = new List<SiSBlockShadeColorInfo>();
            }
            responseData.m_StackBlockInfo.m_fRequiredHeight = item.RequiredHeight;
            responseData.m_StackBlockInfo.m_fBlowFactorX = item.BlowFactorX;
            responseData.m_StackBlockInfo.m_fBlowFactorY = item.BlowFactorY;
            responseData.m_StackBlockInfo.m_fBlowFactorZ = item.BlowFactorZ;
            responseData.m_StackBlockInfo.m_sBlowFactorBarcode = item.BlowFactorBarcode;
            responseData.m_StackBlockInfo.m_sBlockID = item.BlockID;
            responseData.m_StackBlockInfo.m_sBatchNumber = item.BatchNumber;
            responseData.m_StackBlockInfo.m_tsNewElement = item.NewElement;
            responseData.m_StackBlockInfo.m_tsEditElement = item.EditElement;
            responseData.m_StackBlockInfo.m_tsIsEditable = item.IsEditable;
            responseData.m_StackBlockInfo.m_tsBlowFactorActive = item.BlowFactorActive;
            responseData.m_StackBlockInfo.m_sID = item.ID;
            responseData.m_StackBlockInfo.m_sStackPath = item.StackPath;
            responseData.m_StackBlockInfo.m_sPreviewGUID = item.PreviewGUID;
            responseData.m_StackBlockInfo.m_tsShowFitting = item.ShowFitting;
            responseData.m_StackBlockInfo.m_eFitting = item.Fitting;
            responseData.m_StackBlockInfo.m_sMaterialClassColorHEXRGB = item.MaterialClassColorHEXRGB;
            responseData.m_StackBlockInfo.m_sDate = item.Date;
            responseData.m_StackBlockInfo.m_sBlockHeightUnit = item.BlockHeightUnit;
            responseData.m_StackBlockInfo.m_sBlockColor = item.BlockColor;
            responseData.m_StackBlockInfo.m_sQRCodeID = item.QRCodeID;
            // Every message built here is stamped with the model's current key.
            responseData.selectionListKey = StackBlockModel.GuiElementKey;
            return responseData;
        }

        /// <summary>
        /// Does nothing before the timer has been created on the first debounced edit.
        /// </summary>
        private void TimerStop()
        {
            if (_timerSendData != null)
            {
                _timerSendData.Stop();
            }
        }

        /// <summary>
        /// On the first call the timer is created on this control's Dispatcher at Normal priority
        /// with a 350 ms interval, and Tick is wired once. Later calls stop and restart it, which
        /// starts the interval again. For example, keystrokes at 0, 200 and 400 ms give one tick at
        /// about 750 ms.
        /// </summary>
        private void TimerSendData()
        {
            if (_timerSendData == null)
            {
                _timerSendData = new DispatcherTimer(DispatcherPriority.Normal, Dispatcher)
                {
                    Interval = TimeSpan.FromMilliseconds(350)
                };

                _timerSendData.Tick += TimerElapsed;
            }
            else
            {
                _timerSendData.Stop();
            }

            _timerSendData.Start();
        }

        /// <summary>
        /// The timer stops itself on its first tick, so each restart sends at most once.
        /// </summary>
        private void TimerElapsed(object sender, EventArgs e)
        {
            (sender as DispatcherTimer).Stop();
            TimerEnd();
        }

        /// <summary>
        /// Sends whatever DoTextChangedCommand stored last. A null field means no text change has
        /// been stored yet.
        /// </summary>
        private void TimerEnd()
        {
            if (_responseData != null)
            {
                SiCSelectionListManager.Instance.Send(_responseData);
            }
        }
#endregion
        #region InterfaceImplementations

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local variable before the null check, so an unsubscribe
        /// between the check and the call cannot leave a null delegate to invoke.
        /// </summary>
        public void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        #region SiISelectionList
        /// <summary>
        /// The list key lives on the model, and PrepareMessage reads it from there when it stamps
        /// outgoing messages.
        /// </summary>
        public SiCSelectionListKey GuiElementKey
        {
            get
            {
                return StackBlockModel.GuiElementKey;
            }
            set
            {
                StackBlockModel.GuiElementKey = value;
            }
        }

        public void AddItem(SiSListItemInfoBase info)
        {
            StackBlockModel.AddItem(info);
        }

        /// <summary>
        /// Forwards the untyped list unchanged to the model.
        /// </summary>
        public void AddRange(IList list)
        {
            StackBlockModel.AddRange(list);
            
        }

        public bool UpdateItem(SiSListItemInfoBase info)
        {
            return StackBlockModel.UpdateItem(info);
        }

        public bool RemoveItem(SiSListItemInfoBase info)
        {
            return StackBlockModel.RemoveItem(info);
        }

        public void ClearItems()
        {
            StackBlockModel.ClearItems();
        }

        public SiESelectionListType SelectionListType
        {
            get
            {
                return StackBlockModel.SelectionListType;
            }
            set
            {
                StackBlockModel.SelectionListType = value;
            }
        }

        /// <summary>
        /// Explicit, write-only member that sets the control's own UIElement.IsEnabled. IsVisible
        /// below, by contrast, is kept on the model.
        /// </summary>
        bool FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>.IsEnabled
        {
            set
            {
                IsEnabled = value;
            }
        }

        public bool IsVisible
        {
            get
            {
                return StackBlockModel.IsVisible;
            }
            set
            {
                StackBlockModel.IsVisible = value;
            }
        }

        public bool ShowOnCrystalLayer()
        {
            return StackBlockModel.ShowOnCrystalLayer();
        }


        public Type ContainerType
        {
            get
            {
                return StackBlockModel.ContainerType;
            }
        }

        public object GetSelectedItem()
        {
            return StackBlockModel.GetSelectedItem();
        }
        #endregion

        #region SiIMonolithicList

        /// <summary>
        /// Marks the start of a bulk update, which ListUpdateCompleted ends. Both calls are
        /// forwarded to the model.
        /// </summary>
        public void ListUpdateStarted()
        {
            StackBlockModel.ListUpdateStarted();
        }

        public void ListUpdateCompleted()
        {
            // After the model finishes the bulk update, CommandManager is told to query CanExecute
            // again, so the buttons reflect the new rows. For example, Confirm becomes enabled
            // once a row reports UserInputComplete.
            StackBlockModel.ListUpdateCompleted();
            CommandManager.InvalidateRequerySuggested();
        }

        #endregion

        #region SiIOptionalInfoReceiver

        /// <summary>
        /// Optional parameters are passed to the model unchanged.
        /// </summary>
        public void UpdateOptionalParameters(Dictionary<string, string> parameters)
        {
            StackBlockModel.UpdateOptionalParameters(parameters);
        }

        #endregion
        #endregion
    }
}
