/*
 * A dock-bar ItemsControl whose selection-list members all forward to the shared
 * SiCDockIconPresenterModel singleton, so it holds no list state of its own. Its static
 * constructor registers a single-click routed command as a class binding on ListViewItem. The
 * can-execute handler blocks the SHREDDER icon unless configuration forces it to be clickable. The
 * execute handler either fires the close-case command for the WORKFLOW icon, when no workflow,
 * case or assistant icon is selected, or sends a single-click selection message to
 * SiCSelectionListManager. A TRASH click first shows the bottom dock bar through
 * SiCUITransformationManager. Offset drives OffsetMargin by shifting its left edge.
 */
using FenraNo;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SiCommonGUI.Managers;
using System.Diagnostics;
using FenraNo.SelectionList;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Controls.BackgroundExtensions;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.DockIconPresenter
{
    using Consts = VelleVan.Consts;

    /// <summary>
    /// Each interface member delegates to SiCDockIconPresenterModel.Instance, so several instances
    /// of this control would read and change the same model.
    /// </summary>
    public class SiCDockIconPresenterItemsControl : ItemsControl, Controls.SelectionList.SiISelectionList
    {
        #region Command

        private static readonly RoutedUICommand _singleClickCommand;
        public static readonly DependencyProperty OffsetProperty;
        public static readonly DependencyProperty OffsetMarginProperty;

        /// <summary>
        /// Handles the method to be executed, once the single click command is sent.
        /// </summary>
        public static RoutedUICommand SingleClickCommand => _singleClickCommand;

        #endregion

        /// <summary>
        /// Main window cached on first successful lookup by ValidateCommonMainWindow and shared by
        /// every instance; once set it is not cleared here.
        /// </summary>
        private static SiCCommonMainWindow _commonMainWindow;

        #region Constructor

        static SiCDockIconPresenterItemsControl()
        {
            _singleClickCommand = new RoutedUICommand("SingleClickCommand", "SingleClickCommand", typeof(SiCDockIconPresenterItemsControl));

            // Offset starts at 0; its change callback recomputes OffsetMargin, and its coerce
            // callback passes the value through unchanged.
            OffsetProperty = DependencyProperty.Register(
                nameof(Offset),
                typeof(int),
                typeof(SiCDockIconPresenterItemsControl),
                new FrameworkPropertyMetadata(0, OffsetPropertyChanged, OffsetCoerceValue));

            // The default Thickness(50, -5, 0, 5) equals what OffsetPropertyChanged produces for
            // Offset 0, so the margin matches before Offset is ever changed.
            OffsetMarginProperty = DependencyProperty.Register(
                nameof(OffsetMargin),
                typeof(Thickness),
                typeof(SiCDockIconPresenterItemsControl),
                new FrameworkPropertyMetadata(new Thickness(50, -5, 0, 5)));

            // The binding is attached to the ListViewItem class rather than to this control, so
            // the handlers receive the clicked item as sender and read the view model from its
            // DataContext; items of any ListViewItem subclass, SiCDockListViewItem among them,
            // also get it.
            CommandManager.RegisterClassCommandBinding(
                typeof(ListViewItem),
                new CommandBinding(
                    SiCDockIconPresenterItemsControl.SingleClickCommand, DoClickCommand, CanDoClickCommand));

            // Makes WPF look up the default theme style by this type instead of by ItemsControl.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(SiCDockIconPresenterItemsControl),
                new FrameworkPropertyMetadata(typeof(SiCDockIconPresenterItemsControl)));
        }

        #endregion

        #region DependencyProperty

        #region Offset

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Offset")]
        public int Offset
        {
            get => (int)GetValue(OffsetProperty);
            set => SetValue(OffsetProperty, value);
        }

        private static void OffsetPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var dockBarControl = sender as SiCDockIconPresenterItemsControl;

            if (dockBarControl != null
                && args.NewValue != null)
            {
                var newValue = (int)args.NewValue;
                // SetCurrentValue changes the effective margin without replacing a binding on
                // OffsetMargin. Only the left edge follows Offset: Offset 30 gives Thickness(80,
                // -5, 0, 5). A later direct set of OffsetMargin holds until Offset changes again.
                dockBarControl.SetCurrentValue(
                    OffsetMarginProperty,
                    new Thickness(newValue + 50, -5, 0, 5));
            }
        }

        /// <summary>
        /// No clamping is applied, so negative offsets pass through; Offset -50 yields a left
        /// margin of 0.
        /// </summary>
        private static object OffsetCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }

        #endregion

        #region OffsetMargin

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Offsetmargin")]
        public Thickness OffsetMargin
        {
            get => (Thickness)GetValue(OffsetMarginProperty);
            set => SetValue(OffsetMarginProperty, value);
        }

        #endregion

        #endregion

        #region Private methods

        #region Command handlers

        /// <summary>
        /// When the sender is not a ListViewItem or its DataContext is not a dock view model,
        /// CanExecute keeps its default of false, so the command stays disabled for that item.
        /// </summary>
        private static void CanDoClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            var senderItem = sender as ListViewItem;

            // Guard.
            if (senderItem == null) return;

            var dockViewModel = senderItem.DataContext as SiCDockIconPresenterViewModel;

            // Guard.
            if (dockViewModel == null) return;

            var dockIcon = dockViewModel.DockIcon;

            // Every icon except SHREDDER is clickable; SHREDDER becomes clickable only when the
            // ForceIconToBeClickable configuration flag is set.
            e.CanExecute = (dockIcon != Consts.SiEDockIcon.SHREDDER) || 
                            SiCConfigurationManager.Instance.Configuration.DockIconPresenterConfiguration.ForceIconToBeClickable;
        }

        /// <summary>
        /// Runs only after CanDoClickCommand allowed execution; the three flags below describe
        /// which sibling icon is currently selected, not the clicked one.
        /// </summary>
        private static void DoClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var senderItem = sender as ListViewItem;

            // Guard.
            if (senderItem == null) return;

            var dockViewModel = senderItem.DataContext as SiCDockIconPresenterViewModel;

            // Guard.
            if (dockViewModel == null) return;

            var dockIcon = dockViewModel.DockIcon;

            // Either close the case via the WORKFLOW icon...
            var wfAppIsActive =
                GetSelectedDockIcon(
                    (dockViewModel.Parent as SiCDockIconPresenterModel)?.Items) == Consts.SiEDockIcon.WORKFLOWLIGHT_LIB;

            // Each flag rescans the sibling list through GetSelectedDockIcon. If Parent is not a
            // SiCDockIconPresenterModel, the items are null and every scan returns Invalid,
            // leaving all flags false.
            var ccIsActive =
                GetSelectedDockIcon(
                    (dockViewModel.Parent as SiCDockIconPresenterModel)?.Items) == Consts.SiEDockIcon.WORKFLOWLIGHT_CASE;

            ccIsActive =
                ccIsActive ||
                GetSelectedDockIcon(
                    (dockViewModel.Parent as SiCDockIconPresenterModel)?.Items) == Consts.SiEDockIcon.CASE_MANAGER;

            var cerecAssistantIsActive =
                GetSelectedDockIcon(
                    (dockViewModel.Parent as SiCDockIconPresenterModel)?.Items) == Consts.SiEDockIcon.CEREC_ASSISTANT;

            // Example: clicking WORKFLOW while PATIENT is selected sets no flag, so the case is
            // closed; clicking WORKFLOW while CASE_MANAGER is selected sets ccIsActive and falls
            // through to a selection message instead.
            if ((dockIcon == Consts.SiEDockIcon.WORKFLOW)
                && (!wfAppIsActive)
                && (!ccIsActive)
                && (!cerecAssistantIsActive))
            {
                SiCWFM1.CloseCaseActivate.Execute(null, null);
            }

            // .. or send selection list message.
            else
            {
                // The message carries only the clicked icon id, marked as a single click and keyed
                // to the DOCK_ICON_PRESENTER target.
                var msg = new Consts.SiSMessageWFASelectionListData();
                var dockIconModel = new Consts.SiSDockIconPresenter();
                dockIconModel.m_eDockIcon = dockIcon;

                // Set the visibility of the dock bar to visible.
                if (dockIcon == Consts.SiEDockIcon.TRASH)
                {
                    // The dock bar is shown before the message is sent, so it is already being
                    // revealed when the selection is processed.
                    SetDockbarState();
                }

                msg.m_DockIconPresenter = dockIconModel;
                msg.selectionClickType = Consts.SiESelectionClickType.Single;
                msg.selectionListKey = new Consts.SiCSelectionListKey(Consts.SiESelectionTarget.DOCK_ICON_PRESENTER);
                SiCSelectionListManager.Instance.Send(msg);
            }
        }

        #endregion

        /// <summary>
        /// Does nothing when no main window can be obtained. The transformation mode is switched to
        /// Explicit only around SetTransformation and then restored, so the bottom bar is shown
        /// without leaving the mode changed afterwards.
        /// </summary>
        private static void SetDockbarState()
        {
            if (ValidateCommonMainWindow())
            {
                // The bottom extension may be null; both blocks below check it before use.
                var dockbar = _commonMainWindow.BackgroundExtensionBottomInstance;

                // If the dock bar is not yet visible...
                if ((SiCUITransformationManager.Instance.GetActiveTransformation() != SiCUITransformationManager.SiEWindowTransformation.Bottom)
                    && (dockbar != null)
                    && dockbar.TransformationEnabled)
                {
                    // Backup mode.
                    var mode = SiCUITransformationManager.Instance.GetTransformationMode(SiCUITransformationManager.SiEWindowTransformation.Bottom);

                    // Switch mode to 'Explicit' temporarily.
                    SiCUITransformationManager.Instance.SetTransformationMode(SiCUITransformationManager.SiEWindowTransformation.Bottom, SiCUITransformationManager.SiETransformationMode.Explicit);

                    // .. and do visualize the dock bar.
                    SiCUITransformationManager.Instance.SetTransformation(SiCUITransformationManager.SiEWindowTransformation.Bottom, false);

                    // Restore previous mode.
                    SiCUITransformationManager.Instance.SetTransformationMode(SiCUITransformationManager.SiEWindowTransformation.Bottom, mode);
                }

                // Hides the thumbnail bar if dock bar is intended to be displayed.
                if ((dockbar != null)
                    && dockbar.TransformationEnabled)
                {
                    // Runs whenever the transformation is enabled, also when the bar was already
                    // at the Bottom transformation, so the thumbnail view is cleared in both
                    // cases.
                    dockbar.ThumbnailContainer.ActiveViewOption = Enums.SiEThumbnailBarViewOptions.None;
                }
            }
        }

        /// <summary>
        /// Validates instance of <see cref="SiCCommonMainWindow"/>.
        /// </summary>
        /// <returns></returns>
        private static bool ValidateCommonMainWindow()
        {
            // Have we already a valid instance?
            if (_commonMainWindow != null) return true;

            // Cast the application's main window.
            _commonMainWindow = (SiCCommonMainWindow)System.Windows.Application.Current.MainWindow;

            // Validate main instance...
            if (_commonMainWindow != null) return true;

            // Reached when the application has no main window yet; the field stays null, so the
            // next call tries again.
            return false;
        }

        /// <summary>
        /// Returns the icon of the first selected view model in enumeration order; items of other
        /// types are skipped by OfType.
        /// </summary>
        private static Consts.SiEDockIcon GetSelectedDockIcon(System.Collections.IEnumerable items)
        {
            if (items != null)
            {
                // Convert items.
                foreach (var item in items.OfType<SiCDockIconPresenterViewModel>())
                {
                    if (item != null && item.IsSelected)
                    {
                        return item.DockIcon;
                    }
                }
            }

            // Null items or no selected entry both yield Invalid, which never equals any icon
            // checked by DoClickCommand.
            return Consts.SiEDockIcon.Invalid;
        }            

        #endregion

        #region SiISelectionList Implementation

        /// <summary>
        /// Reads and writes go straight to the singleton model, so the key is shared rather than
        /// held per control.
        /// </summary>
        public Consts.SiCSelectionListKey GuiElementKey { get => SiCDockIconPresenterModel.Instance.GuiElementKey; set => SiCDockIconPresenterModel.Instance.GuiElementKey = value; }


        public void AddRange(System.Collections.IList list)
        {
            SiCDockIconPresenterModel.Instance.AddRange(list);
        }

        /// <summary>
        /// The as-cast yields null for info of any other type, and that null is passed on to the
        /// model unchanged.
        /// </summary>
        public void AddItem(Consts.SiSListItemInfoBase info)
        {
            var dockIconPresenterInfo = info as Consts.SiSDockIconPresenter;
            SiCDockIconPresenterModel.Instance.AddItem(dockIconPresenterInfo);
        }

        /// <summary>
        /// Reports true regardless of what the model did with the item; RemoveItem below does the
        /// same.
        /// </summary>
        public bool UpdateItem(Consts.SiSListItemInfoBase info)
        {
            var dockIconPresenterInfo = info as Consts.SiSDockIconPresenter;
            SiCDockIconPresenterModel.Instance.UpdateItem(dockIconPresenterInfo);
            return true;
        }

        public bool RemoveItem(Consts.SiSListItemInfoBase info)
        {
            var dockIconPresenterInfo = info as Consts.SiSDockIconPresenter;
            SiCDockIconPresenterModel.Instance.RemoveItem(dockIconPresenterInfo);
            return true;
        }

        public void ClearItems()
        {
            SiCDockIconPresenterModel.Instance.ClearItems();
        }

        public Consts.SiESelectionListType SelectionListType 
        { 
            get => SiCDockIconPresenterModel.Instance.SelectionListType; 
            set => SiCDockIconPresenterModel.Instance.SelectionListType = value; 
        }

        /// <summary>
        /// These declarations hide UIElement.IsVisible and IsEnabled: calls through this type or
        /// the interface reach the model, while WPF layout and input keep using the inherited
        /// properties.
        /// </summary>
        public bool IsVisible 
        { 
            get => SiCDockIconPresenterModel.Instance.IsVisible; 
            set => SiCDockIconPresenterModel.Instance.IsVisible = value; 
        }
        public bool IsEnabled 
        { 
            get => SiCDockIconPresenterModel.Instance.IsEnabled; 
            set => SiCDockIconPresenterModel.Instance.IsEnabled = value; 
        }
        /// <summary>
        /// Always false for this control.
        /// </summary>
        public bool ShowOnCrystalLayer()
        {
            return false;
        }
        public Type ContainerType { get => SiCDockIconPresenterModel.Instance.ContainerType; }

        public object GetSelectedItem()
        {
            return SiCDockIconPresenterModel.Instance.GetSelectedItem();
        }
        #endregion
    }
}
