/*
 * Drives a trash can control whose look follows three flags: filled and selected, both set from
 * level-3 CAI set-value messages, and a hover flag set by mouse or drag-over. Messages are
 * registered while the control is loaded and pass through a command queue before
 * MessageQueueController_Process updates the flags and visual states. Releasing the left button
 * moves the window to the Bottom transformation, clears the thumbnail bar view option and asks the
 * selection list manager to apply the Trash thumbnail filter. Only thumbnail buttons may be
 * dropped on it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using VelleVan;
using VelleVan.Consts;
using FenraNo;
using FenraNo.Collections;
using FenraNo.Base;
using FenraNo.DragDrop;
using SiCommonGUI.Managers;
using SiCommonGUI.Controls.BackgroundExtensions;
using SiCommonGUI.Controls.Enums;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.SelectionList.Thumbnail;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Trash can control showing its filled and selected state and opening the trash filter on click.
    /// </summary>
    public partial class SiCTrashCan : System.Windows.Controls.UserControl, SiIDragDropTarget
    {
        #region Privates

        /// <summary>
        /// Main window cache, filled lazily by ValidateCommonMainWindow.
        /// </summary>
        private SiCCommonMainWindow _commonMainWindow;

        /// <summary>
        /// Queue between message arrival and processing; it is created anew on every load.
        /// </summary>
        private SiCCommandQueue<SiSCAISetValueMsgData> messageQueueCAISetValueData;

        private bool _trashFilled;

        private bool _trashSelected;

        private bool _mouseOver;

        #endregion /Privates

        #region Constructor

        public SiCTrashCan()
        {
            InitializeComponent();
            // Setup and teardown run on each Loaded and Unloaded rather than once here.
            this.Loaded += (sender, e) => OnLoaded(e);
            this.Unloaded += (sender, e) => OnUnloaded(e);
        }
        #endregion /Constructor

        #region Loading

        protected virtual void OnLoaded(RoutedEventArgs e)
        {
            this.MouseEnter += new MouseEventHandler(Control_MouseEnter);
            this.MouseLeave += new MouseEventHandler(Control_MouseLeave);
            // The template is applied before the first state change, which runs without
            // transitions so the initial look appears at once.
            this.ApplyTemplate();
            UpdateVisualStates(false);

            // The queue and its handler must exist before RegisterMessages, since MessageArrived
            // enqueues straight into it.
            messageQueueCAISetValueData = new SiCCommandQueue<SiSCAISetValueMsgData>();
            messageQueueCAISetValueData.ProcessCommand += new EventHandler<SiCHandledEventArgs<SiSCAISetValueMsgData>>(MessageQueueController_Process);
            RegisterMessages();
        }

        protected virtual void OnUnloaded(RoutedEventArgs e)
        {
            this.MouseEnter -= new MouseEventHandler(Control_MouseEnter);
            this.MouseLeave -= new MouseEventHandler(Control_MouseLeave);
            UnregisterMessages();
            // A fresh delegate over the same method and instance compares equal, so this removes
            // the handler added on load.
            messageQueueCAISetValueData.ProcessCommand -= new EventHandler<SiCHandledEventArgs<SiSCAISetValueMsgData>>(MessageQueueController_Process);
        }
        #endregion /Loading

        #region Messages

        private void RegisterMessages()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAISetValueLevel3)).Register(new SiCAPIMessageHandler<SiSCAISetValueMsgData>.MsgDelegate(MessageArrived));
        }

        private void UnregisterMessages()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAISetValueLevel3)).Unregister(new SiCAPIMessageHandler<SiSCAISetValueMsgData>.MsgDelegate(MessageArrived));
        }

        private void MessageArrived(SiSCAISetValueMsgData data)
        {
            messageQueueCAISetValueData.Enqueue(data);
        }

        private void MessageQueueController_Process(object sender, SiCHandledEventArgs<SiSCAISetValueMsgData> args)
        {
            SiSCAISetValueMsgData data = args.Data;
            // Null payloads are dropped; data objects other than TrashFilled and TrashSelected are
            // ignored by the switch.
            if (data == null)
            {
                return;
            }

            switch (data.eDataObject)
            {
                case ECAIValueDataObject.TrashFilled:
                    _trashFilled = data.ValueData.bVal;
                    UpdateVisualStates(true);
                    break;
                case ECAIValueDataObject.TrashSelected:
                    _trashSelected = data.ValueData.bVal;
                    UpdateVisualStates(true);
                    break;
            }
        }
        #endregion /Messages

        #region Drag and drop

        public bool CanDrop(object dragData)
        {
            // This is an exact type test, so subclasses of SiCIconPresenterButtonThumbnail are
            // refused.
            return dragData.GetType() == typeof(SiCIconPresenterButtonThumbnail);
        }

        // A drag over the can shows the same highlight as the mouse over it.
        public void OnDragEnter()
        {
            _mouseOver = true;
            UpdateVisualStates(true);
        }

        public void OnDragLeave()
        {
            _mouseOver = false;
            UpdateVisualStates(true);
        }
        #endregion /Drag and drop

        #region Method overrides

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // The event is marked handled first so the release does not bubble to parents.
            e.Handled = true;

            // Skipping the call when Bottom is already active avoids setting the same
            // transformation again.
            if (SiCUITransformationManager.Instance.GetActiveTransformation() != SiCUITransformationManager.SiEWindowTransformation.Bottom)
            {
                SiCUITransformationManager.Instance.SetTransformation(SiCUITransformationManager.SiEWindowTransformation.Bottom);
            }

            if (ValidateCommonMainWindow())
            {
                SiCBackgroundExtensionBottom backgroundExtension = _commonMainWindow.BackgroundExtensionBottomInstance;
                if (backgroundExtension != null)
                {
                    // Without a main window or bottom extension this reset is skipped, and the
                    // filter request below is still sent.
                    backgroundExtension.ThumbnailContainer.ActiveViewOption = SiEThumbnailBarViewOptions.None;
                }
            }

            SiSMessageWFASelectionListData requestData = new SiSMessageWFASelectionListData();
            requestData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.ThumbnailFilter);
            requestData.selectionClickType = SiESelectionClickType.SingleClick;
            requestData.m_ThumbnailFilterInfo = new SiSThumbnailFilterInfo();
            requestData.m_ThumbnailFilterInfo.m_eThumbnailFilter = ECAIThumbnailFilter.Trash;
            // The request mimics a single click on the Trash entry of the thumbnail filter list.
            SiCSelectionListManager.Instance.Send(requestData);
        }
        #endregion /Method overrides

        #region Helpers

        private bool ValidateCommonMainWindow()
        {
            if (_commonMainWindow != null)
            {
                return true;
            }

            // The direct cast throws if MainWindow is another window type; a null MainWindow
            // leaves the cache empty so the next call tries again.
            _commonMainWindow = (SiCCommonMainWindow)Application.Current.MainWindow;
            return _commonMainWindow != null;
        }

        private void Control_MouseEnter(object sender, MouseEventArgs e)
        {
            _mouseOver = true;
            UpdateVisualStates(true);
        }

        private void Control_MouseLeave(object sender, MouseEventArgs e)
        {
            _mouseOver = false;
            UpdateVisualStates(true);
        }

        private void UpdateVisualStates(bool useTransitions)
        {
            // Each call sets all three independent state groups; for example, filled, unselected
            // and hovered gives Full, Unselected and MouseOver.
            string trashState = _trashFilled ? "Full" : "Empty";
            string selectedState = _trashSelected ? "Selected" : "Unselected";
            string commonState = _mouseOver ? "MouseOver" : "Normal";

            VisualStateManager.GoToState(this, trashState, useTransitions);
            VisualStateManager.GoToState(this, selectedState, useTransitions);
            VisualStateManager.GoToState(this, commonState, useTransitions);
        }
        #endregion /Helpers
    }
}
